using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the start does, with a data folder of its own, and reads what the
// typed commands print.
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    protected readonly string started;
    protected GameObject bird;

    protected GameTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Console.SetOut(output);
        Controller.score = 0;
        started = Restart();
    }

    protected static Controller controller => Camera.main.GetComponent<Controller>();

    protected string Restart()
    {
        output.GetStringBuilder().Clear();
        Play.Start();
        return output.ToString();
    }

    protected string Run(params string[] lines)
    {
        output.GetStringBuilder().Clear();
        foreach (string line in lines) Play.Run(line);
        return output.ToString();
    }

    protected string StartRound() => Run("tap PlayClick", "wait 4");

    protected static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    // Holds the first bird still at (x, y) and fires straight up from the pad's lowest point.
    protected string ShootBirdAt(float x, float y)
    {
        Run("wait 2.5");
        BirdFly.speed = 0;
        bird = Tagged("bird").Single();
        bird.transform.position = new Vector3(x, y, 0);
        return Run("drag 0 -500", "wait 1");
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(Application.persistentDataPath, true);
    }
}
