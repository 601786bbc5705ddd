using UnityEngine;

// A reward diamond: it flies to Target in ten frames, and there gives its points.
public class DiamondMove : MonoBehaviour {
    public Transform Target;
    public int PointsToGive;
    private Vector3 start;
    private float flown;

    private void Start() {
        // Fixed origin: each frame lerps from the spawn point.
        start = transform.position;
    }

    private void Update() {
        flown += 0.1f;
        transform.position = Vector3.Lerp(start, Target.position, flown);
        if (flown >= 1) {
            // Added first: UpdateTopBar and SaveData both read diamonds.
            DataSaveManager.diamonds += PointsToGive;
            TopBarControl.UpdateTopBar();
            DataSaveManager.SaveData();
            Destroy(gameObject);
        }
    }
}
