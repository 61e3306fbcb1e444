using UnityEngine;

public class Achievements
{
    private static string point1000ID = "YOUR_ACHIEVEMENT_ID";
    private bool point1000Reported;

    // Reported once for each Achievements; Controller makes a new one after sign-in.
    public void point_1000()
    {
        if (point1000Reported) return;
        point1000Reported = true;
        Social.ReportProgress(point1000ID, 100.0, (bool success) =>
        {
            Debug.Log("1000 points achievement reported: " + success);
        });
    }
}
