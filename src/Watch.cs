/*
 * Turns a clock hand clockwise and ends the round near a full turn.
 */
using UnityEngine;

public class Watch : MonoBehaviour {

    public float speed = 15;

    private bool canGameOver;

    void Start() {
    }

    void Update() {
        transform.Rotate(Vector3.back, speed * Time.deltaTime);
        // From near 0, z first reads just under 360. Arming only below 300 keeps that first
        // reading from ending the game at once.
        if(transform.localRotation.eulerAngles.z < 300) {
            canGameOver = true;
        }
        if(canGameOver) {
            if(transform.localRotation.eulerAngles.z > 355) {
                FindObjectOfType<GameController>().GameOver();
            }
        }
    }
}
