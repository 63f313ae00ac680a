/*
 * The first time the player enters this trigger, it plays a short cutscene. The screen fades, the
 * player is disabled and a sequence camera shown, and the radio is removed after about 3 s.
 * Control then returns and the found-radio object is activated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RadioSequenceTrigger : MonoBehaviour
{
    string theCollider;
    bool used = false;

    public GameObject player;
    GameObject BlackScreen;
    public GameObject sequenceCamera;
    public GameObject radio;
    public GameObject foundRadioTalk;
    public GameObject body;

    void OnTriggerEnter(Collider other)
    {
        if (used == false)
        {
            theCollider = other.tag;

            if(theCollider == "Player")
            {
                // used is set before the coroutine starts, so a later entry during or after the
                // cutscene does nothing.
                used = true;
                StartCoroutine(Sequence());
            }
        }
    }

    IEnumerator Sequence()
    {
        BlackScreen = GameObject.FindGameObjectWithTag("BlackScreen");

        BlackScreen.SendMessage("FadeIn");
        player.SendMessage("DisableMovement");
        player.SetActive(false);
        sequenceCamera.SetActive(true);
        body.SetActive(false);

        yield return new WaitForSeconds(2.2f);

        BlackScreen.SendMessage("FadeOut");

        yield return new WaitForSeconds(0.8f);

        radio.SetActive(false);

        BlackScreen.SendMessage("FadeIn");

        foundRadioTalk.SetActive(true);
        sequenceCamera.SetActive(false);
        player.SetActive(true);
        player.SendMessage("EnableMovement");
    }
}
