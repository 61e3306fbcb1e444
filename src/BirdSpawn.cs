using UnityEngine;

public class BirdSpawn : MonoBehaviour
{
    public int maxBirdActive;
    public float cooldownBetweenSpawn;
    public float cooldownwave;
    public int birdActive;
    private GameObject birdPref, start;

    void Start()
    {
        birdPref = Resources.Load("Bird") as GameObject;
        start = GameObject.Find("StartPlane");
    }

    // After each gap a bird sets off from StartPlane at a height from 0 to 4, while fewer than
    // maxBirdActive are flying.
    void Update()
    {
        if (Controller.isPause) return;
        cooldownwave -= Time.deltaTime;
        if (cooldownwave <= 0 && birdActive < maxBirdActive)
        {
            var bird = Instantiate(birdPref, new Vector2(start.transform.position.x, Random.Range(0f, 4f)), Quaternion.identity) as GameObject;
            birdActive++;
            GetComponent<Controller>().birds.Add(bird);
            cooldownwave = cooldownBetweenSpawn;
        }
    }
}
