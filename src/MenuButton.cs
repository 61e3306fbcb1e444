using UnityEngine;

public class MenuButton : MonoBehaviour
{
    // Once the menu has slid out, does what the pressed button stored in "MenuAction":
    // 1 play, 2 store, 3 rate.
    void Update()
    {
        int action = PlayerPrefs.GetInt("MenuAction", 0);
        if (action == 0 || GetComponent<Animation>().isPlaying) return;
        PlayerPrefs.SetInt("MenuAction", 0);
        Controller controller = Camera.main.GetComponent<Controller>();
        if (action == 1) controller.countdownBegin();
        else if (action == 2) controller.goStore();
        else if (action == 3) controller.rate();
    }
}
