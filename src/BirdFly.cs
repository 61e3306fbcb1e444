/*
 * Moves a bird right each frame and ends it in one of two ways: when its tracked shot or one of
 * that shot's splash partners comes within 0.5 units, adding a point and a kill, or when it passes
 * EndPlane, taking a life. Either way BirdSpawn's active count drops, which lets another bird
 * spawn, and the UI is refreshed.
 */
using UnityEngine;

public class BirdFly : MonoBehaviour
{
    public static float speed = 2.5f;
    public GameObject builetInTrack;
    private Controller controller;
    private BirdSpawn spawn;
    private GameObject end;

    void Start()
    {
        controller = Camera.main.GetComponent<Controller>();
        spawn = Camera.main.GetComponent<BirdSpawn>();
        end = GameObject.Find("EndPlane");
    }

    void Update()
    {
        // At the default 2.5 a second, the 18 units from StartPlane to EndPlane take 7.2 s.
        transform.position += new Vector3(speed * Time.deltaTime, 0, 0);
        // The tracked shot, or a splash shot beside it, kills the bird.
        if (builetInTrack != null)
        {
            BuiletInfo info = builetInTrack.GetComponent<BuiletInfo>();
            if (near(builetInTrack) || near(info.builet1) || near(info.builet2))
            {
                Controller.score++;
                controller.killedInLevel++;
                controller.hitSound();
                spawn.birdActive--;
                controller.updateUI();
                Destroy(gameObject);
                return;
            }
        }
        // A bird that gets across costs a life.
        if (transform.position.x > end.transform.position.x)
        {
            controller.lives--;
            spawn.birdActive--;
            controller.updateUI();
            Destroy(gameObject);
        }
    }

    bool near(GameObject builet)
    {
        return builet != null && Vector3.Distance(builet.transform.position, transform.position) < 0.5f;
    }
}
