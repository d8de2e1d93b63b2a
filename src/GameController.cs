/*
 * Runs a round of play. It spawns random animal prefabs at a shrinking interval and drags the held
 * animal with the cursor. On release, the animal scores if the hovered Store matches its kind;
 * otherwise it walks on. Animal clicks set heldAnimal, and Store hover callbacks set currentStore.
 * Escape or GameOver records the score in MainMenuController and then loads the menu.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {

    public Text scoreLabel;

    private int score;

    public Camera mainCamera;
    public Animal heldAnimal;
    public Store currentStore;

    public List<Animal> animals;

    private float nextSpawn;
    private float spawnInterval = 2.15f;
    private float spawnIntervalReduction = .1f;

    void Start() {
    }

    public void AddScore(int score)
    {
        this.score += score;
        scoreLabel.text = "$" + this.score;
    }

    void Update() {
        nextSpawn -= Time.deltaTime;
        // nextSpawn starts at 0, so the first frame spawns an animal. Each later wait is random
        // between 0 and the current interval.
        if(nextSpawn < 0) {
            Instantiate(animals[Random.Range(0,animals.Count)]);
            nextSpawn = Random.Range(0f, spawnInterval);
        }
        // The interval shrinks by 0.1 per second, so from 2.15 it reaches the 0.25 floor after
        // about 19 seconds.
        if (spawnInterval > .25) {
            spawnInterval -= Time.deltaTime * spawnIntervalReduction;
        }
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Leaving with Escape records 0, not the earned score.
            MainMenuController.RegisterScore(0);
            SceneManager.LoadScene("MainMenu");
        }
        if(heldAnimal != null) {
            Vector3 targetPosition = mainCamera.ScreenToWorldPoint(Input.mousePosition);
            targetPosition.z = heldAnimal.transform.position.z;
            heldAnimal.transform.position = targetPosition;
            if (!Input.GetMouseButton(0)) {
                if(currentStore != null && currentStore.isDog == heldAnimal.isDog) {
                    AddScore(heldAnimal.value);
                    heldAnimal.Kill();
                } else {
                    heldAnimal.Release();
                    heldAnimal = null;
                }
            }
        }
    }

    public void OnAnimalClicked(Animal animal) {
        if (heldAnimal != null)
            heldAnimal.Release();
        animal.Catch();
        heldAnimal = animal;
    }

    public void OnStoreEnter(Store store) {
        currentStore = store;
    }
    
    public void OnStoreExit(Store store)
    {
        if (currentStore == store) {
            currentStore = null;
        }
    }

    public void GameOver() {
        MainMenuController.RegisterScore(score);
        SceneManager.LoadScene("MainMenu");
    }
}
