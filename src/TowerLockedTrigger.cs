/*
 * Runs the game's ending once the player enters the trigger. Sequence steps through timed stages:
 * locked text, a light animation, speech, and screen population changes sent to a SetPopulation
 * receiver such as ScreensControl. These are followed by the body's transformation with a
 * flickering hands texture, the monster and camera switches, fog and a closing speech. Sequence
 * then starts ImNotDone, which types a message and the OS user name into endText and opens the
 * credits. Dump hides the credits, plays a head-fall scene, then shows the credits again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TowerLockedTrigger : MonoBehaviour
{
    string theCollider;
    bool used = false;

    public GameObject lockedText;
    public GameObject ambient;

    public GameObject blackScreen;

    public GameObject illUnlockSpeech;

    public GameObject bodyStanding;
    public GameObject youActuallyCameHereSpeach;
    public Animator bodyAnim;

    public GameObject screensControl;

    public GameObject player;
    public GameObject endCamera;

    public GameObject blackScreenFading;

    public GameObject collider1;

    public GameObject thankYouSpeech;
    public GameObject radioBuzz;

    public GameObject hands;
    Renderer ren;
    Material[] mat;
    public GameObject handsMesh;

    public Texture newTexture1;
    public Texture newTexture2;
    public Texture newTexture3;
    public Texture newTexture4;
    public Texture newTexture5;
    public Texture newTexture6;
    public Texture newTexture7;
    public Texture newTexture8;

    public GameObject youreHereSubtitles;
    public GameObject youActuallySubtitles;
    public GameObject thankYouSubtitles;

    public GameObject monster;
    public GameObject towerLight;
    public GameObject monsterLight;
    public GameObject monsterEatCamera;
    public GameObject particles1;
    public GameObject particles2;
    public GameObject monsterEndSound;

    public Text endText;
    public AudioSource keyboardSound;
    public GameObject endCredits;
    public GameObject music;
    public GameObject intro;
    public GameObject boomSound;
    public GameObject breatheOutSound;
    public AudioSource voiceAudio;
    public AudioClip imNotDone;
    public AudioClip imNotDoneChris;
    public AudioClip imNotDoneDerek;
    public AudioClip imNotDoneJane;
    public AudioClip imNotDoneJohn;
    public AudioClip imNotDoneKyle;
    public AudioClip imNotDoneKravin;
    public AudioClip imNotDoneObiel;
    public AudioClip imNotDoneProjectPhoenix;
    public AudioClip imNotDoneCorrupted;
    public GameObject boomSound1;
    public GameObject ambientEndSound;
    public GameObject headFallStuff;
    public GameObject smashSound;
    public GameObject dumpButton;

    void OnTriggerEnter(Collider other)
    {
        if (used == false)
        {
            theCollider = other.tag;

            if (theCollider == "Player")
            {
                // used is set first so the ending starts only once.
                used = true;
                StartCoroutine(Sequence());
            }
        }
    }

    IEnumerator Sequence()
    {
        lockedText.SetActive(true);
        ambient.SetActive(false);
        collider1.SetActive(true);

        // The waits in Sequence add up to about 73.6 s before ImNotDone starts.
        yield return new WaitForSeconds(5f);

        towerLight.GetComponent<Animation>().Play();

        yield return new WaitForSeconds(3f);

        illUnlockSpeech.SetActive(true);
        youreHereSubtitles.SetActive(true);

        yield return new WaitForSeconds(7f);

        monsterLight.SetActive(true);
        // SendMessage calls the SetPopulation method with 1 on the receiver's components; with
        // ScreensControl, this flickers the screens to population1.
        screensControl.SendMessage("SetPopulation", 1);
        bodyStanding.SetActive(true);
        blackScreen.SetActive(true);

        // blackScreen is active for 0.02 s around the moment the body and the monster light
        // appear.
        yield return new WaitForSeconds(0.02f);

        blackScreen.SetActive(false);

        yield return new WaitForSeconds(2.5f);

        radioBuzz.SetActive(true);

        yield return new WaitForSeconds(8.5f);

        youActuallyCameHereSpeach.SetActive(true);
        bodyAnim.SetBool("Transform", true);

        particles1.SetActive(true);
        particles2.SetActive(true);

        yield return new WaitForSeconds(4.1f);

        hands.SetActive(true);

        yield return new WaitForSeconds(1f);

        blackScreen.SetActive(true);
        // mat is read once and reused below. Its entries are the hands renderer's own material
        // instances, so each later SetTexture on mat[0] still changes the hands.
        ren = handsMesh.GetComponent<Renderer>();
        mat = ren.materials;
        // Each of the eight texture swaps happens while blackScreen is active for 0.02 s. A 0.5 s
        // gap follows each swap, split into two 0.25 s waits around the monster before the last
        // swap.
        mat[0].SetTexture("_MainTex", newTexture1);

        yield return new WaitForSeconds(0.02f);

        blackScreen.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        blackScreen.SetActive(true);
        mat[0].SetTexture("_MainTex", newTexture2);

        yield return new WaitForSeconds(0.02f);

        blackScreen.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        blackScreen.SetActive(true);
        mat[0].SetTexture("_MainTex", newTexture3);

        yield return new WaitForSeconds(0.02f);

        blackScreen.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        blackScreen.SetActive(true);
        mat[0].SetTexture("_MainTex", newTexture4);

        yield return new WaitForSeconds(0.02f);

        blackScreen.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        blackScreen.SetActive(true);
        mat[0].SetTexture("_MainTex", newTexture5);

        yield return new WaitForSeconds(0.02f);

        blackScreen.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        blackScreen.SetActive(true);
        mat[0].SetTexture("_MainTex", newTexture6);

        yield return new WaitForSeconds(0.02f);

        blackScreen.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        blackScreen.SetActive(true);
        mat[0].SetTexture("_MainTex", newTexture7);
        monster.SetActive(true);
        // With ScreensControl, 2 selects population2 after about 0.14 s of glitch flicker.
        screensControl.SendMessage("SetPopulation", 2);

        yield return new WaitForSeconds(0.02f);

        blackScreen.SetActive(false);

        yield return new WaitForSeconds(0.25f);

        monster.SetActive(true);

        yield return new WaitForSeconds(0.25f);

        blackScreen.SetActive(true);
        mat[0].SetTexture("_MainTex", newTexture8);
        

        yield return new WaitForSeconds(0.02f);

        blackScreen.SetActive(false);
        youActuallySubtitles.SetActive(true);
        blackScreen.SetActive(true);

        yield return new WaitForSeconds(1.85f);

        bodyStanding.SetActive(false);
        blackScreen.SetActive(false);

        particles1.SetActive(false);
        particles2.SetActive(false);

        monsterEndSound.SetActive(true);

        player.SetActive(false);
        monsterEatCamera.SetActive(true);

        yield return new WaitForSeconds(10f);

        // InstantAppear, FadeIn and FadeOut are sent by name. The blackScreenFading object needs
        // methods with those names, or SendMessage logs an error.
        blackScreenFading.SendMessage("InstantAppear");

        boomSound.SetActive(true);

        yield return new WaitForSeconds(4f);

        blackScreenFading.SendMessage("FadeIn");

        RenderSettings.fog = true;
        // Fog is switched on with density 0.07 as the view moves to the end camera.
        RenderSettings.fogDensity = 0.07f;

        monsterEatCamera.SetActive(false);
        endCamera.SetActive(true);

        yield return new WaitForSeconds(1f);

        screensControl.SendMessage("SetPopulation", 1);

        yield return new WaitForSeconds(1f);

        // The screens go to 1 and then to -1, which ScreensControl maps to population0. Each
        // flicker lasts far less than the 1 s between calls, so the two never overlap.
        screensControl.SendMessage("SetPopulation", -1);

        yield return new WaitForSeconds(3f);

        thankYouSpeech.SetActive(true);
        thankYouSubtitles.SetActive(true);

        yield return new WaitForSeconds(15f);

        blackScreenFading.SendMessage("FadeOut");

        yield return new WaitForSeconds(3f);

        // ImNotDone runs as its own coroutine, and Sequence ends right after starting it.
        StartCoroutine(ImNotDone());
    }

    IEnumerator ImNotDone()
    {
        // Environment.UserName is the account name of the process's user. It selects the text and
        // the voice clip, and when no entry matches, it is printed itself.
        string pcname = System.Environment.UserName;
        string imNotDoneText = "I'm not done with you yet..... ";
        voiceAudio.clip = imNotDone;

        // By default there is no name string, the generic clip plays, and the name is written in
        // ten passes. Most listed names set a string and their own clip; one sets a single pass
        // and keeps the generic clip. Some comparisons are exact and others ignore case.
        string userString = string.Empty;
        int numberOfTimesToWriteName = 10;

        if (pcname == "devbx")
        {
            userString = "YA DONE MATE     ...";
            numberOfTimesToWriteName = 1;
        }
        else if (pcname == "user1")
        {
            userString = "Avery ";
            voiceAudio.clip = imNotDoneObiel;
        }
        else if (pcname == "user2")
        {
            userString = "Blake ";
            voiceAudio.clip = imNotDoneDerek;
        }
        else if (pcname == "user3")
        {
            userString = "Sam Grayling ";
            voiceAudio.clip = imNotDoneJohn;
        }
        else if (pcname == "user4")
        {
            userString = "Casey ";
            voiceAudio.clip = imNotDoneKyle;
        }
        else if (pcname == "user5")
        {
            userString = "Mr. Halden ";
            voiceAudio.clip = imNotDoneKravin;
        }
        else if (pcname == "user6")
        {
            userString = "Robin ";
            voiceAudio.clip = imNotDoneJane;
        }
        else if (pcname == "strea" || pcname.Equals("streamer360", System.StringComparison.OrdinalIgnoreCase))
        {
            userString = "Studio Falcon ";
            voiceAudio.clip = imNotDoneProjectPhoenix;
        }
        else if (pcname.Equals("usr", System.StringComparison.OrdinalIgnoreCase))
        {
            userString = "Morgan ";
            voiceAudio.clip = imNotDoneChris;
        }
        else if (pcname.Equals("glitched", System.StringComparison.OrdinalIgnoreCase))
        {
            userString = "Glitched ";
            voiceAudio.clip = imNotDoneCorrupted;
        }

        boomSound1.SetActive(true);

        // The 31 characters at 0.1 s each take about 3.1 s, with a keyboard sound per character.
        for (int i = 0; i < imNotDoneText.Length; i++)
        {
            yield return new WaitForSeconds(0.1f);
            endText.text += imNotDoneText[i];
            keyboardSound.Play();
        }

        // A line break is added only when a name string will follow.
        if (!string.Equals(userString, string.Empty))
        {
            endText.text += "\n";
            keyboardSound.Play();
        }

        voiceAudio.Play();

        yield return new WaitForSeconds(1.2f);

        ambientEndSound.SetActive(true);

        // With an empty userString, the inner loop never runs, so all ten passes finish at once.
        // For a six-character string, nine full passes plus five characters of the tenth give 59
        // characters at 0.2 s, about 11.8 s.
        for (int x = 0; x < numberOfTimesToWriteName; x++)
        {
            for (int i = 0; i < userString.Length; i++)
            {
                yield return new WaitForSeconds(0.2f);
                endText.text += userString[i];
                keyboardSound.Play();

                // On the tenth pass, the text is cleared at the second-to-last character and that
                // pass stops. With a single pass, this never fires.
                if (x == 9 && i == userString.Length - 2)
                {
                    endText.text = string.Empty;
                    break;
                }
            }
        }

        // With no matched name, the raw user name is written five times 1.5 s apart (7.5 s) and
        // then twelve times 0.15 s apart (1.8 s), after which the text is cleared.
        if (string.Equals(userString, string.Empty))
        {
            endText.text += "\n";

            for (int i = 0; i < 5; i++)
            {
                endText.text += pcname + " ";
                keyboardSound.Play();
                yield return new WaitForSeconds(1.5f);
            }

            for (int i = 0; i < 12; i++)
            {
                endText.text += pcname + " ";
                keyboardSound.Play();
                yield return new WaitForSeconds(0.15f);
            }

            endText.text = string.Empty;

            yield return new WaitForSeconds(4f);
        }

        endText.text = string.Empty;

        ambientEndSound.SetActive(false);
        breatheOutSound.SetActive(true);

        yield return new WaitForSeconds(3f);

        // The cursor is shown and confined to the window while the credits play.
        Screen.lockCursor = false;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.Confined;

        // stopFadingOutMusic is sent by name to intro before the music starts at volume 0.55.
        intro.SendMessage("stopFadingOutMusic");

        endCredits.SetActive(true);
        music.SetActive(true);
        music.GetComponent<AudioSource>().volume = 0.55f;
        music.GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(7f);

        // The button appears only 7 s after the credits start.
        dumpButton.SetActive(true);
    }

    IEnumerator Dump()
    {
        endCredits.SetActive(false);
        dumpButton.SetActive(false);
        music.SetActive(false);

        // Undoes the end of ImNotDone: the credits, button and music are hidden, the cursor is
        // locked and hidden again, and the black screen is removed at once.
        Screen.lockCursor = true;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;

        blackScreenFading.SendMessage("InstantDissapear");
        endText.text = string.Empty;

        endCamera.SetActive(false);

        headFallStuff.SetActive(true);

        yield return new WaitForSeconds(0.8f);

        smashSound.SetActive(true);

        yield return new WaitForSeconds(5f);

        blackScreenFading.SendMessage("FadeOut");

        yield return new WaitForSeconds(1f);

        // After the smash and the fade, the cursor, credits and music return just as ImNotDone
        // left them.
        Screen.lockCursor = false;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.Confined;

        endCredits.SetActive(true);
        music.SetActive(true);
        music.GetComponent<AudioSource>().volume = 0.55f;
        music.GetComponent<AudioSource>().Play();
    }
}
