/*
 * Xunit tests drive the game through GameTest, which feeds commands such as tap, wait, drag, key
 * and show to Play.Run and returns what they print. Assertions check that printed text, the tagged
 * objects still in the scene, and static or controller fields. Several tests set those fields
 * directly, such as Controller.score, controller.lives or PowerUp.splash, to reach a case without
 * playing up to it. StartRound taps play and waits out the countdown, and ShootBirdAt holds a bird
 * still above the straight-up shot. Most bird, power-up and achievement tests build on those two
 * helpers.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartShowsTheMenuWithMusicAdsAndSignIn()
    {
        // Only the prefix of the music path is checked, so any track under sound/ passes.
        Assert.Contains("Sound music: sound/", started);
        Assert.Contains("Ad loaded: Banner", started);
        Assert.Contains("Ad loaded: Interstitial", started);
        Assert.Contains("Login successful!", started);
        string screen = Run("show");
        Assert.Contains("image btnPlay: btnPlay", screen);
        // The background's digit is read from the show output and must reappear in the Environment
        // sprite, so bg2-01 requires env2-01; without a match the group is empty and the next
        // check looks for env-01 instead.
        string background = Regex.Match(screen, @"sprite background: bg(\d)-01").Groups[1].Value;
        Assert.Contains("sprite Environment: env" + background + "-01", screen);
    }

    [Fact]
    public void MuteIsSwappedSavedAndUndone()
    {
        Run("tap btnSoundClick");
        Assert.Equal("btn_sound_off", GameObject.Find("btnSound").GetComponent<UnityEngine.UI.Image>().sprite.name);
        // The restart prints nothing that contains Sound, so the muted state outlives the restart.
        Assert.DoesNotContain("Sound", Restart());
        // Tapping the sound button again and going back to the main menu brings the music back.
        Assert.Contains("Sound music", Run("tap btnSoundClick", "tap backToMain"));
    }

    [Fact]
    public void PauseAllButStopsTheRoundAndOnlyInARound()
    {
        // Outside a round, the pause button must not bring up the Paused text.
        Assert.DoesNotContain("Paused", Run("tap pause", "show"));
        StartRound();
        Assert.Contains("text Paused: Paused", Run("tap pause", "wait 10", "show"));
        // Ten seconds in a paused round bring out no bird, although an unpaused round has one out
        // by 1.6 s.
        Assert.Empty(Tagged("bird"));
        Assert.DoesNotContain("Paused", Run("tap pause", "wait 2.1", "show"));
        // 2.1 s after unpausing, exactly one bird is out.
        Assert.Single(Tagged("bird"));
    }

    [Fact]
    public void BackKeyReturnsToTheMenuShowingTheInterstitialOnceAndQuitsFromTheMenu()
    {
        StartRound();
        // A bird is out 2.5 s into the round, so the empty bird list checked after leaving shows
        // that leaving cleared it.
        Run("wait 2.5", "tap pause");
        string back = Run("key Escape", "wait 0.1", "show");
        Assert.DoesNotContain("Paused", back);
        // Escape from a paused round goes back to the menu, drops the Paused text and the score,
        // and shows the interstitial.
        Assert.Contains("Ad shown: Interstitial", back);
        Assert.Contains("image btnPlay", back);
        Assert.DoesNotContain("text Score", back);
        Assert.Empty(Tagged("bird"));
        StartRound();
        // A second return from a round shows no ad.
        Assert.DoesNotContain("Ad shown", Run("key Escape"));
        Assert.False(Play.quit);
        Run("key Escape");
        // Escape on the menu sets Play.quit, while Escape in the round just before left it false.
        Assert.True(Play.quit);
    }

    [Fact]
    public void ShareCapturesTheScreenAndStartsASendIntent()
    {
        string shared = Run("tap share", "wait 0.1");
        Assert.Matches(@"Start activity: android.content.Intent \{ setAction\(\S*ACTION_SEND\), putExtra\(\S*EXTRA_STREAM, \S*parse\(file://(.*)/birdshunt.jpg\)\), setType\(image/jpeg\) \}", shared);
        Assert.Contains("file://" + Application.persistentDataPath + "/birdshunt.jpg", shared);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "birdshunt.jpg")));
        // A later share keeps the shared file in the data folder, and its copy in external storage
        // is replaced each time.
        Directory.CreateDirectory("/sdcard");
        // With /sdcard created, two shares in a row each start their own activity.
        Assert.Equal(2, Regex.Matches(Run("tap share", "tap share"), "Start activity").Count);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "birdshunt.jpg")));
    }

    [Fact]
    public void LeaderboardTakesOnlyABestScoreAndNeedsSignIn()
    {
        Controller.score = 5;
        // Posting takes the value set in Controller.score: 5 is kept, and the later 3 is lower, so
        // the board still shows 5.
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: 5", Run("tap PostToLeaderboard true"));
        Controller.score = 3;
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: 5", Run("tap PostToLeaderboard true"));
        // After SignOut the leaderboard view prints nothing at all, even though a best score of 5
        // was kept before.
        Assert.Equal("", Run("tap SignOut", "tap ShowLeaderboardUI"));
    }

    [Fact]
    public void BuyingHidesTheBanner()
    {
        // Tapping the buy handler hides the banner that was loaded at start.
        Assert.Contains("Ad hidden: Banner", Run("tap onbuy"));
    }
}

public class MenuTests : GameTest
{
    [Fact]
    public void PlayCountsDownThenStartsTheRound()
    {
        // The countdown shows 3 at 0.75 s, 2 at 1.75 s and 1 at 2.75 s, and at 3.75 s the round is
        // on, which StartRound's four-second wait covers.
        Run("tap PlayClick");
        Assert.Contains("text Cdtext: 3", Run("wait 0.75", "show"));
        Assert.Contains("text Cdtext: 2", Run("wait 1", "show"));
        Assert.Contains("text Cdtext: 1", Run("wait 1", "show"));
        string round = Run("wait 1", "show");
        Assert.DoesNotContain("Cdtext", round);
        Assert.DoesNotContain("btnPlay", round);
        Assert.Contains("text Score: 0", round);
        // The pattern allows one character between heart and the colon, so heart1 to heart3 each
        // count once while heartPlus is left out; a round starts with exactly three full hearts.
        Assert.Equal(3, Regex.Matches(round, "image heart.: btn_heart").Count);
        Assert.Contains("image btnSound: btn_sound", round);
        Assert.Contains("image btnPause", round);
    }

    [Fact]
    public void RetryStartsANewRoundOnANewBackground()
    {
        StartRound();
        // With one life left, the first bird that gets across ends the round within the
        // nine-second wait, which brings up the Retry button.
        controller.lives = 1;
        Run("wait 9");
        Sprite background = GameObject.Find("background").GetComponent<SpriteRenderer>().sprite;
        Run("tap RetryClick");
        // NotSame compares sprite references, so Retry must have assigned a different background
        // sprite object.
        Assert.NotSame(background, GameObject.Find("background").GetComponent<SpriteRenderer>().sprite);
        // Four seconds after Retry, the round starts over with a score of 0 and three hearts.
        string round = Run("wait 4", "show");
        Assert.Contains("text Score: 0", round);
        Assert.Equal(3, Regex.Matches(round, "image heart.: btn_heart").Count);
    }

    [Theory]
    [InlineData("StoreClick", "Open https://play.google.com/store/apps/developer?id=Example+Games")]
    [InlineData("RateClick", "Open market://details?id=com.examplegames.birdshunt")]
    public void StoreAndRateOpenTheirPageAndTheMenuComesBack(string button, string opened)
    {
        // Within a second of the tap the page is opened and showmenu end is printed; four more
        // seconds bring no countdown, so returning to the menu does not start a round.
        string output = Run("tap " + button, "wait 1");
        Assert.Contains(opened, output);
        Assert.Contains("showmenu end", output);
        Assert.DoesNotContain("Cdtext", Run("wait 4", "show"));
    }
}

public class BirdTests : GameTest
{
    [Fact]
    public void DragAimsThroughTheAimPointAndTheReleaseShootsTheOtherWay()
    {
        StartRound();
        // Dragging 500 down pulls 0.88 below the pad at -2.62, and the arrowhead sits 0.88 above
        // it at -1.74, so the aim points opposite the pull.
        string shot = Run("drag 0 -500");
        Assert.Contains("Sound sound: sound/woosh", shot);
        Assert.Equal(-1.74f, GameObject.Find("ArrowHead").transform.position.y, 3);
        Run("wait 0.5");
        Vector3 builet = Tagged("builet").Single().transform.position;
        // The shot stays on x = 0, and its expected height works out to -3.3 + 0.5167 × 6.336,
        // about -0.026, so it rose from -3.3, below the pad.
        Assert.Equal(0, builet.x, 3);
        // A pull of 0.88 gives a force of 6 × 0.88 × 600 on a mass of 10 for 0.02 s: 6.336 units a second.
        Assert.Equal(-3.3f + (0.5f + 1 / 60f) * 6.336f, builet.y, 2);
        // After the release the pad is back at -2.62.
        Assert.Equal(-2.62f, GameObject.Find("pad1").transform.position.y, 3);
    }

    [Fact]
    public void BirdsSetOffFromTheLeftOneAtATime()
    {
        StartRound();
        // No bird is out the moment the countdown ends; one appears by 1.6 s, at the left edge
        // between x -9 and -8.5 and at a height from 0 to 4.
        Assert.Empty(Tagged("bird"));
        Run("wait 1.6");
        Vector3 bird = Tagged("bird").Single().transform.position;
        Assert.InRange(bird.y, 0, 4);
        Assert.InRange(bird.x, -9, -8.5f);
        Run("wait 4");
        // Four more seconds move that same single bird 10 units to the right, 2.5 a second,
        // checked only to whole units.
        Assert.Equal(bird.x + 4 * 2.5f, Tagged("bird").Single().transform.position.x, 0);
    }

    [Fact]
    public void AShotKillsTheBirdItReaches()
    {
        StartRound();
        // ShootBirdAt holds the bird at (0, 1), straight above the shot, and returns what the shot
        // printed.
        string hit = ShootBirdAt(0, 1);
        Assert.Contains("Sound sound: sound/hit", hit);
        Assert.True(bird == null);
        Assert.Contains("text Score: 1", Run("show"));
        // One kill adds one to the score and one to killedInLevel.
        Assert.Equal(1, controller.killedInLevel);
    }

    [Fact]
    public void SplashSideShotsKillToo()
    {
        StartRound();
        PowerUp.splash = true;
        // 0.1763 is tan 10°, and 4.3 is the climb from -3.3 to the bird's height of 1, so the bird
        // sits about 0.758 right of center, where the right side shot passes.
        ShootBirdAt(4.3f * 0.1763f, 1);
        // Splash fires three shots for each release, and all three are still in flight a second
        // later.
        Assert.Equal(3, Tagged("builet").Length);
        ShootBirdAt(-4.3f * 0.1763f, 1);
        // The left side shot kills a bird at the mirrored spot, which makes two kills.
        Assert.Equal(2, Controller.score);
    }

    [Fact]
    public void ABirdThatGetsAcrossCostsAHeart()
    {
        StartRound();
        // By 9.5 s the first bird has crossed and the third heart shows as empty.
        Assert.Contains("image heart3: btn_no_heart", Run("wait 9.5", "show"));
        Assert.Equal(2, controller.lives);
    }

    [Fact]
    public void KillsRaiseTheLevel()
    {
        StartRound();
        BirdSpawn spawn = Camera.main.GetComponent<BirdSpawn>();
        controller.killedInLevel = 3;
        Run("wait 0.1");
        // Three kills at the first level raise it to level 1 and the bird speed to 2.65, and leave
        // one bird active at a time.
        Assert.Equal(1, controller.level);
        Assert.Equal(2.65f, BirdFly.speed, 3);
        Assert.Equal(1, spawn.maxBirdActive);
        controller.level = 3;
        controller.killedInLevel = 9;
        Run("wait 0.1");
        // Nine kills at level 3 allow two birds at once, spawned 1.6 s apart.
        Assert.Equal(2, spawn.maxBirdActive);
        Assert.Equal(1.6f, spawn.cooldownBetweenSpawn, 3);
        controller.level = 6;
        controller.killedInLevel = 10;
        Run("wait 0.1");
        // Ten kills at level 6 reach level 7, with spawns 0.5 s apart.
        Assert.Equal(7, controller.level);
        Assert.Equal(0.5f, spawn.cooldownBetweenSpawn, 3);
    }

    [Fact]
    public void GameOverShowsTheScoresKeepsTheHighScoreAndPostsIt()
    {
        StartRound();
        controller.lives = 1;
        Controller.score = 7;
        // With one life and a score of 7 set by hand, the first bird across ends the game within
        // nine seconds.
        string end = Run("wait 9", "show");
        Assert.Contains("Sound sound: sound/haha", end);
        Assert.Contains("text EndScore: Score: <color=red>7</color>", end);
        // The score and the high score both show 7 inside red rich-text tags.
        Assert.Contains("text HighScore: High Score: <color=red>7</color>", end);
        Assert.Contains("image Retry", end);
        Assert.Empty(Tagged("bird"));
        // The 7 is on the leaderboard although PostToLeaderboard was never tapped, so game over
        // posts it.
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: 7", Run("tap ShowLeaderboardUI"));
        Restart();
        StartRound();
        controller.lives = 1;
        // After a restart, the next game over still shows a high score of 7.
        Assert.Contains("text HighScore: High Score: <color=red>7</color>", Run("wait 9", "show"));
    }
}

public class PowerUpTests : GameTest
{
    [Fact]
    public void APowerUpComesUpFromTheGroundAndGoesAway()
    {
        StartRound();
        // A hundred lives keep birds that get across from ending the round while the test waits up
        // to 20 s.
        controller.lives = 100;
        while (!Run("wait 0.1").Contains("Sound sound: sound/item")) Assert.InRange(Time.time, 0, 20.1f);
        // The loop above steps 0.1 s at a time until the item sound plays, and fails past 20.1 s;
        // the power-up must appear between 10 and 20.1 s by Time.time.
        Assert.InRange(Time.time, 10, 20.1f);
        GameObject powerUp = Tagged("powerup").Single();
        Run("wait 0.5");
        // Half a second after it appears, it has risen above Controller.ground.
        Assert.True(powerUp.transform.position.y > Controller.ground);
        Run("wait 9.7");
        // After 9.7 s more it is gone, about 10.2 s after it appeared.
        Assert.True(powerUp == null);
    }

    // A power-up of that type set where the straight-up shot meets it.
    void Collect(int type)
    {
        StartRound();
        // Object is UnityEngine.Object, because System is not imported here; (0, -1) lies on the
        // straight-up shot's path, above its start at -3.3.
        var powerUp = (GameObject)Object.Instantiate(Resources.Load("PowerUp"), new Vector3(0, -1, 0), Quaternion.identity);
        powerUp.GetComponent<PowerUp>().setType(type);
        // Hitting the power-up plays the newToy sound and destroys it.
        Assert.Contains("Sound sound: sound/newToy", Run("drag 0 -500", "wait 1"));
        Assert.True(powerUp == null);
    }

    [Fact]
    public void ALifePowerUpGivesAFourthLife()
    {
        // Type 0 gives a fourth life and shows a + beside the hearts.
        Collect(0);
        Assert.Equal(4, controller.lives);
        Assert.Contains("text heartPlus: +", Run("show"));
    }

    [Fact]
    public void TheLongArrowTriplesTheGuide()
    {
        Collect(1);
        Run("drag 0 -500");
        // Type 1 sets the arrowhead three pulls above the pad: -2.62 + 3 × 0.88 = 0.02.
        Assert.Equal(-2.62f + 3 * 0.88f, GameObject.Find("ArrowHead").transform.position.y, 3);
    }

    [Fact]
    public void SplashFiresThreeShotsTenDegreesApart()
    {
        Collect(2);
        Run("wait 6", "drag 0 -500", "wait 1");
        // With the shots sorted by x, the middle one must be on the center line and the outer two
        // must mirror each other.
        float[] xs = Tagged("builet").Select(builet => builet.transform.position.x).OrderBy(x => x).ToArray();
        Assert.Equal(3, xs.Length);
        Assert.Equal(0, xs[1], 3);
        Assert.Equal(-xs[0], xs[2], 3);
    }

    [Fact]
    public void TheSlowPowerUpSlowsTheBirds()
    {
        Collect(3);
        // Type 3 sets the bird speed to 2.2, below the 2.5 seen at the start of a round.
        Assert.Equal(2.2f, BirdFly.speed, 3);
    }

    [Fact]
    public void ANewRoundClearsSplashAndLongArrow()
    {
        // Both flags are static, so setting them before StartRound checks that the new round
        // clears them.
        PowerUp.splash = PowerUp.longArrow = true;
        StartRound();
        Assert.False(PowerUp.splash || PowerUp.longArrow);
    }
}

public class AchievementTests : GameTest
{
    [Fact]
    public void ThousandPointsUnlockTheAchievementOnceAndAgainAfterSignIn()
    {
        // While signed out, the kill that takes the score from 999 to 1000 reports the achievement
        // with False.
        Run("tap SignOut");
        StartRound();
        Controller.score = 999;
        Assert.Contains("1000 points achievement reported: False", ShootBirdAt(0, 1));
        Run("tap PostToLeaderboard true");
        // After PostToLeaderboard true, the next two kills reach 1001 and 1002, and exactly one of
        // their reports is True.
        string reports = ShootBirdAt(0, 1) + ShootBirdAt(0, 1);
        Assert.Single(Regex.Matches(reports, "1000 points achievement reported: True"));
    }

    [Fact]
    public void TheAchievementsShowTheUnlockedOne()
    {
        // With nothing unlocked the list is empty, so the line ends right after the colon.
        Assert.Contains("Achievements unlocked: \n", Run("tap ShowAchievementsUI"));
        StartRound();
        Controller.score = 999;
        ShootBirdAt(0, 1);
        // Reaching 1000 unlocks the achievement, and both the achievements view and the
        // achievement button list its ID.
        Assert.Contains("Achievements unlocked: YOUR_ACHIEVEMENT_ID", Run("tap ShowAchievementsUI"));
        Assert.Contains("Achievements unlocked: YOUR_ACHIEVEMENT_ID", Run("tap achievement"));
    }
}
