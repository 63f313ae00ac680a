/*
 * Plays one timed voice caption when the component starts, adding the text phrase by phrase and
 * then clearing and hiding it. Start runs as a Unity coroutine: it shows and empties the text
 * object, then tests the flags in a fixed order and plays only the first enabled branch. Each
 * branch alternates waits with appends, so the caption grows as the line is spoken. A final wait
 * keeps the full caption on screen before it is wiped. If no flag is set, the text object stays
 * active but empty.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class VoiceSubtitles : MonoBehaviour
{
    /// <summary>
    /// The UI Text that every branch writes into and shows or hides. It must be assigned, because
    /// Start uses it before any flag is checked.
    /// </summary>
    public Text speakText;
    /// <summary>
    /// Flags that pick the caption. When more than one is set, only the first in this declaration
    /// order plays, because Start tests them as an else-if chain.
    /// </summary>
    public bool ifAnyoneLine;
    public bool whatAreYouDoingLine;
    public bool whatNoLine;
    public bool imInTheCentreLine;
    public bool itsJustPlayingLine;
    public bool heyIseeYouLine;
    public bool itMightLine;
    public bool youreHereLine;
    public bool youActuallyLine;
    public bool thankYouLine;

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, so each WaitForSeconds pauses only this
    /// sequence for that many scaled seconds and does not block the frame.
    /// </summary>
    IEnumerator Start()
    {
        // The text is shown and cleared before a branch is chosen. An instance with no flag set
        // therefore keeps an empty caption visible.
        speakText.gameObject.SetActive(true);
        speakText.text = string.Empty;

        if (ifAnyoneLine)
        {
            // The delays add up. Here the first phrase appears at 1.4 s, the second at 3.2 s, and
            // the caption is hidden 19.5 s after Start.
            yield return new WaitForSeconds(1.4f);
            speakText.text += "If anyone's listening to this, ";
            yield return new WaitForSeconds(1.8f);
            speakText.text += "don't get close to the body, ";
            yield return new WaitForSeconds(2.4f);
            speakText.text += "don't touch it, ";
            yield return new WaitForSeconds(0.9f);
            speakText.text += "it's not what you think...";
            yield return new WaitForSeconds(3f);
            // The "\n" starts a second caption line, and the space after it stays in the displayed
            // text.
            speakText.text += "\n It's... ";
            yield return new WaitForSeconds(2f);
            speakText.text += "It's a dead man, ";
            yield return new WaitForSeconds(2.5f);
            speakText.text += "what am I saying... ";
            yield return new WaitForSeconds(1.5f);
            speakText.text += "But if... ";
            yield return new WaitForSeconds(1f);
            speakText.text += "If anyone is out there...";
            yield return new WaitForSeconds(3f);
            // Each branch ends the same way: after the last phrase has stayed up for the final
            // wait, here 3 s, the caption is wiped and its object deactivated.
            speakText.text = string.Empty;
            speakText.gameObject.SetActive(false);

        }


        else if (whatAreYouDoingLine)
        {
            yield return new WaitForSeconds(0.8f);
            speakText.text += "What are you doing there??";
            yield return new WaitForSeconds(1.7f);
            speakText.text += "\n Yes, I'll open the gate in a moment, ";
            yield return new WaitForSeconds(2.3f);
            speakText.text += "come in fast!";
            yield return new WaitForSeconds(1.5f);
            speakText.text = string.Empty;
            speakText.gameObject.SetActive(false);

        }

        else if (whatNoLine)
        {
            yield return new WaitForSeconds(0.4f);
            speakText.text += "What? ";
            yield return new WaitForSeconds(1.1f);
            speakText.text += "No, I'm here, ";
            yield return new WaitForSeconds(1.7f);
            speakText.text += "there's also that body after you, ";
            yield return new WaitForSeconds(1.65f);
            speakText.text += "dude get in!";
            yield return new WaitForSeconds(3f);
            speakText.text = string.Empty;
            speakText.gameObject.SetActive(false);
        }

        else if (imInTheCentreLine)
        {
            yield return new WaitForSeconds(1f);
            speakText.text += "I'm in the centre of the city, ";
            yield return new WaitForSeconds(1.5f);
            speakText.text += "get over here, ";
            yield return new WaitForSeconds(1.5f);
            speakText.text += "it's not safe outside, ";
            yield return new WaitForSeconds(1.8f);
            // This phrase is added 5.8 s in (1 + 1.5 + 1.5 + 1.8). Its 4.5 s hold is the second
            // longest final wait, after thankYouLine's 7 s.
            speakText.text += "\n jesus dude what were you thinking coming to this place.";
            yield return new WaitForSeconds(4.5f);
            speakText.text = string.Empty;
            speakText.gameObject.SetActive(false);
        }

        else if (itsJustPlayingLine)
        {
            yield return new WaitForSeconds(0.2f);
            speakText.text += "It's just playing dead. ";
            yield return new WaitForSeconds(2.1f);
            speakText.text += "It's pretending so it can get closer to you. ";
            // Each append keeps the earlier sentences, so the 4.1 s wait leaves both sentences on
            // screen before the third is added on a new line.
            yield return new WaitForSeconds(4.1f);
            speakText.text += "\n It's also pretending to look like a human.";
            yield return new WaitForSeconds(3.5f);
            speakText.text = string.Empty;
            speakText.gameObject.SetActive(false);
        }

        else if (heyIseeYouLine)
        {
            yield return new WaitForSeconds(0.2f);
            speakText.text += "Hey I see you, do you see the tower?";
            yield return new WaitForSeconds(2.6f);
            speakText.text += "\n I'm in here, come quick!";
            yield return new WaitForSeconds(3f);
            speakText.text = string.Empty;
            speakText.gameObject.SetActive(false);
        }

        else if (itMightLine)
        {
            yield return new WaitForSeconds(0.2f);
            speakText.text += "It might... ";
            yield return new WaitForSeconds(3f);
            speakText.text += "It might not hide itself anymore at night.";
            yield return new WaitForSeconds(3f);
            speakText.text += "\n Please be fast, ";
            yield return new WaitForSeconds(1.5f);
            speakText.text += "I don't want to be trapped here alone, ";
            yield return new WaitForSeconds(2.1f);
            speakText.text += "we could get out together.";
            yield return new WaitForSeconds(3f);
            speakText.text = string.Empty;
            speakText.gameObject.SetActive(false);
        }

        else if (youreHereLine)
        {
            yield return new WaitForSeconds(0.2f);
            // The shortest multi-phrase branch: the second phrase appears at 1.2 s and the caption
            // is hidden at 3.7 s.
            speakText.text += "You're here? ";
            yield return new WaitForSeconds(1f);
            speakText.text += "Great, I'll unlock the door.";
            yield return new WaitForSeconds(2.5f);
            speakText.text = string.Empty;
            speakText.gameObject.SetActive(false);
        }
        else if (youActuallyLine)
        {
            yield return new WaitForSeconds(0.2f);
            speakText.text += "You actually came here.";
            yield return new WaitForSeconds(3f);
            speakText.text = string.Empty;
            speakText.gameObject.SetActive(false);
        }
        else if (thankYouLine)
        {
            yield return new WaitForSeconds(0.2f);
            // The only phrase in this branch. It is held 7 s, so the caption disappears 7.2 s
            // after Start.
            speakText.text += "Thank you for your contribution to this city.";
            yield return new WaitForSeconds(7f);
            speakText.text = string.Empty;
            speakText.gameObject.SetActive(false);
        }
    }
}
