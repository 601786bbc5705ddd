using System;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

public class TestLayout : MonoBehaviour {

    private void Start() {}

    private void Update() {}
}
