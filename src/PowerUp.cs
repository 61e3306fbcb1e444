/*
 * A pickup that rises one unit a second. If any shot comes within 0.5 units, it applies its effect
 * through Controller or the shared static flags, plays a sound and goes. If no shot reaches it, it
 * is removed after 10 s of game time.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour
{
    // Cleared by Controller.newGame.
    public static bool splash, longArrow;
    public static int count = 4;
    private int type;
    private Controller controller;

    void Start()
    {
        controller = Camera.main.GetComponent<Controller>();
        Destroy(gameObject, 10);
    }

    // 0 a life, 1 the long aiming guide, 2 splash shots, 3 slower birds.
    public void setType(int type)
    {
        this.type = type;
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("powerup" + type);
    }

    // Rises from the ground until a shot comes within 0.5 of it.
    void Update()
    {
        transform.position += new Vector3(0, Time.deltaTime, 0);
        foreach (GameObject builet in GameObject.FindGameObjectsWithTag("builet"))
        {
            if (Vector3.Distance(builet.transform.position, transform.position) < 0.5f)
            {
                collect();
                return;
            }
        }
    }

    void collect()
    {
        if (type == 0)
        {
            controller.lives++;
            controller.updateUI();
        }
        else if (type == 1) longArrow = true;
        else if (type == 2) splash = true;
        else BirdFly.speed -= 0.3f;
        controller.powerUpSound();
        Destroy(gameObject);
    }
}
