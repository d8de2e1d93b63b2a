/*
 * Exposes a single method that quits the application.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour {
    public void Quit() {
        Application.Quit();
    }
}
