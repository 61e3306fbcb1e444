// The game's scene, as the engine's scene file would hold it: its objects with their components,
// tags and places, and the prefabs. Every Image and SpriteRenderer starts with a placeholder sprite
// of its object's name; the shots' bodies have a mass of 10.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    public static void Load()
    {
        // Reset empties the scene, prefabs, pending destroys and clock first, so loading again (as
        // Play.Start does) leaves none of the last game's objects running beside the new ones.
        Engine.Reset();
        // Camera.main is found by the MainCamera tag, so the scripts and Play's tap command reach
        // Controller and BirdSpawn through this object.
        Make("Main Camera", typeof(Camera), typeof(Controller), typeof(BirdSpawn)).tag = "MainCamera";
        Make("GuideArrow", typeof(LineRenderer));
        Make("ArrowHead", typeof(SpriteRenderer));
        Make("background", typeof(SpriteRenderer));
        Make("Environment", typeof(SpriteRenderer), typeof(Environments));
        Place(Make("pad1", typeof(SpriteRenderer)), 0, -2.62f);
        Place(Make("Cargo"), 0, -3.3f);
        Place(Make("Ground"), 0, -4);
        // Birds spawn at StartPlane's x of -9 and cost a life once they pass EndPlane's x of 9.
        Place(Make("StartPlane"), -9, 0);
        Place(Make("EndPlane"), 9, 0);
        Make("music", typeof(AudioSource)).tag = "sound";
        Make("sound", typeof(AudioSource)).tag = "sound";

        GameObject menu = Ui("MainMenu", null);
        // Only btnPlay gets MenuButton; its Update carries out the stored menu action once this
        // object's Animation stops.
        Ui("btnPlay", menu, typeof(Image), typeof(Button), typeof(Animation), typeof(MenuButton));
        Ui("btnStore", menu, typeof(Image), typeof(Button), typeof(Animation));
        Ui("btnRate", menu, typeof(Image), typeof(Button), typeof(Animation));

        GameObject play = Ui("PlayUi", null);
        Ui("Score", play, typeof(Text));
        Ui("heart1", play, typeof(Image));
        Ui("heart2", play, typeof(Image));
        Ui("heart3", play, typeof(Image));
        Ui("heartPlus", play, typeof(Text)).GetComponent<Text>().text = "+";
        Ui("btnSound", play, typeof(Image), typeof(Button));
        Ui("btnPause", play, typeof(Image), typeof(Button));

        // Starts disabled, so Show skips it until the text is turned on.
        Text paused = Ui("Paused", Ui("PauseLayout", null), typeof(Text)).GetComponent<Text>();
        paused.text = "Paused";
        paused.enabled = false;

        GameObject end = Ui("EndLayout", null);
        Ui("EndScore", end, typeof(Text));
        Ui("HighScore", end, typeof(Text));
        RectTransform retry = Ui("Retry", end, typeof(Image), typeof(Button)).GetComponent<RectTransform>();
        retry.anchorMin = new Vector2(0.6f, 0);
        retry.anchorMax = new Vector2(0.9f, 1);

        // Disabled at load, so Countdown.Update does nothing until begin turns the text on.
        Ui("Cdtext", null, typeof(Text), typeof(Countdown)).GetComponent<Text>().enabled = false;

        // Resources.Add takes these prefabs out of the scene, so they neither run nor are found by
        // tag; copies made by Instantiate keep the tag and do run.
        Prefab("Builet", "builet", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BuiletInfo));
        Prefab("BuiletSpl", "builet", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BuiletInfo));
        Prefab("Bird", "bird", typeof(SpriteRenderer), typeof(BirdFly));
        Prefab("PowerUp", "powerup", typeof(SpriteRenderer), typeof(PowerUp));
    }

    static GameObject Make(string name, params Type[] components)
    {
        var go = new GameObject(name, components);
        // Each sprite is a new placeholder named after the object. With mass 10, an AddForce of
        // (0, 500) gives a velocity of 500 × 0.02 / 10 = 1 unit a second.
        if (go.GetComponent<Image>() != null) go.GetComponent<Image>().sprite = Resources.Load<Sprite>(name);
        if (go.GetComponent<SpriteRenderer>() != null) go.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(name);
        if (go.GetComponent<Rigidbody2D>() != null) go.GetComponent<Rigidbody2D>().mass = 10;
        return go;
    }

    static void Place(GameObject go, float x, float y)
    {
        go.transform.position = new Vector3(x, y, 0);
    }

    static GameObject Ui(string name, GameObject parent, params Type[] components)
    {
        // RectTransform goes first, so the constructor adds no plain Transform beside it.
        GameObject go = Make(name, [typeof(RectTransform), .. components]);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    static void Prefab(string name, string tag, params Type[] components)
    {
        GameObject go = Make(name, components);
        // The tag is set before Add so that every copy inherits it.
        go.tag = tag;
        Resources.Add(go);
    }
}
