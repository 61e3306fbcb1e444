/*
 * Runs a drag-and-release shooting game. While a round is in play, dragging moves a pad away from
 * its rest point. Releasing fires one projectile, or three with the splash power-up, with a force
 * pointing from the pad back toward the cargo, and the pad then swings back to rest in shrinking
 * oscillations. Update also raises the level from kill counts, tunes the BirdSpawn component on
 * the main camera and spawns power-ups on a random timer, while updateUI turns score and lives
 * into hearts and, at zero lives, into the end screen. Layouts are switched by enabling or
 * disabling their UI components, and much state is shared through statics such as isPause, score,
 * ground and the PowerUp and BirdFly flags. Start must run first to find the scene objects, and
 * newGame must run before play input is accepted, since it sets playState to 1.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using GooglePlayGames;
using GooglePlayGames.BasicApi;


public class Controller : MonoBehaviour
{
    private BannerView bannerView;
    /// <summary>
    /// Used both as the default leaderboard for the Play Games UI and as the target of every score
    /// report.
    /// </summary>
    private static string leaderboardID = "YOUR_LEADERBOARD_ID";
    /// <summary>
    /// Created lazily by updateUI and again on each successful sign-in.
    /// </summary>
    public static Achievements ach;
    private GameObject arrowHead, pad, cargo;
    private LineRenderer guide;
    private GameObject builetPref, builetSplPref;
    private GameObject scoreText;
    private GameObject liveFrame;
    GameObject countdownUI;
    public List<GameObject> birds = new List<GameObject>();
    /// <summary>
    /// World y of the Ground object, read in Start; the pad is kept at least 0.5 above it and
    /// power-ups spawn on it.
    /// </summary>
    public static float ground;
    /// <summary>
    /// hc holds the best score read from PlayerPrefs at game over, raised to score when the current
    /// one is higher.
    /// </summary>
    public static int score, hc;
    /// <summary>
    /// Multiplier applied to the drag-derived force of every projectile at release.
    /// </summary>
    public static float builetSpeed = 600f;
    public float arrowLength = 1;
    public float arrowLongLength = 3;
    public int lives = 3;
    public int level = 7;
    public int killedInLevel;
    /// <summary>
    /// Shared pause flag; Update only slows time with it while playState is 1, and it also blocks
    /// new drags and power-up spawns.
    /// </summary>
    public static bool isPause;
    public float windForce = 0;
    public int menuAction = 0;
    float padStartTime, roundStartTime;
    GameObject llpause, llend, PowerUpPref, start, end;
    public GameObject llmenu;
    public GameObject btnpause, btnmute;
    public GameObject llplay;
    GameObject[] heart;
    GameObject btnPlay, btnStore, btnRate;
    private AudioSource music, sound;
    private AudioClip[] sounds;
    public bool mute;
    private Sprite[] soundSpr;
    public static int backgroundIndex;
    public static Sprite[] bg;
    private Environments env;
    /// <summary>
    /// Kills needed to leave each level, indexed by level; reaching level 7 takes 3+5+7+9+10+10+10
    /// = 54 kills from a new game.
    /// </summary>
    int[] killNeedToLvUp = new int[8]{3, 5, 7, 9, 10, 10, 10, 99999999};
    /// <summary>
    /// cooldown is true while the pad springs back and blocks another release; bigAd lets the
    /// interstitial show only once for this Controller.
    /// </summary>
    private bool mouseDown = false, cooldown = false, bigAd = true;
    Vector3 mousePos, padPos, pos, posend;
    float distX, distY;
    Vector2 force, force1, force2;
    Vector3 edge;
    /// <summary>
    /// forceX and forceY hold the current swing amplitude from the rest point, and timeReflect the
    /// time allowed for the current leg; all three shrink by a factor of 0.6 on each leg.
    /// </summary>
    float forceX, forceY, timeReflect;
    /// <summary>
    /// padState counts the legs of the spring-back: even legs head for padPos, odd legs for edge.
    /// </summary>
    int padState = 0, playState = 0; //0 main 1 play 2 end
    /// <summary>
    /// cdPwu is the random wait in seconds before the next power-up and timeLastPwu the Time.time
    /// of the last spawn; fracJourney is the Lerp factor for the current pad leg.
    /// </summary>
    float distCovered, fracJourney, cdPwu, timeLastPwu;
    GameObject hp;
    Sprite heartfull, heartemp;
    GameObject[] cd;
    private InterstitialAd interstitial;

    private bool mAuthenticating = false;
    /// <summary>
    /// Cached copy of the best score known to be posted; PostToLeaderboard reloads it from
    /// PlayerPrefs before each use.
    /// </summary>
    private int mHighestPostedScore = 0;

    private void Start()
    {
        // Mute is stored as 1 or 0 in PlayerPrefs; every AudioSource tagged sound is disabled
        // while it is on.
        mute = PlayerPrefs.GetInt("mute", 0) == 1;
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag("sound"))
        {
            obj.GetComponent<AudioSource>().enabled = !mute;
        }

        guide = GameObject.Find("GuideArrow").GetComponent<LineRenderer>();
        env = GameObject.Find("Environment").GetComponent<Environments>();

        pad = GameObject.Find("pad1");
        cargo = GameObject.Find("Cargo");
        arrowHead = GameObject.Find("ArrowHead");
        // Rest position of the pad; drags are measured from it and the spring-back returns to it.
        padPos = pad.transform.position;
        ground = GameObject.Find("Ground").transform.position.y;
        builetPref = Resources.Load("Builet") as GameObject;
        builetSplPref = Resources.Load("BuiletSpl") as GameObject;
        scoreText = GameObject.Find("Score");
        llpause = GameObject.Find("PauseLayout");
        llend = GameObject.Find("EndLayout");
        PowerUpPref = Resources.Load("PowerUp") as GameObject;
        start = GameObject.Find("StartPlane");
        end = GameObject.Find("EndPlane");
        btnmute = GameObject.Find("btnSound");
        btnpause = GameObject.Find("btnPause");
        llplay = GameObject.Find("PlayUi");
        countdownUI = Resources.Load("CountdownLayout") as GameObject;

        music = GameObject.Find("music").GetComponent<AudioSource>();
        sound = GameObject.Find("sound").GetComponent<AudioSource>();
        // Indices 0 to 4 are effects and 15 to 20 are music tracks; slots 5 to 14 stay null and
        // are not read by this class.
        sounds = new AudioClip[21];
        sounds[0] = Resources.Load<AudioClip>("sound/hit");
        sounds[1] = Resources.Load<AudioClip>("sound/item");
        sounds[2] = Resources.Load<AudioClip>("sound/newToy");
        sounds[3] = Resources.Load<AudioClip>("sound/haha");
        sounds[4] = Resources.Load<AudioClip>("sound/woosh");
        sounds[20] = Resources.Load<AudioClip>("sound/song_5");
        sounds[19] = Resources.Load<AudioClip>("sound/song_4");
        sounds[18] = Resources.Load<AudioClip>("sound/song_3");
        sounds[17] = Resources.Load<AudioClip>("sound/song_2");
        sounds[16] = Resources.Load<AudioClip>("sound/song_1");
        sounds[15] = Resources.Load<AudioClip>("sound/bgm");
        soundSpr = new Sprite[2];
        soundSpr[0] = Resources.Load<Sprite>("btn_sound");
        soundSpr[1] = Resources.Load<Sprite>("btn_sound_off");
        btnmute.GetComponent<Image>().sprite = mute ? soundSpr[1] : soundSpr[0];

        heart = new GameObject[3];
        heart[0] = GameObject.Find("heart1");
        heart[1] = GameObject.Find("heart2");
        heart[2] = GameObject.Find("heart3");
        llmenu = GameObject.Find("MainMenu");
        btnPlay = GameObject.Find("btnPlay");
        btnStore = GameObject.Find("btnStore");
        btnRate = GameObject.Find("btnRate");
        hp = GameObject.Find("heartPlus");
        heartfull = Resources.Load<Sprite>("btn_heart");
        heartemp = Resources.Load<Sprite>("btn_no_heart");
        // Layouts are hidden by component rather than deactivated, so GameObject.Find can still
        // reach objects inside them later.
        HideChildren(llend);
        HideChildren(llmenu);
        ShowChildren(llplay);

        // showMenu hides the play layout again and sets isPause, so no round runs until newGame.
        showMenu();
        // A noad value of 1 skips loading both the banner and the interstitial; backToMain and
        // updateUI read the same flag.
        if (PlayerPrefs.GetInt("noad", 0) == 0)
        {
            RequestBanner();
            RequestInterstitial();
        }
        Authenticate();
    }
    void showMenu()
    {
        // Each visit to the menu picks a new random background.
        changeBackground();
        HideChildren(llplay);
        HideChildren(llend);
        HideChildren(llpause);
        ShowChildren(llmenu);

        // Rewinding first lets the slide-in animations restart from their first frame even if a
        // slide-out is still playing or has ended.
        btnPlay.GetComponent<Animation>().Rewind();
        btnStore.GetComponent<Animation>().Rewind();
        btnRate.GetComponent<Animation>().Rewind();

        btnPlay.GetComponent<Animation>().Play("slideRightIn");
        btnStore.GetComponent<Animation>().Play("slideLeftIn");
        btnRate.GetComponent<Animation>().Play("slideRightIn");
        
        isPause = true;
        // The integer Random.Range excludes its upper bound, so the track index runs from 15 to
        // 20, covering the six loaded tracks; while muted, no music is started at all.
        if (!mute)
        {
            //play bgm
            music.clip = sounds[15 + Random.Range(0, 6)];
            music.Play();
        }
        Debug.Log("showmenu end");
    }

    // Update is called once per frame
    void Update()
    {
        // The near-zero timeScale keeps a paused round almost frozen without setting time to
        // exactly zero; in the menu and end states time runs at normal speed.
        if(isPause && playState == 1)
        {
            Time.timeScale = 0.0001f;
        } else
        {
            Time.timeScale = 1;
        }
        // Escape leaves a round or the end screen for the menu, and quits only from the menu.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(playState != 0)
            {
                backToMain();
            } else
            {
                Application.Quit();
            }
        }
        // While dragging, the pad follows the pointer at one world unit per 100 pixels of movement
        // from the press point, clamped to 0.5 above the ground.
        if (mouseDown && playState == 1)
        {
            guide.GetComponent<Renderer>().enabled = true;
            arrowHead.GetComponent<Renderer>().enabled = true;
            pad.transform.position = padPos + (Input.mousePosition - mousePos) / 100;
            if (pad.transform.position.y < ground + 0.5f)
            {
                pos = pad.transform.position;
                pad.transform.position = new Vector3(pos.x, ground + 0.5f, pos.z);
            }
            guide.SetPosition(0, pad.transform.position);
            // The guide runs from the pad through the aim point 0.68 above the cargo and is
            // mirrored to the other side. Example: a pad 1 right of and 2 below that point gives
            // distX 1 and distY -2, so posend is the point plus (-1, 2), or plus (-3, 6) with the
            // long-arrow power-up.
            pos = cargo.transform.position + new Vector3(0, 0.68f, 0);
            distX = pad.transform.position.x - pos.x;
            distY = pad.transform.position.y - pos.y;
            posend = new Vector2(pos.x - distX * arrowLength * (PowerUp.longArrow ? arrowLongLength : 1), pos.y - distY * arrowLength * (PowerUp.longArrow ? arrowLongLength : 1));
            guide.SetPosition(1, posend);
            arrowHead.transform.position = posend;
            arrowHead.transform.rotation = Quaternion.FromToRotation(Vector3.up, (posend - pad.transform.position));
            pad.transform.rotation = Quaternion.FromToRotation(Vector3.up, (posend - pad.transform.position));
            // The launch force is six times the pad-to-aim offset, (-6, 12) in the example above,
            // and does not depend on the arrow length; force1 and force2 are that vector turned 10
            // degrees either way for the splash shots.
            force = (pos - pad.transform.position) * 6;
            force1 = Quaternion.AngleAxis(-10, Vector3.back) * force;
            force2 = Quaternion.AngleAxis(10, Vector3.back) * force;
        }
        else
        {
            guide.GetComponent<Renderer>().enabled = false;
            arrowHead.GetComponent<Renderer>().enabled = false;
        }
        // A press starts a drag only in an unpaused round. It also ends any spring-back still
        // running, and the drag then places the pad relative to padPos, not to where the pad was.
        if (Input.GetMouseButtonDown(0) && !isPause && playState == 1)
        {
            mouseDown = true;
            mousePos = Input.mousePosition;
            padState = 0;
            cooldown = false;
        }
        // A release needs an active drag and no spring-back; mouseDown is only set in play, so
        // this is the only path that fires projectiles.
        if (Input.GetMouseButtonUp(0) && !cooldown && mouseDown)
        {
            pad.transform.rotation = Quaternion.identity;
            // The projectile starts 0.2 above the pad and is destroyed after six seconds whether
            // or not it hits anything.
            var builet = Instantiate(PowerUp.splash ? builetSplPref : builetPref, pad.transform.position + new Vector3(0, 0.2f, 0), Quaternion.identity) as GameObject;
            builet.GetComponent<Rigidbody2D>().AddForce(builetSpeed * force);
            Destroy(builet, 6.0f);
            // The pull from rest becomes the first swing amplitude of the spring-back that
            // cooldown starts.
            forceX = pad.transform.position.x - padPos.x;
            forceY = pad.transform.position.y - padPos.y;
            mouseDown = false;
            cooldown = true;
            padState = 0;
            padStartTime = Time.time;
            timeReflect = 0.1f;
            // Each live bird is given the main projectile only, not the splash side shots; entries
            // that are null or already destroyed fail the Unity null check and are skipped.
            foreach (GameObject item in birds)
            {
                if (item != null)
                {
                    item.GetComponent<BirdFly>().builetInTrack = builet;
                }
            }

            if (PowerUp.splash)
            {
                var builet1 = Instantiate(PowerUp.splash ? builetSplPref : builetPref, pad.transform.position + new Vector3(0, 0.2f, 0), Quaternion.identity) as GameObject;
                builet1.GetComponent<Rigidbody2D>().AddForce(builetSpeed * force1);
                Destroy(builet1, 6.0f);
                var builet2 = Instantiate(PowerUp.splash ? builetSplPref : builetPref, pad.transform.position + new Vector3(0, 0.2f, 0), Quaternion.identity) as GameObject;
                builet2.GetComponent<Rigidbody2D>().AddForce(builetSpeed * force2);
                Destroy(builet2, 6.0f);
                // Each of the three projectiles gets references to the other two through setRef.
                builet.GetComponent<BuiletInfo>().setRef(builet1, builet2);
                builet1.GetComponent<BuiletInfo>().setRef(builet, builet2);
                builet2.GetComponent<BuiletInfo>().setRef(builet1, builet);
            }
            if (!mute)
            {
                sound.clip = sounds[4];
                sound.Play();
            }
        }
        // In the spring-back, each leg eases toward its target with Lerp from the current
        // position. A leg ends only when the pad sits exactly on the target, which Lerp gives once
        // fracJourney reaches 1, at the latest timeReflect seconds into the leg.
        if (cooldown)
        {

            if ((padState % 2 == 0 && Vector3.Distance(pad.transform.position, padPos) == 0) ||
                 padState % 2 == 1 && Vector3.Distance(pad.transform.position, edge) == 0)
            {
                padState++;
                // Example with a pull of forceX 1: arriving at rest makes padState 1 with
                // amplitude 0.6 and sets edge 0.6 past rest on the far side. Arriving there makes
                // state 2 and heads back to rest at amplitude 0.36. State 3 then sets the edge on
                // the pull side at 0.216.
                forceX = forceX * 6 / 10;
                forceY = forceY * 6 / 10;
                timeReflect = timeReflect * 6 / 10;
                if (padState % 2 == 1)
                {
                    if (padState % 4 == 3)
                    {
                        edge = new Vector3(padPos.x + forceX, padPos.y + forceY, 0);
                    }
                    else
                    {
                        edge = new Vector3(padPos.x - forceX, padPos.y - forceY, 0);
                    }
                }
                padStartTime = Time.time;
                // Only the horizontal amplitude is checked: a pull of 1 ends on the tenth arrival,
                // when 0.6^10 is about 0.006, and a purely vertical pull ends at the first return
                // to rest.
                if (Mathf.Abs(forceX) < 0.01)
                {
                    cooldown = false;
                    pad.transform.position = padPos;
                }
            }
            distCovered = (Time.time - padStartTime);
            fracJourney = distCovered / timeReflect;
            if (padState % 2 == 0)
            {
                pad.transform.position = Vector3.Lerp(pad.transform.position, padPos, fracJourney);
            }
            else
            {
                pad.transform.position = Vector3.Lerp(pad.transform.position, edge, fracJourney);
            }
        }
        // killedInLevel is counted outside this class. Each level-up adds 0.15 to the shared bird
        // speed and restarts the kill count.
        if (level < 7)
        {
            if (killedInLevel >= killNeedToLvUp[level])
            {
                level++;
                // Level 7 is the last. The spawner cap is set so high it no longer limits, and the
                // branch below then lowers the 0.5 cooldown to 0.4, which the floor raises back to
                // 0.5.
                if (level >= 7)
                {
                    level = 7;
                    Camera.main.GetComponent<BirdSpawn>().maxBirdActive = 1000000;
                    Camera.main.GetComponent<BirdSpawn>().cooldownBetweenSpawn = 0.5f;
                }
                BirdFly.speed += 0.15f;
                killedInLevel = 0;
                if (level >= 4)
                {
                    Camera.main.GetComponent<BirdSpawn>().maxBirdActive++;

                }
                if (level >= 4)
                {
                    // From a new game's cooldown of 2, levels 4, 5 and 6 give 1.6, 1.28 and 1.024
                    // seconds between spawns.
                    Camera.main.GetComponent<BirdSpawn>().cooldownBetweenSpawn *= 0.8f;
                }
                if (Camera.main.GetComponent<BirdSpawn>().cooldownBetweenSpawn < 0.5f)
                {
                    Camera.main.GetComponent<BirdSpawn>().cooldownBetweenSpawn = 0.5f;
                }
            }
        }
        // cdPwu starts at 0, so the first frame only draws the first wait, between 10 and 20
        // seconds.
        if (cdPwu <= 0)
        {
            cdPwu = Random.Range(10f, 20f);
            timeLastPwu = 0;
        }
        // Time.time counts from startup and newGame does not reset timeLastPwu, so the wait runs
        // from the last spawn even across menus; no spawns happen while isPause is set.
        if (!isPause && Time.time - timeLastPwu > cdPwu)
        {
            timeLastPwu = Time.time;
            cdPwu = Random.Range(10f, 20f);
            spawnPwu();
        }
    }

    void spawnPwu()
    {
        // x is drawn between 0.5 inside the start plane's x and -0.5, then mirrored with even odds
        // to the other side of x = 0.
        float x = Random.Range(start.transform.position.x + 0.5f, -0.5f);
        if (Random.Range(-1f, 1f) > 0) x = -x;
        var powerUp = Instantiate(PowerUpPref, new Vector2(x, ground), Quaternion.identity) as GameObject;
        // Below level 4 only types 0 to 2 can appear, since the integer Random.Range never returns
        // its upper bound.
        if (level >= 4)
        {
            powerUp.GetComponent<PowerUp>().setType(Random.Range(0, PowerUp.count));
        }
        else
        {
            powerUp.GetComponent<PowerUp>().setType(Random.Range(0, 3));
        }
        if (!mute)
        {
            sound.clip = sounds[1];
            sound.Play();
        }
    }

    /// <summary>
    /// Called after score or lives change and at the end of newGame; it also decides when the game
    /// is over.
    /// </summary>
    public void updateUI()
    {
        if (ach == null)
        {
            ach = new Achievements();
        }
        scoreText.GetComponent<Text>().text = "" + score;
        if (score >= 1000) ach.point_1000();
        // Three hearts show up to three lives, and the heartPlus text is turned on for any lives
        // beyond that.
        if (lives > 3)
        {
            hp.GetComponent<Text>().enabled = true;
        }
        else
        {
            hp.GetComponent<Text>().enabled = false;
        }
        for (int i = 0; i < 3; i++)
        {
            if (i < lives)
            {
                heart[i].GetComponent<Image>().sprite = heartfull;
            }
            else
            {
                heart[i].GetComponent<Image>().sprite = heartemp;
            }
        }
        // Zero or fewer lives ends the round: everything tagged bird, builet or powerup is cleared
        // and playState becomes 2. Time keeps running at normal speed, since Update only slows it
        // in play.
        if (lives <= 0)
        {
            clearAll();
            playState = 2;
            if (!mute)
            {
                // su kien cai game
                sound.clip = sounds[3];
                sound.Play();
            }
            // The very low default means the first finished round always becomes the stored high
            // score, negative scores included.
            hc = PlayerPrefs.GetInt("HScore", -10000000);
            if(hc < score)
            {
                hc = score;
                PlayerPrefs.SetInt("HScore", hc);
            }
            isPause = true;
            ShowChildren(llend);
            Text EndScore = GameObject.Find("EndScore").GetComponent<Text>();
            Text HighScore = GameObject.Find("HighScore").GetComponent<Text>();
            EndScore.text = "Score: <color=red>" + score + "</color>";
            HighScore.text = "High Score: <color=red>" + hc + "</color>";
            // Without ads, the Retry button is centered by moving its anchors while keeping their
            // width; anchors 0.1 to 0.4 become 0.35 to 0.65.
            if (PlayerPrefs.GetInt("noad", 0) == 1)
            {
                RectTransform rectTransform = GameObject.Find("Retry").GetComponent<RectTransform>();
                float width = rectTransform.anchorMax.x - rectTransform.anchorMin.x;
                rectTransform.anchorMin = new Vector2(0.5f - width/2, rectTransform.anchorMin.y);
                rectTransform.anchorMax = new Vector2(0.5f + width/2, rectTransform.anchorMax.y);
            }
            // Posts without showing the leaderboard, and only when signed in.
            PostToLeaderboard(false);
        }
    }

    /// <summary>
    /// Toggles pause only during a round; the pause layout follows the new state.
    /// </summary>
    public void pause()
    {
        if (playState != 1) return;
        isPause = !isPause;

        if (isPause)
        {
            ShowChildren(llpause);
        }
        else
        {
            HideChildren(llpause);
        }
    }

    /// <summary>
    /// Hides a UI subtree by disabling its Image, Text, InputField and Button components instead of
    /// deactivating objects, so scripts keep running and GameObject.Find can still locate them.
    /// Recursion stops at any object without a RectTransform.
    /// </summary>
    public void HideChildren(GameObject go)
    {
        if(go.GetComponent<RectTransform>() != null)
        {
            if (go.GetComponent<Image>() != null)
            {
                go.GetComponent<Image>().enabled = false;
            }
            if (go.GetComponent<Text>() != null)
            {
                go.GetComponent<Text>().enabled = false;
            }
            if (go.GetComponent<InputField>() != null)
            {
                go.GetComponent<InputField>().enabled = false;
            }
            if (go.GetComponent<Button>() != null)
            {
                go.GetComponent<Button>().enabled = false;
            }
            foreach (RectTransform rectTransform in go.GetComponent<RectTransform>())
            {
                HideChildren(rectTransform.gameObject);
            }
        }
    }


    /// <summary>
    /// Mirror of HideChildren: enables the same four component types down the RectTransform
    /// hierarchy.
    /// </summary>
    void ShowChildren(GameObject go)
    {
        if (go.GetComponent<RectTransform>() != null)
        {
            if (go.GetComponent<Image>() != null)
            {
                go.GetComponent<Image>().enabled = true;
            }
            if (go.GetComponent<Text>() != null)
            {
                go.GetComponent<Text>().enabled = true;
            }
            if (go.GetComponent<InputField>() != null)
            {
                go.GetComponent<InputField>().enabled = true;
            }
            if (go.GetComponent<Button>() != null)
            {
                go.GetComponent<Button>().enabled = true;
            }
            foreach (RectTransform rectTransform in go.GetComponent<RectTransform>())
            {
                ShowChildren(rectTransform.gameObject);
            }
        }
    }
    /// <summary>
    /// Opens the Play Games achievements screen directly, without the sign-in check that
    /// ShowAchievementsUI makes.
    /// </summary>
    public void achievement()
    {
        PlayGamesPlatform.Instance.ShowAchievementsUI();
    }
    /// <summary>
    /// After the store page is opened, the menu is shown again, which replays the button slide-ins
    /// and picks new music and a new background.
    /// </summary>
    public void rate()
    {
        Application.OpenURL("market://details?id=com.examplegames.birdshunt");
        showMenu();
    }
    /// <summary>
    /// Like rate, this re-shows the menu after opening the page.
    /// </summary>
    public void goStore()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
        showMenu();
    }
    /// <summary>
    /// Captures a screenshot to a relative file name and copies the file from persistentDataPath to
    /// external storage if it exists. It then sends an Android share intent of type image/jpeg that
    /// points at the file in persistentDataPath, started from the current Unity activity.
    /// </summary>
    public void share()
    {
        Application.CaptureScreenshot("birdshunt.jpg");
        string destinationPath = System.IO.Path.Combine(Application.persistentDataPath, "birdshunt.jpg");
        string newPath = "/sdcard/birdshunt.jpg";
        if (System.IO.File.Exists(destinationPath))
        {
            System.IO.File.Copy(destinationPath, newPath, true);
        }
        var intentClass = new AndroidJavaClass("android.content.Intent");
        var intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        var uriClass = new AndroidJavaClass("android.net.Uri");
        var uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + Application.persistentDataPath + "/birdshunt.jpg");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);

    }
    /// <summary>
    /// Same as PlayClick, plus a new background.
    /// </summary>
    public void RetryClick()
    {
        changeBackground();
        PlayerPrefs.SetInt("MenuAction", 1);
        HideMainMenu();
    }
    /// <summary>
    /// Records the chosen action in PlayerPrefs as 1 for play, 2 for store or 3 for rate, then
    /// starts the slide-out; nothing in this class reads MenuAction back.
    /// </summary>
    public void PlayClick()
    {
        PlayerPrefs.SetInt("MenuAction", 1);
        HideMainMenu();
    }
    public void StoreClick()
    {
        PlayerPrefs.SetInt("MenuAction", 2);
        HideMainMenu();
    }
    public void RateClick()
    {
        PlayerPrefs.SetInt("MenuAction", 3);
        HideMainMenu();
    }
    /// <summary>
    /// Rewinds the three menu buttons and plays their slide-out, the reverse of showMenu.
    /// </summary>
    public void HideMainMenu()
    {
        btnPlay.GetComponent<Animation>().Rewind();
        btnStore.GetComponent<Animation>().Rewind();
        btnRate.GetComponent<Animation>().Rewind();

        btnPlay.GetComponent<Animation>().Play("slideRightOut");
        btnStore.GetComponent<Animation>().Play("slideLeftOut");
        btnRate.GetComponent<Animation>().Play("slideRightOut");
    }
    /// <summary>
    /// Resets every round setting: power-up flags off, bird speed 2.5, level 0, three lives, and a
    /// spawner capped at one active bird with 2-second cooldowns. Leftover birds and power-ups are
    /// destroyed, and updateUI redraws the hearts and score.
    /// </summary>
    public void newGame()
    {
        PowerUp.splash = false;
        PowerUp.longArrow = false;
        BirdFly.speed = 2.5f;
        menuAction = 0;
        // playState 1 and isPause false are what let Update accept drags and spawn power-ups.
        playState = 1;
        isPause = false;

        HideChildren(llend);
        HideChildren(llmenu);
        ShowChildren(heart[0]);
        ShowChildren(heart[1]);
        ShowChildren(heart[2]);
        ShowChildren(scoreText);
        ShowChildren(btnmute);
        ShowChildren(btnpause);

        score = 0;
        lives = 3;
        killedInLevel = 0;
        level = 0;

        windForce = 0;
        cooldown = false;
        padState = 0;

        Camera.main.GetComponent<BirdSpawn>().maxBirdActive = 1;
        Camera.main.GetComponent<BirdSpawn>().cooldownBetweenSpawn = 2f;
        Camera.main.GetComponent<BirdSpawn>().cooldownwave = 2f;

        // The spawner's active count is zeroed to match the bird objects destroyed below.
        Camera.main.GetComponent<BirdSpawn>().birdActive = 0;

        roundStartTime = Time.time;
        foreach (GameObject ga in GameObject.FindGameObjectsWithTag("bird"))
        {
            Destroy(ga);
        }
        foreach (GameObject ga in GameObject.FindGameObjectsWithTag("powerup"))
        {
            Destroy(ga);
        }
        updateUI();
    }

    /// <summary>
    /// Both sound helpers are called from outside this class and do nothing while muted.
    /// </summary>
    public void hitSound()
    {
        if (mute) return;
        sound.clip = sounds[0];
        sound.Play();
    }

    public void powerUpSound()
    {
        if (mute) return;
        sound.clip = sounds[2];
        sound.Play();
    }

    /// <summary>
    /// Hides every layout and starts the Countdown component on the Cdtext object; what follows is
    /// up to Countdown.
    /// </summary>
    public void countdownBegin()
    {
        HideChildren(llplay);
        HideChildren(llend);
        HideChildren(llmenu);
        GameObject.Find("Cdtext").GetComponent<Countdown>().begin();
    }

    /// <summary>
    /// Projectiles are cleared only here, not in newGame.
    /// </summary>
    public void clearAll()
    {
        foreach (GameObject ga in GameObject.FindGameObjectsWithTag("bird"))
        {
            Destroy(ga);
        }
        foreach (GameObject ga in GameObject.FindGameObjectsWithTag("builet"))
        {
            Destroy(ga);
        }
        foreach (GameObject ga in GameObject.FindGameObjectsWithTag("powerup"))
        {
            Destroy(ga);
        }
    }

    /// <summary>
    /// Returns to the menu in a paused state. Without noad, a loaded interstitial is shown on the
    /// first return only, since bigAd is never set back to true.
    /// </summary>
    public void backToMain()
    {
        playState = 0;
        isPause = true;
        clearAll();
        showMenu();
        if (PlayerPrefs.GetInt("noad", 0) == 0)
        {
            if (interstitial != null && interstitial.IsLoaded() && bigAd)
            {
                interstitial.Show();
                bigAd = false;
            }
        }
    }

    /// <summary>
    /// Toggles mute, saves it, swaps the button sprite and enables or disables every AudioSource
    /// tagged sound; disabling a source stops anything it is playing.
    /// </summary>
    public void btnSoundClick()
    {
        mute = !mute;
        PlayerPrefs.SetInt("mute", mute ? 1 : 0);
        btnmute.GetComponent<Image>().sprite = mute ? soundSpr[1] : soundSpr[0];
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag("sound"))
        {
            obj.GetComponent<AudioSource>().enabled = !mute;
        }
    }

    /// <summary>
    /// Requests a standard banner at the bottom right. Every event except load failure goes to
    /// adListenner, and both handlers are empty.
    /// </summary>
    private void RequestBanner()
    {
        string AD_UNIT_ID = "YOUR_BANNER_AD_UNIT_ID";
        bannerView = new BannerView(AD_UNIT_ID, AdSize.Banner, AdPosition.BottomRight);
        AdRequest request = new AdRequest.Builder()
                .Build();
        bannerView.AdLoaded += adListenner;
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        bannerView.AdOpened += adListenner;
        bannerView.AdClosing += adListenner;
        bannerView.AdClosed += adListenner;
        bannerView.AdLeftApplication += adListenner;
        bannerView.LoadAd(request);
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }
    public void adListenner(object sender, System.EventArgs args)
    {
    }

    /// <summary>
    /// Creates and loads the interstitial once at start; backToMain shows it only if IsLoaded
    /// reports true.
    /// </summary>
    private void RequestInterstitial()
    {
        string AD_UNIT_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        interstitial = new InterstitialAd(AD_UNIT_ID);
        AdRequest request = new AdRequest.Builder()
                .Build();
        interstitial.AdLoaded += adListenner;
        interstitial.AdFailedToLoad += HandleAdFailedToLoad;
        interstitial.AdOpened += adListenner;
        interstitial.AdClosing += adListenner;
        interstitial.AdClosed += adListenner;
        interstitial.AdLeftApplication += adListenner;
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }
    /// <summary>
    /// Loads the five background sprites on each call and stores a random pick in the statics bg
    /// and backgroundIndex, then calls addEnv on the Environment component.
    /// </summary>
    public void changeBackground()
    {
        bg = new Sprite[5];
        bg[0] = Resources.Load<Sprite>("bg1-01");
        bg[1] = Resources.Load<Sprite>("bg2-01");
        bg[2] = Resources.Load<Sprite>("bg3-01");
        bg[3] = Resources.Load<Sprite>("bg4-01");
        bg[4] = Resources.Load<Sprite>("bg5-01");
        backgroundIndex = Random.Range(0, bg.Length);
        GameObject.Find("background").GetComponent<SpriteRenderer>().sprite = bg[backgroundIndex];
        env.addEnv();
    }

    /// <summary>
    /// Starts Play Games sign-in once: repeated calls while signed in or still signing in are
    /// ignored. Before sign-in, the platform is configured, activated and given the default
    /// leaderboard. A success creates the Achievements object and posts the current score without
    /// showing the leaderboard.
    /// </summary>
    public void Authenticate()
    {
        if (Authenticated || mAuthenticating)
        {
            Debug.LogWarning("Ignoring repeated call to Authenticate().");
            return;
        }

        // Enable / disable logs on the PlayGamesPlatform
        PlayGamesPlatform.DebugLogEnabled = false;
        PlayGamesClientConfiguration cf = new PlayGamesClientConfiguration.Builder()
			.Build();
		PlayGamesPlatform.InitializeInstance(cf);
		// Activate the Google Play Games platform
		PlayGamesPlatform.Activate();
        //Default leaderboard
        ((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI(leaderboardID);
        // Sign in to Google Play Games
        mAuthenticating = true;
        Social.localUser.Authenticate((bool success) =>
        {
            // The flag is cleared whether or not sign-in succeeded, so a later call can try again
            // after a failure.
            mAuthenticating = false;
            if (success)
            {
                Debug.Log("Login successful!");
                ach = new Achievements();
                PostToLeaderboard(false);
            }
            else
            {
                Debug.LogWarning("Failed to sign in with Google Play Games.");
            }
        });
    }

    /// <summary>
    /// True only between the start of sign-in and its callback.
    /// </summary>
    public bool Authenticating
    {
        get
        {
            return mAuthenticating;
        }
    }

    /// <summary>
    /// Reads the sign-in state from Unity's Social API, which Authenticate points at Play Games.
    /// </summary>
    public bool Authenticated
    {
        get
        {
            return Social.Active.localUser.authenticated;
        }
    }
    public void SignOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }

    /// <summary>
    /// Both UI helpers do nothing when not signed in.
    /// </summary>
    public void ShowLeaderboardUI()
    {
        if (Authenticated)
        {
            Social.ShowLeaderboardUI();
        }
    }

    public void ShowAchievementsUI()
    {
        if (Authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }

    /// <summary>
    /// Reports score to the leaderboard, and with show true also opens the leaderboard UI.
    /// </summary>
    public void PostToLeaderboard(bool show)
    {
        // With show true, a user who is not signed in starts sign-in. That finishes in a callback,
        // so the Authenticated check below can still be false here, and then no score is posted in
        // this call.
        if (!Authenticated)
        {
            if (show) Authenticate();
            else return;
        }
        // With nothing stored, the low default lets any score be posted. A score is posted only if
        // it is at least the highest one stored. The stored value becomes the reported score in the
        // callback, once the report succeeded.
        mHighestPostedScore = PlayerPrefs.GetInt("mHighestPostedScore", -1000000);
        if (Authenticated && score >= mHighestPostedScore)
        {
            int reportedScore = score;
            // The score is copied so the callback stores the value actually reported, even if
            // score changes before it runs.
            Social.ReportScore(reportedScore, leaderboardID, (bool success) =>
            {
                if (success)
                {
                    mHighestPostedScore = reportedScore;
                    PlayerPrefs.SetInt("mHighestPostedScore", reportedScore);
                }
                if (show) ShowLeaderboardUI();
            });
        }
        else if (show) ShowLeaderboardUI();

    }

    /// <summary>
    /// Hides the banner if one was created; the interstitial is left as it is.
    /// </summary>
    public void onbuy()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }
}
