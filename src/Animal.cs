/*
 * Walks an animal along a random lane at a random speed and direction. Clicks go to
 * GameController, which calls Catch, Release or Kill while the player drags it.
 */
using UnityEngine;

public class Animal : MonoBehaviour {

    public bool isDog;
    private bool isHeld;
    private float initialY;
    private CapsuleCollider2D coll;

    public int value = 10;

    private float speed = 5f;
    private float initialX = -15f;

    void Start() {
        coll = GetComponent<CapsuleCollider2D>();
        // Speed becomes 3.75 to 6.25 and start x becomes -18.75 to -11.25. A coin flip negates
        // both, so the animal enters from the right walking left, with its sprite mirrored.
        speed *= Random.Range(0.75f, 1.25f);
        initialX *= Random.Range(0.75f, 1.25f);
        if (Random.Range(0f, 1f) < .5) {
            speed *= -1;
            initialX *= -1;
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, 1);
        }
        initialY = Random.Range(-4.7f, -1.9f);
        transform.position = new Vector3(initialX, initialY, 0);
        // Lower lanes draw in front: y -4.7 gives sorting order 4700, and y -1.9 gives 1900.
        GetComponent<SpriteRenderer>().sortingOrder = -Mathf.FloorToInt(initialY * 1000);
    }

    void FixedUpdate() {
        if(!isHeld) {
            transform.position += new Vector3(speed * Time.fixedDeltaTime, 0, 0);
            transform.position = new Vector3(transform.position.x, initialY, 0);
            if(Mathf.Abs(transform.position.x) > 25)
                Kill();
        }
    }

    void OnMouseOver() {
        if (Input.GetMouseButtonDown(0)) {
            FindObjectOfType<GameController>().OnAnimalClicked(this);
        }
    }

    public void Catch() {
        isHeld = true;
        // Without its collider, the held animal takes no further mouse events.
        coll.enabled = false;
    }

    public void Release() {
        isHeld = false;
        coll.enabled = true;
    }

    public void Kill() {
        Destroy(gameObject);
    }
}
