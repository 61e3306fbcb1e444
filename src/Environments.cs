using UnityEngine;

public class Environments : MonoBehaviour
{
    // Shows the scenery that goes with the background just picked.
    public void addEnv()
    {
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("env" + (Controller.backgroundIndex + 1) + "-01");
    }
}
