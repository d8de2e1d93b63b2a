/*
 * Reports cursor enter and exit to GameController; isDog picks which animals score here.
 */
using UnityEngine;

public class Store : MonoBehaviour {
    public bool isDog;

    void OnMouseEnter() {
        FindObjectOfType<GameController>().OnStoreEnter(this);
    }

    void OnMouseExit() {
        FindObjectOfType<GameController>().OnStoreExit(this);
    }
}
