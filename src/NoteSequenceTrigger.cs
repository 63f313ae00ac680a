/*
 * Plays a one-time cutscene when an object tagged Player enters the trigger. It fades the black
 * screen, hides the player behind a sequence camera and sets the screens controller's population
 * to 2. It then moves the player to a new spot, turns its camera and changes which scene objects
 * and triggers are active.
 */
using UnityEngine;
using System.Collections;

public class NoteSequenceTrigger : MonoBehaviour
{
	public GameObject player;
	public GameObject playerCamera;
	public GameObject newPlayerLocation;
	public GameObject sequenceCamera;
	GameObject BlackScreen;
	public GameObject fakeHouse;
	public GameObject bodyTrigger;
	public GameObject populationChangeTrigger;
	public GameObject firstBody;
	public GameObject screensControl;
	string theCollider;
	bool used = false;

	void OnTriggerEnter(Collider other)
	{
		if (!used)
		{
			theCollider = other.tag;
			if (theCollider == "Player")
			{
				used = true;
				StartCoroutine(Sequence());
			}
		}
	}

	IEnumerator Sequence()
	{
		// Looked up by tag each time the sequence starts, so an object tagged BlackScreen must
		// exist at that moment.
		BlackScreen = GameObject.FindGameObjectWithTag("BlackScreen");
		BlackScreen.SendMessage("FadeIn");
		player.SendMessage("DisableMovement");
		player.SetActive(false);
		sequenceCamera.SetActive(true);
		yield return new WaitForSeconds(6);
		screensControl.SendMessage("SetPopulation", 2);
		yield return new WaitForSeconds(2);
		BlackScreen.SendMessage("FadeOut");
		yield return new WaitForSeconds(1);
		sequenceCamera.SetActive(false);
		// The player is moved while inactive, so it reappears at the new location. From entry, the
		// final fade arrives after about 6 + 2 + 1 + 0.2 = 9.2 s.
		player.transform.position = newPlayerLocation.transform.position;
		player.SetActive(true);
		player.SendMessage("EnableMovement");
		playerCamera.SendMessage("ChangeCameraRotation", 90);
		fakeHouse.SetActive(false);
		bodyTrigger.SetActive(true);
		populationChangeTrigger.SetActive(true);
		firstBody.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		BlackScreen.SendMessage("FadeIn");
	}
}
