// A plain stand-in for the Unity player: builds the scenes in code, runs frames from typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// A UI button, pressed by the click command.
public class Button : Behaviour { public Action onClick; }

public static class Player {
    public static string sceneName;
    static Collider2D hovered;

    public static void Main() {
        Application.quitting += () => {
            Console.WriteLine("Application.Quit");
            Environment.Exit(0);
        };
        Load("Splash");
        for (var line = ""; line != null; line = Console.ReadLine()) {
            if (line != "") Command(line.Split(' '));
            Console.WriteLine("Scene " + sceneName);
            var held = Object.FindObjectOfType<GameController>()?.heldAnimal;
            foreach (var o in Object.scene) {
                Console.WriteLine($"  {o.name} {o.transform.position} {o.GetComponent<Text>()?.text}{(held?.gameObject == o ? "held" : "")}");
            }
        }
        Console.WriteLine("End of input");
    }

    public static void Command(params string[] words) {
        if (words[0] == "wait") {
            for (int i = int.Parse(words[1]); i > 0; i--) Frame();
            return;
        }
        if (words[0] == "mouse") Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
        if (words[0] == "down") Input.mouseButton = Input.mouseButtonDown = true;
        if (words[0] == "up") Input.mouseButton = false;
        if (words[0] == "esc") Input.escapeDown = true;
        if (words[0] == "click") Object.scene.Find(o => o.name == words[1])?.GetComponent<Button>()?.onClick();
        Frame();
    }

    // Objects made during a frame start in the next one.
    public static void Frame() {
        var behaviours = Object.scene.SelectMany(o => o.components).OfType<Behaviour>().Where(b => b.enabled).ToList();
        var fresh = behaviours.OfType<MonoBehaviour>().Where(s => !s.started).ToList();
        fresh.ForEach(s => s.started = true);
        Send(fresh, "Start");
        // FixedUpdate runs exactly once per frame here, whereas Unity runs it once for each fixed
        // step that has elapsed, zero or more times a frame.
        Send(behaviours, "FixedUpdate");
        var mouse = Object.FindObjectOfType<Camera>()?.ScreenToWorldPoint(Input.mousePosition);
        var under = behaviours.OfType<Collider2D>().FirstOrDefault(c => mouse != null && c.OverlapPoint(mouse.Value));
        if (under != hovered) {
            if (hovered != null) Send(hovered.gameObject.components, "OnMouseExit");
            if (under != null) Send(under.gameObject.components, "OnMouseEnter");
            hovered = under;
        }
        // Only the enter, exit and over messages are sent, whereas Unity also sends OnMouseDown,
        // OnMouseUp and OnMouseDrag.
        if (under != null) Send(under.gameObject.components, "OnMouseOver");
        Send(behaviours, "Update");
        // Destroyed objects get no OnDisable or OnDestroy call here, unlike in Unity.
        Object.doomed.ForEach(o => o.destroyed = true);
        Object.doomed.Clear();
        Object.scene.RemoveAll(o => o.destroyed);
        if (SceneManager.requested != null) Load(SceneManager.requested);
        Input.mouseButtonDown = Input.escapeDown = false;
    }

    // Messages are found by name, private or public, as Unity finds them.
    static void Send(IEnumerable<Component> components, string message) {
        foreach (var s in components.OfType<MonoBehaviour>()) {
            s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(s, null);
        }
    }

    // Builds a scene with just the objects it would hold, in place of the one before.
    public static void Load(string name) {
        Object.scene.ForEach(o => o.destroyed = true);
        Object.scene.Clear();
        SceneManager.requested = null;
        sceneName = name;
        if (name == "Splash") Add<Animator>("Intro").state = new StartGameBehaviour();
        if (name == "MainMenu") {
            var menu = Add<MainMenuController>("Main menu");
            menu.lastScoreLabel = Add<Text>("Last score");
            menu.highScoreLabel = Add<Text>("High score");
            Add<Button>("Start").onClick = menu.StartGame;
            var exit = Add<ExitButton>("Exit");
            exit.gameObject.AddComponent<Button>().onClick = exit.Quit;
        }
        if (name != "Game") return;
        var game = Add<GameController>("Game controller");
        game.mainCamera = Add<Camera>("Main camera");
        game.scoreLabel = Add<Text>("Score");
        game.scoreLabel.text = "$0";
        game.animals = new();
        foreach (var isDog in new[] { true, false }) {
            var animal = new GameObject(isDog ? "Dog" : "Cat");
            animal.AddComponent<CapsuleCollider2D>();
            animal.AddComponent<SpriteRenderer>();
            game.animals.Add(animal.AddComponent<Animal>());
            game.animals[^1].isDog = isDog;
            var store = Add<Store>(animal.name + " store");
            store.isDog = isDog;
            store.transform.position = new Vector3(isDog ? -4 : 4, 1, 0);
            store.gameObject.AddComponent<BoxCollider2D>().size = new Vector3(3, 2, 0);
        }
        Add<Watch>("Watch");
    }

    static T Add<T>(string name) where T : Component, new() {
        var o = new GameObject(name);
        Object.scene.Add(o);
        return o.AddComponent<T>();
    }
}
