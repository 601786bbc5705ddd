// Stand-in for GUI Animator's GAui, an Asset Store package that no registry serves: it shows and hides, with no animation.
using UnityEngine;

public class GAui : MonoBehaviour {
    public void MoveIn() => gameObject.SetActive(true);

    public void MoveOut() => gameObject.SetActive(false);
}
