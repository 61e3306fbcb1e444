// The start: loads the scene, runs its first frame, then runs one typed command a line until the
// input ends or the game quits. The frames run at 60 a second.
//   wait S               S seconds of frames
//   tap NAME [true|false] a button press: the Controller's public method of that name
//   drag DX DY           a finger down at the screen's centre, moved DX, DY pixels, then lifted
//   key NAME             that key (Escape is the Back key) down for one frame
//   show                 what the screen shows
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Play
{
    const float step = 1 / 60f;
    static readonly Vector3 centre = new Vector3(540, 960, 0);
    public static bool quit;

    static Play()
    {
        Application.quitting += () => quit = true;
    }

    public static void Main()
    {
        Start();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine((e.InnerException ?? e).Message);
            }
        }
    }

    public static void Start()
    {
        quit = false;
        Scene.Load();
        Frames(1);
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                Frames((int)Math.Round(float.Parse(words[1]) * 60));
                break;
            case "tap":
                object[] arguments = words.Skip(2).Select(word => (object)bool.Parse(word)).ToArray();
                typeof(Controller).GetMethod(words[1]).Invoke(Camera.main.GetComponent<Controller>(), arguments);
                break;
            case "drag":
                Drag(float.Parse(words[1]), float.Parse(words[2]));
                break;
            case "key":
                Input.Press(Enum.Parse<KeyCode>(words[1]));
                Frames(1);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                break;
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !quit; i++)
        {
            Engine.Frame(step);
        }
    }

    // The finger goes down, moves over ten frames and lifts.
    static void Drag(float dx, float dy)
    {
        Input.mousePosition = centre;
        Input.Press(0);
        Frames(1);
        for (int i = 1; i <= 10; i++)
        {
            Input.mousePosition = centre + new Vector3(dx, dy, 0) * (i / 10f);
            Frames(1);
        }
        Input.Release(0);
        Frames(1);
    }

    static void Show()
    {
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(text => text.enabled))
        {
            Console.WriteLine("text " + text.gameObject.name + ": " + text.text);
        }
        foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>().Where(image => image.enabled))
        {
            Console.WriteLine("image " + image.gameObject.name + ": " + image.sprite.name);
        }
        foreach (SpriteRenderer renderer in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Where(renderer => renderer.enabled && renderer.sprite != null))
        {
            Console.WriteLine("sprite " + renderer.gameObject.name + ": " + renderer.sprite.name);
        }
        foreach (string tag in new[] { "bird", "builet", "powerup" })
        {
            foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
            {
                Console.WriteLine($"{tag} {go.name} at {go.transform.position.x:0.00}, {go.transform.position.y:0.00}");
            }
        }
    }
}
