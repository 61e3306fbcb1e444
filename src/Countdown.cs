/*
 * Runs a three-second countdown on its own Text, stays idle while that text is hidden, and hands
 * over to the camera's Controller when it ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class Countdown : MonoBehaviour
{
    private Text text;
    private float timeLeft;

    // Shows 3, 2, 1, a second each, then starts the round.
    public void begin()
    {
        text = GetComponent<Text>();
        text.enabled = true;
        timeLeft = 3;
        text.text = "3";
    }

    void Update()
    {
        if (text == null || !text.enabled) return;
        timeLeft -= Time.deltaTime;
        if (timeLeft > 0)
        {
            // With 2.4 s left this shows 3; with 0.3 s left, it shows 1.
            text.text = "" + ((int)timeLeft + 1);
        }
        else
        {
            text.enabled = false;
            Camera.main.GetComponent<Controller>().newGame();
        }
    }
}
