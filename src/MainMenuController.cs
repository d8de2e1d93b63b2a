/*
 * Shows the last and best scores, and starts or quits the game. The static fields live on across
 * scene loads. RegisterScore is called from the game scene before it loads the menu, and it fills
 * the values that Start shows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour {

    public static int lastScore;
    public static int highScore;

    public Text lastScoreLabel;
    public Text highScoreLabel;

    public void Start() {
        if(highScoreLabel != null) {
            highScoreLabel.text = highScore.ToString();
        }
        if(lastScoreLabel != null) {
            lastScoreLabel.text = lastScore.ToString();
        }
    }

    public void Update() {
        if(Input.GetKeyDown(KeyCode.Escape)) {
            ExitGame();
        }
    }

    public static void RegisterScore(int score) {
        lastScore = score;
        // Only a strictly higher score replaces the best.
        if(score > highScore) {
            highScore = score;
        }
    }

    public void StartGame() {
        SceneManager.LoadScene("Game");
    }

    public void ExitGame() {
        Application.Quit();
    }
}
