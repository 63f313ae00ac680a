/*
 * Runs the title sequence and main menu. Start is a coroutine that shows a logo, types warning
 * lines letter by letter with a click sound, then switches to an intro camera and starts music.
 * When it ends it sets a flag that lets Update lower a logo material's alpha cutoff; once the
 * cutoff nearly reaches zero, Update shows the menu. The menu methods toggle button and credits
 * objects and cursor state. Enter hands control to the player and starts a music fade that Update
 * applies until stopFadingOutMusic clears it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Intro : MonoBehaviour
{

	public Text introText;
	string text1 = "Warning";
	string text2 = "There is nothing scary ahead.";
	string text3 = "No sudden noises.";
	string text4 = "No flashing images.";
	string text5 = "No one will follow you.";
	string text6 = "Welcome";
	string text7 = "To";
	/// <summary>
	/// Typing pace: a 7-letter line such as text1 takes about 7 × 0.03 = 0.21 s, and each line
	/// break waits 0.5 s.
	/// </summary>
	float timeBetweenLetters = 0.03f;
	float timeBetweenLines = 0.5f;
	public GameObject BlackScreen;
	Renderer ren;
	/// <summary>
	/// Alpha cutoff for the second material of diaSign1. It starts at 1 and is lowered in Update
	/// only after canFadeCutOff is set.
	/// </summary>
	float cutoffValue = 1.0f;
	Material[] diaLogo;
	bool canFadeCutOff = false;
	public GameObject diaSign1;
	public GameObject diaSign2;
	public GameObject whiteScreen;
	public GameObject player;
	public GameObject playerCamera;
	public GameObject introCamera;
	public GameObject enterButton;
	public GameObject creditsButton;
	public GameObject exitButton;
	public GameObject creditsCorner;
	public GameObject creditsInfo;
	public GameObject creditsInfoBackground;
	public GameObject ambient;
	public GameObject border;
	bool canFadeOutMusic = false;
	public GameObject music;
	public AudioSource keyboardSound;
	/// <summary>
	/// Gate for playKeyboardSound. It is false while a click is playing, so overlapping requests
	/// are skipped.
	/// </summary>
	bool canPlayKeyboardSound = true;
	public GameObject boom;
	public GameObject allalixGamesLogo;

	// Use this for initialization
	IEnumerator Start()
	{

		// Components on these objects handle the fade messages. The waits below give each fade
		// time to run before the logo is deactivated.
		BlackScreen.SendMessage("InstantAppear");
		allalixGamesLogo.SendMessage("InstantDissapear");
		allalixGamesLogo.SendMessage("FadeOut");
		yield return new WaitForSeconds(5);
		allalixGamesLogo.SendMessage("FadeIn");
		yield return new WaitForSeconds(2);
		allalixGamesLogo.SetActive(false);
		// Cache the logo's materials here so Update can change index 1. diaSign1 therefore needs
		// at least two materials.
		ren = diaSign1.GetComponent<Renderer>();
		diaLogo = ren.materials;

		introText.text = string.Empty;
		// Type each character after a 0.03 s wait and request a click. Because of the 0.07 s gate,
		// only some letters actually sound.
		for (int i = 0; i < text1.Length; i++)
		{
			yield return new WaitForSeconds(timeBetweenLetters);
			introText.text = introText.text + text1[i];
			StartCoroutine(playKeyboardSound());
		}
		yield return new WaitForSeconds(timeBetweenLines);
		// Two line breaks, each with its own pause and click, separate the heading from the lines
		// below.
		introText.text = introText.text + "\n";
		StartCoroutine(playKeyboardSound());
		yield return new WaitForSeconds(timeBetweenLines);
		introText.text = introText.text + "\n";
		StartCoroutine(playKeyboardSound());
		yield return new WaitForSeconds(1.5f);
		for (int i = 0; i < text2.Length; i++)
		{
			yield return new WaitForSeconds(timeBetweenLetters);
			introText.text = introText.text + text2[i];
			StartCoroutine(playKeyboardSound());
		}
		yield return new WaitForSeconds(timeBetweenLines);
		introText.text = introText.text + "\n";
		StartCoroutine(playKeyboardSound());
		yield return new WaitForSeconds(timeBetweenLines);
		for (int i = 0; i < text3.Length; i++)
		{
			yield return new WaitForSeconds(timeBetweenLetters);
			introText.text = introText.text + text3[i];
			StartCoroutine(playKeyboardSound());
		}
		yield return new WaitForSeconds(timeBetweenLines);
		introText.text = introText.text + "\n";
		StartCoroutine(playKeyboardSound());
		yield return new WaitForSeconds(timeBetweenLines);
		for (int i = 0; i < text4.Length; i++)
		{
			yield return new WaitForSeconds(timeBetweenLetters);
			introText.text = introText.text + text4[i];
			StartCoroutine(playKeyboardSound());
		}
		yield return new WaitForSeconds(timeBetweenLines);
		introText.text = introText.text + "\n";
		StartCoroutine(playKeyboardSound());
		yield return new WaitForSeconds(timeBetweenLines);
		for (int i = 0; i < text5.Length; i++)
		{
			yield return new WaitForSeconds(timeBetweenLetters);
			introText.text = introText.text + text5[i];
			StartCoroutine(playKeyboardSound());
		}
		yield return new WaitForSeconds(timeBetweenLines);
		introText.text = introText.text + "\n";
		StartCoroutine(playKeyboardSound());
		yield return new WaitForSeconds(timeBetweenLines);
		for (int i = 0; i < text6.Length; i++)
		{
			yield return new WaitForSeconds(timeBetweenLetters);
			introText.text = introText.text + text6[i];
			StartCoroutine(playKeyboardSound());
		}
		yield return new WaitForSeconds(timeBetweenLines);
		introText.text = introText.text + "\n";
		StartCoroutine(playKeyboardSound());
		yield return new WaitForSeconds(timeBetweenLines);
		for (int i = 0; i < text7.Length; i++)
		{
			yield return new WaitForSeconds(timeBetweenLetters);
			introText.text = introText.text + text7[i];
			StartCoroutine(playKeyboardSound());
		}
		yield return new WaitForSeconds(1.2f);
		// Hide the text and player, show the intro camera and fade the black screen. After one
		// second, let Update start lowering the cutoff.
		introText.gameObject.SetActive(false);
		player.SetActive(false);
		introCamera.SetActive(true);
		BlackScreen.SendMessage("FadeIn");
		music.SetActive(true);
		yield return new WaitForSeconds(1);
		canFadeCutOff = true;
	}
	// Update is called once per frame
	void Update()
	{

		if (canFadeCutOff)
		{
			// The cutoff falls 0.12 per second, so going from 1 to the 0.01 threshold takes about
			// (1 - 0.01) / 0.12 ≈ 8.25 s.
			cutoffValue -= 0.12f * Time.deltaTime;
			diaLogo[1].SetFloat("_Cutoff", cutoffValue);
			// The flag is cleared inside this branch, so the menu setup runs once. diaSign2
			// replaces the first sign, and the cursor is freed for the buttons.
			if (diaLogo[1].GetFloat("_Cutoff") <= 0.01f)
			{
				boom.SetActive(true);
				canFadeCutOff = false;
				whiteScreen.SetActive(true);
				introCamera.SetActive(false);
				player.SetActive(true);
				diaSign1.SetActive(false);
				diaSign2.SetActive(true);
				creditsInfo.SetActive(false);
				creditsInfoBackground.SetActive(false);
				enterButton.SetActive(true);
				creditsButton.SetActive(true);
				exitButton.SetActive(true);
				creditsCorner.SetActive(true);
				Screen.lockCursor = false;
				Cursor.visible = true;
				Cursor.lockState = CursorLockMode.Confined;
			}
		}

		if (canFadeOutMusic)
		{
			// Lowers the volume by 0.1 per second every frame until stopFadingOutMusic clears the
			// flag. From a volume of 1 this takes 10 s.
			music.GetComponent<AudioSource>().volume -= 0.1f * Time.deltaTime;
		}
	}

	/// <summary>
	/// Swaps the four menu objects for the credits panel, and Menu reverses the swap. Both set the
	/// cursor to visible and confined.
	/// </summary>
	private void Credits()
	{
		StartCoroutine(playKeyboardSound());
		enterButton.SetActive(false);
		creditsButton.SetActive(false);
		exitButton.SetActive(false);
		creditsCorner.SetActive(false);
		creditsInfo.SetActive(true);
		creditsInfoBackground.SetActive(true);
		Screen.lockCursor = false;
		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.Confined;
	}

	private void Menu()
	{
		StartCoroutine(playKeyboardSound());
		creditsInfo.SetActive(false);
		creditsInfoBackground.SetActive(false);
		enterButton.SetActive(true);
		creditsButton.SetActive(true);
		exitButton.SetActive(true);
		creditsCorner.SetActive(true);
		Screen.lockCursor = false;
		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.Confined;
	}

	private void Exit()
	{
		StartCoroutine(playKeyboardSound());
		Application.Quit();
	}

	/// <summary>
	/// Leaves the menu: hides all menu and credits objects, tells the player and camera to accept
	/// input, locks and hides the cursor, and starts the music fade in Update.
	/// </summary>
	private void Enter()
	{
		StartCoroutine(playKeyboardSound());
		enterButton.SetActive(false);
		creditsButton.SetActive(false);
		exitButton.SetActive(false);
		creditsCorner.SetActive(false);
		creditsInfo.SetActive(false);
		creditsInfoBackground.SetActive(false);
		player.SendMessage("EnableMovement");
		playerCamera.SendMessage("EnableLook");
		ambient.SetActive(true);
		Screen.lockCursor = true;
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
		border.SendMessage("StartFading");
		canFadeOutMusic = true;
	}

	/// <summary>
	/// This method and the link methods below each play the click and open a fixed address in the
	/// default browser.
	/// </summary>
	private void PatreonLinkFunc()
	{
		StartCoroutine(playKeyboardSound());
		Application.OpenURL("https://www.patreon.com/ExampleStudio");
	}

	private void DiscordLinkFunc()
	{
		StartCoroutine(playKeyboardSound());
		Application.OpenURL("https://discordapp.com/invite/example");
	}

	private void TwitterAllalixLinkFunc()
	{
		StartCoroutine(playKeyboardSound());
		Application.OpenURL("https://twitter.com/ExampleDeveloper");
	}

	private void TwitterAbbeyLinkFunc()
	{
		StartCoroutine(playKeyboardSound());
		Application.OpenURL("https://twitter.com/ExampleArtist");
	}

	private void YoutubeLinkFunc()
	{
		StartCoroutine(playKeyboardSound());
		Application.OpenURL("https://www.youtube.com/channel/example");
	}

	private void WebsiteLinkFunc()
	{
		StartCoroutine(playKeyboardSound());
		Application.OpenURL("http://www.studio.example");
	}

	/// <summary>
	/// Plays the click and keeps the gate closed for 0.07 s, so requests arriving in that window,
	/// including most typed letters, do nothing.
	/// </summary>
	private IEnumerator playKeyboardSound()
	{
		if (canPlayKeyboardSound)
		{
			canPlayKeyboardSound = false;
			keyboardSound.Play();
			yield return new WaitForSeconds(0.07f);
			canPlayKeyboardSound = true;
		}
	}

	/// <summary>
	/// Keeps the music volume at its current level by stopping the per-frame decrease in Update.
	/// </summary>
	private void stopFadingOutMusic()
	{
		canFadeOutMusic = false;
	}
}
