/*
 * Drives the game's scripts through the Player stub and checks scene changes, scores and animal
 * movement. Run loads a scene and runs one frame so every Start has happened, then each typed
 * command advances one more frame. Point turns world coordinates into the stub camera's pixels,
 * and Catch presses and releases the mouse over animals and stores.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static MainMenuController;
using Object = UnityEngine.Object;

// One class, run a test at a time: the scripts keep static state.
public class GameTests {
    static GameController Game => Object.FindObjectOfType<GameController>();
    /// <summary>
    /// At the stub camera's default size of 5 and its position at the origin, 100 pixels make one
    /// unit, so world (1, 0) becomes pixel (900, 500).
    /// </summary>
    static void Point(float x, float y) => Player.Command("mouse", $"{x * 100 + 800}", $"{y * 100 + 500}");

    static string Run(string scene, params string[] commands) {
        Player.Load(scene);
        Player.Frame();
        foreach (var command in commands) Player.Command(command.Split(' '));
        return Player.sceneName;
    }

    // Catches an animal walking its lane; drops it on its store (1), the other (-1) or ground (0).
    static Animal Catch(int? store = null) {
        var animal = Object.scene.Select(o => o.GetComponent<Animal>())
            .First(a => a?.transform.position.y < 0 && Mathf.Abs(a.transform.position.x) < 20 && a.GetComponent<Collider2D>().enabled);
        Point(animal.transform.position.x, animal.transform.position.y);
        Player.Command("down");
        animal = Game.heldAnimal;
        if (store == null) return animal;
        // Store 1 is the animal's own store (dog at x −4, cat at 4), −1 is the other store, and 0
        // is the gap at x 0 between them.
        Point(store.Value * (animal.isDog ? -4 : 4), 1);
        Player.Command("up");
        Player.Frame();
        return animal;
    }

    [Fact]
    public void IntroLeadsToMenu() => Assert.Equal("MainMenu", Run("Splash"));

    [Fact]
    public void StartOpensGame() => Assert.Equal("Game", Run("MainMenu", "click Start"));

    [Fact]
    public void EscapeAndExitQuitFromMenu() {
        int quits = 0;
        Application.quitting += () => quits++;
        Run("MainMenu", "esc", "click Exit");
        Assert.Equal(2, quits);
    }

    [Fact]
    public void AnimalsWalkTheirLanesAndGoPast25() {
        Run("Game", "wait 1");
        var animal = Object.FindObjectOfType<Animal>();
        var start = animal.transform.position;
        // The loop also stops once the animal is destroyed, because a destroyed object compares
        // equal to null.
        for (int i = 0; animal != null && i++ < 1300; Player.Frame()) Assert.Equal(start.y, animal.transform.position.y);
        Assert.True(Mathf.Abs(start.x) > 8 && start.x * animal.transform.position.x < 0);
        Assert.InRange(Mathf.Abs(animal.transform.position.x), 25, 25.2f);
    }

    [Fact]
    public void CaughtAnimalFollowsMouseUntilAnotherIsCaught() {
        Run("Game", "wait 300");
        var first = Catch();
        Point(1, 0);
        Assert.Equal(new Vector3(1, 0, 0), first.transform.position);
        Catch();
        Assert.True(first.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void DropPaysOnceOnOwnStoreElseAnimalWalksOn() {
        Run("Game", "wait 150");
        var kept = new[] { Catch(-1), Catch(0) };
        // Catch(1) must compare equal to null, which the stub gives only for a destroyed object.
        Assert.True(kept.All(a => a != null && a.transform.position.y < 0) && Catch(1) == null);
        Catch(1);
        Assert.Equal("$20", Game.scoreLabel.text);
    }

    [Fact]
    public void WatchEndsRoundOnlyAfterGoingRoundAndMenuShowsScores() {
        highScore = 5;
        Run("Game", "wait 2");
        Catch(1);
        // At 0.02 seconds a frame, 1100 frames is 22 seconds and 150 more is 3, which brackets the
        // end of the round.
        Player.Command("wait", "1100");
        Assert.Equal("Game", Player.sceneName);
        Player.Command("wait", "150");
        var menu = Object.FindObjectOfType<MainMenuController>();
        Assert.Equal("10 10", menu.lastScoreLabel.text + " " + menu.highScoreLabel.text);
    }

    [Fact]
    public void EscapeInGameRecordsZeroAndKeepsHighScore() {
        lastScore = highScore = 5;
        Run("Game", "wait 2");
        Catch(1);
        Player.Command("esc");
        Assert.Equal("MainMenu 0 5", $"{Player.sceneName} {lastScore} {highScore}");
    }

    [Fact]
    public void StoreExitClearsOnlyTheStoreLeft() {
        Run("Game");
        Point(-4, 1);
        var left = Game.currentStore;
        Point(4, 1);
        // The mouse now rests on the cat store, so exiting the dog store must leave currentStore
        // set.
        Game.OnStoreExit(left);
        Assert.True(Game.currentStore != null);
    }
}
