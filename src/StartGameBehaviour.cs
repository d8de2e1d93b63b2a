/*
 * Loads the main menu scene whenever the animator enters the attached state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGameBehaviour : StateMachineBehaviour {

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        SceneManager.LoadScene("MainMenu");
    }

}
