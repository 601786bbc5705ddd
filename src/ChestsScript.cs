/*
 * Holds the chests' blocking object, which the roulette scene reports as its blocker.
 */
using UnityEngine;

public class ChestsScript : MonoBehaviour {
    public GameObject bloqueador;
}
