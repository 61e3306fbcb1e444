using UnityEngine;

public class BuiletInfo : MonoBehaviour
{
    // The other two shots of a splash.
    public GameObject builet1, builet2;

    public void setRef(GameObject a, GameObject b)
    {
        builet1 = a;
        builet2 = b;
    }
}
