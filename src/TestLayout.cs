/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TestLayout : MonoBehaviour {

    private void Start() {}

    private void Update() {}
}
