/*
 * The tests drive the scene built by Program.Build with text commands passed to Program.Run, such
 * as waiting, clicking, pressing and releasing keys, moving the mouse and touching triggers. After
 * the commands they check which objects are active, transforms, material values, UI text, cursor
 * state and the lines the stubs printed. Waits add up, so each step's time is counted from the
 * start of the scene. Some tests send messages straight to scene objects to call their methods
 * outside the scripted flow.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test plays the example's scene from the start, with its commands, and reads the scene's
/// state or what the stand-in printed.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Everything the stubs write to the console lands here; Count and the Contains checks read it.
    /// </summary>
    readonly StringWriter printed = new StringWriter();

    public GameTests()
    {
        // Redirected before Build so the building and every later command print into this test's
        // own writer.
        Console.SetOut(printed);
        Program.Build();
    }

    static GameObject O(string name) => Program.objects[name];

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    /// <summary>
    /// The intro and menu are in place by 30 s, so this leaves the player in control after
    /// entering.
    /// </summary>
    static void Enter() => Run("wait 30", "click enterButton");

    /// <summary>
    /// Reads the texture on the second material slot of screenN; null when that slot has no
    /// _MainTex set.
    /// </summary>
    static string Screen(int number) => O("screen" + number).GetComponent<Renderer>().materials[1].GetTexture("_MainTex")?.name;

    static float Alpha(string name) => O(name).GetComponent<Image>().color.a;

    /// <summary>
    /// IEEERemainder folds the difference into -180..180, so 359.98 against 0 gives -0.02, which
    /// rounds to 0 at one decimal and passes, as does 390 against 30.
    /// </summary>
    static void AssertAngle(float expected, float actual) => Assert.Equal(0, Math.IEEERemainder(actual - expected, 360), 1);

    /// <summary>
    /// A line is counted once however many times the text appears in it.
    /// </summary>
    int Count(string text) => printed.ToString().Split('\n').Count(line => line.Contains(text));

    [Fact]
    public void IntroTypesTheWarningThenDissolvesTheSignIntoTheMenu()
    {
        // At 7.3 s only the first two letters have been typed.
        Run("wait 7.3");
        Assert.Contains("introText: \"Wa\"", printed.ToString());
        // Seven letters 0.03 s apart, the clicks at least 0.07 s apart.
        Assert.Equal(3, Count("keyboardSound plays"));

        // 7.3 + 22.7 puts this at 30 s, when the whole warning has been typed and hidden and the
        // menu is up.
        Run("wait 22.7");
        Assert.Equal("Warning\n\nThere is nothing scary ahead.\nNo sudden noises.\nNo flashing images.\nNo one will follow you.\nWelcome\nTo",
            O("introText").GetComponent<Text>().text);
        Assert.False(O("introText").activeSelf);
        // A cutoff at or below 0.01 is what the dissolved sign is checked against.
        Assert.True(O("diaSign1").GetComponent<Renderer>().materials[1].GetFloat("_Cutoff") <= 0.01f);
        Assert.False(O("diaSign1").activeSelf);
        Assert.All(new[] { "diaSign2", "enterButton", "creditsButton", "exitButton", "creditsCorner" }, name => Assert.True(O(name).activeSelf));
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
    }

    [Fact]
    public void MenuShowsTheCreditsOpensLinksQuitsAndEntersTheGame()
    {
        // Opening the credits hides the enter button and clicking the credits text brings it back.
        Run("wait 30", "click creditsButton");
        Assert.True(O("creditsInfo").activeSelf);
        Assert.False(O("enterButton").activeSelf);
        Run("click creditsInfo");
        Assert.False(O("creditsInfo").activeSelf);
        Assert.True(O("enterButton").activeSelf);

        // Quitting only sets Host.quit, so the test goes on to enter the game afterwards.
        Run("click websiteLink", "click exitButton");
        Assert.Contains("opens http://www.studio.example", printed.ToString());
        Assert.True(Host.quit);

        Run("click enterButton", "wait 1");
        Assert.True(O("ambient").activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Assert.Equal(0, Alpha("border"), 3);
        AudioSource music = O("music").GetComponent<AudioSource>();
        Assert.Equal(0.9f, music.volume, 2);
        // Sending stopFadingOutMusic and waiting again must leave the volume at the same 0.9.
        O("intro").SendMessage("stopFadingOutMusic");
        Run("wait 1");
        Assert.Equal(0.9f, music.volume, 2);
    }

    [Fact]
    public void WalkingMovesThePlayerWithTheKeysAndStepsAtMostOncePerInterval()
    {
        // Before entering, W moves nothing.
        Run("press W", "wait 1");
        Assert.Equal(0, O("player").transform.position.z);

        // 1 + 29 reaches 30 s, the time the menu is up.
        Run("release W", "wait 29", "click enterButton");
        Transform player = O("player").transform;
        // The first 0.5 s is skipped, so the next second measures steady walking: 2.1 units
        // forward.
        Run("press W", "wait 0.5");
        float z = player.position.z;
        Run("wait 1");
        Assert.Equal(2.1f, player.position.z - z, 2);
        // Only two footstep lines over 1.5 s of walking show the step sound is limited to one per
        // interval.
        Assert.Equal(2, Count("defaultFootstepSound"));

        Run("release W", "wait 0.1");
        z = player.position.z;
        // D moves sideways only, 1.5 units per second on x with z unchanged.
        Run("press D", "wait 0.5");
        Assert.Equal(z, player.position.z);
        float x = player.position.x;
        Run("wait 1");
        Assert.Equal(1.5f, player.position.x - x, 2);

        // With W and S held, the net motion is backward at 0.7 of the forward speed, 2.1 × 0.7 =
        // 1.47 units per second.
        Run("release D", "press W", "press S", "wait 0.5");
        z = player.position.z;
        Run("wait 1");
        Assert.Equal(-2.1f * 0.7f, player.position.z - z, 2);

        // After DisableMovement a held key no longer moves the player.
        O("player").SendMessage("DisableMovement");
        z = player.position.z;
        Run("wait 1");
        Assert.Equal(z, player.position.z);
    }

    [Fact]
    public void LookingTurnsTheCameraAndThePlayerAndHoldsThePitch()
    {
        Enter();
        Transform camera = O("playerCamera").transform;
        // A mouse move of 10 over 0.1 s turns both camera and player by 30 degrees, 3 degrees per
        // unit.
        Run("mouse 10 0", "wait 0.1");
        AssertAngle(30, camera.eulerAngles.y);
        AssertAngle(30, O("player").transform.eulerAngles.y);

        // The first -20 pitches to 60; the second stops at 80 instead of 120, so the pitch is held
        // there.
        Run("mouse 0 -20", "wait 0.1");
        AssertAngle(60, camera.eulerAngles.x);
        Run("mouse 0 -20", "wait 0.1");
        AssertAngle(80, camera.eulerAngles.x);

        // ChangeCameraRotation takes effect at once: yaw 90 and the pitch reset to 0.
        O("playerCamera").SendMessage("ChangeCameraRotation", 90);
        AssertAngle(90, camera.eulerAngles.y);
        AssertAngle(0, camera.eulerAngles.x);
    }

    [Fact]
    public void LightsOutFiresOnceAndOnlyForThePlayer()
    {
        Enter();
        // A touch by another trigger does not fire it; the fog stays on.
        Run("touch lightsOutTrigger noteSequenceTrigger", "wait 0.5");
        Assert.True(RenderSettings.fog);

        Run("touch lightsOutTrigger player", "wait 0.5");
        Assert.False(RenderSettings.fog);
        Assert.Equal(new Color(0, 0, 0), O("playerCamera").GetComponent<Camera>().backgroundColor);
        Assert.False(O("light1").activeSelf);
        Assert.True(O("lightTower").activeSelf);
        Assert.True(O("body").activeSelf);
        Assert.False(O("bodyBefore").activeSelf);
        Assert.Equal("population1", Screen(1));

        // Light1 is turned back on and the player touches again; it stays on, so the trigger fired
        // only once.
        O("light1").SetActive(true);
        Run("touch lightsOutTrigger player", "wait 0.5");
        Assert.True(O("light1").activeSelf);
    }

    [Fact]
    public void NoteSequencePlaysItsCutsceneAndMovesThePlayer()
    {
        Enter();
        // The cutscene swaps the player for the sequence camera.
        Run("touch noteSequenceTrigger player", "wait 0.1");
        Assert.False(O("player").activeSelf);
        Assert.True(O("sequenceCamera").activeSelf);
        // At 5.9 s screen 1 still has no texture; by 6.3 s it shows population2, and by 8.9 s the
        // black screen is opaque.
        Run("wait 5.8");
        Assert.Null(Screen(1));
        Run("wait 0.4");
        Assert.Equal("population2", Screen(1));
        Run("wait 2.6");
        Assert.Equal(1, Alpha("BlackScreen"), 3);

        // At 9.9 s the player is back, placed at x 10, z 20 and turned to 90 degrees.
        Run("wait 1");
        Assert.True(O("player").activeSelf);
        Assert.False(O("sequenceCamera").activeSelf);
        Assert.Equal(10, O("player").transform.position.x);
        Assert.Equal(20, O("player").transform.position.z);
        AssertAngle(90, O("player").transform.eulerAngles.y);
        Assert.False(O("fakeHouse").activeSelf);
        Assert.True(O("bodyTrigger").activeSelf);
        Assert.True(O("populationChangeTrigger").activeSelf);
        Assert.False(O("firstBody").activeSelf);
    }

    [Fact]
    public void RadioSequenceRemovesTheRadioAndStartsTheTalk()
    {
        Enter();
        // Lights out runs first, and the radio trigger is then touched; the radio stays until
        // about 3 s in.
        Run("touch lightsOutTrigger player", "touch radioSequenceTrigger player", "wait 0.1");
        Assert.False(O("body").activeSelf);
        Run("wait 2.8");
        Assert.True(O("radio").activeSelf);
        Run("wait 0.2");
        Assert.False(O("radio").activeSelf);
        Assert.True(O("foundRadioTalk").activeSelf);

        // Walking still works once the sequence ends.
        float z = O("player").transform.position.z;
        Run("press W", "wait 0.5");
        Assert.True(O("player").transform.position.z > z);
    }

    [Fact]
    public void FinalePlaysTheRevealTheEndingAndTheCreditsAndTheDumpReplaysTheHeadFall()
    {
        Enter();
        // The times below add up from the touch: 5.1 s tower light, 36.1 s monster, 51.1 s end
        // camera, 56.1 s thanks, 79.1 s end text, 96.1 s credits, 103.1 s dump button.
        Run("touch towerLockedTrigger player", "wait 0.1");
        Assert.True(O("lockedText").activeSelf);
        Assert.False(O("ambient").activeSelf);
        Run("wait 5");
        Assert.Contains("towerLight plays its animation", printed.ToString());

        Run("wait 31");
        Assert.True(O("monster").activeSelf);
        Assert.True(O("bodyAnim").GetComponent<Animator>().GetBool("Transform"));
        Assert.Equal("newTexture8", O("handsMesh").GetComponent<Renderer>().material.GetTexture("_MainTex").name);
        Run("wait 15");
        Assert.False(O("player").activeSelf);
        Assert.True(O("endCamera").activeSelf);
        Assert.True(RenderSettings.fog);
        Run("wait 5");
        Assert.True(O("thankYouSubtitles").activeSelf);

        Run("wait 23");
        // The end text includes the operating system's user name from Environment.UserName.
        Assert.StartsWith("I'm not done with you yet..... \n" + Environment.UserName + " ", O("endText").GetComponent<Text>().text);
        Run("wait 17");
        AudioSource music = O("music").GetComponent<AudioSource>();
        Assert.True(O("endCredits").activeSelf);
        Assert.True(music.isPlaying);
        // An exact check: the volume must be exactly 0.55, not near it.
        Assert.Equal(0.55f, music.volume);
        Assert.False(O("dumpButton").activeSelf);
        Run("wait 7");
        Assert.True(O("dumpButton").activeSelf);

        // The dump hides the credits and locks the cursor for the head fall, and 7 s later the
        // credits and music are back.
        Run("click dumpButton", "wait 0.1");
        Assert.False(O("endCredits").activeSelf);
        Assert.True(O("headFallStuff").activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Run("wait 7");
        Assert.True(O("endCredits").activeSelf);
        Assert.True(O("music").activeSelf);
    }

    [Fact]
    public void ScreensFlickerThenShowThePopulation()
    {
        // The scene is first run for 0.1 s before SetPopulation is sent.
        Run("wait 0.1");
        GameObject screens = O("screensControl");
        screens.SendMessage("SetPopulation", 1);
        // Right after SetPopulation every screen shows the glitch texture, and 0.3 s later the
        // number.
        Assert.All(new[] { 1, 2, 3 }, number => Assert.Equal("populationGlitch", Screen(number)));
        Run("wait 0.3");
        Assert.All(new[] { 1, 2, 3 }, number => Assert.Equal("population1", Screen(number)));

        // Going by the results, the argument changes the shown number: 0 keeps population1 and -1
        // then gives population0.
        screens.SendMessage("SetPopulation", 0);
        Run("wait 0.3");
        Assert.Equal("population1", Screen(1));
        screens.SendMessage("SetPopulation", -1);
        Run("wait 0.3");
        Assert.Equal("population0", Screen(1));
    }

    [Fact]
    public void SubtitlesTypeTheirLineSetOnItsTimelineThenHide()
    {
        Run("wait 0.1");
        O("foundRadioTalk").SetActive(true);
        Text speak = O("speakText").GetComponent<Text>();
        // At 1.7 s the first phrase is typed; by 16.9 s the line is complete, and by 19.9 s it is
        // cleared and hidden.
        Run("wait 1.6");
        Assert.Equal("If anyone's listening to this, ", speak.text);
        Run("wait 15.2");
        Assert.EndsWith("don't touch it, it's not what you think...\n It's... It's a dead man, what am I saying... But if... If anyone is out there...", speak.text);
        Run("wait 3");
        Assert.Equal("", speak.text);
        Assert.False(O("speakText").activeSelf);
    }

    [Fact]
    public void SubtitlesWithNoLineTickedLeaveTheTextShownAndEmpty()
    {
        // With its line flag off, the subtitles never type or hide, leaving the text shown but
        // empty.
        O("youreHereSubtitles").GetComponent<VoiceSubtitles>().youreHereLine = false;
        O("youreHereSubtitles").SetActive(true);
        Run("wait 5");
        Assert.True(O("speakText").activeSelf);
        Assert.Equal("", O("speakText").GetComponent<Text>().text);
    }

    [Fact]
    public void FadingScreenFadesAndJumps()
    {
        Run("wait 1");
        GameObject blackScreen = O("BlackScreen");
        blackScreen.SendMessage("FadeIn");
        // FadeIn takes the alpha from 1 to 0 over about 0.8 s, so halfway it is near 0.5, checked
        // to one decimal.
        Run("wait 0.4");
        Assert.Equal(0.5f, Alpha("BlackScreen"), 1);
        Run("wait 0.4");
        Assert.Equal(0, Alpha("BlackScreen"), 3);
        blackScreen.SendMessage("FadeOut");
        Run("wait 0.8");
        Assert.Equal(1, Alpha("BlackScreen"), 3);

        // The instant messages set the alpha exactly, so these checks need no tolerance.
        blackScreen.SendMessage("InstantDissapear");
        Assert.Equal(0, Alpha("BlackScreen"));
        blackScreen.SendMessage("InstantAppear");
        Assert.Equal(1, Alpha("BlackScreen"));

        O("border").SendMessage("StartFading");
        Run("wait 0.8");
        Assert.Equal(0, Alpha("border"), 3);
    }

    [Fact]
    public void LookAtTurnsTowardItsTargetDamped()
    {
        // After 0.02 s the turn is only part of the way, between 10 and 90 degrees; a second later
        // it faces 180.
        Run("wait 0.02");
        Assert.InRange(O("lookAt").transform.eulerAngles.y, 10, 90);
        Run("wait 1");
        AssertAngle(180, O("lookAt").transform.eulerAngles.y);
    }

    [Fact]
    public void MouseOffLocksTheCursorAndMouseOnFreesIt()
    {
        Run("wait 0.1");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        // Turning on the end credits frees the cursor again: confined and visible.
        O("endCredits").SetActive(true);
        Run("wait 0.1");
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void WheelSpinsWithTheArrowsAndItsMotionAmountIsHeld()
    {
        Material motion = O("motionVectorRenderer").GetComponent<Renderer>().material;
        Run("press UpArrow", "wait 0.5");
        Assert.Equal(0.1f, motion.GetFloat("_MotionAmount"), 2);
        // Holding the arrow longer leaves the amount at exactly 0.25, its held maximum; the down
        // arrow then brings it back to 0.1.
        Run("wait 2");
        Assert.Equal(0.25f, motion.GetFloat("_MotionAmount"));
        Run("release UpArrow", "press DownArrow", "wait 2");
        Assert.Equal(0.1f, motion.GetFloat("_MotionAmount"), 2);
    }
}
