/*
 * On the first trigger entry by an object tagged Player, switches the scene to a dark state in one
 * pass. It turns fog off, sets a black camera background, swaps one light for another, sets the
 * screens controller's population to 1 and swaps in a body object.
 */
using UnityEngine;
using System.Collections;

public class LightsOutTrigger : MonoBehaviour
{

	string theCollider;
	bool used = false;
	public Camera playerCamera;
	public GameObject light1;
	public GameObject lightTower;
	public GameObject screensControl;
	public GameObject body;
	public GameObject bodyBefore;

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
		RenderSettings.fog = false;
		RenderSettings.fogDensity = 0.01f;
		playerCamera.backgroundColor = new Color(0.0f, 0.0f, 0.0f);
		light1.SetActive(false);
		lightTower.SetActive(true);
		screensControl.SendMessage("SetPopulation", 1);
		body.SetActive(true);
		bodyBefore.SetActive(false);
		yield return new WaitForSeconds(1);
	}
}
