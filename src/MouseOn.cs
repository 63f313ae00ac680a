using UnityEngine;

public class MouseOn : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		// Frees the cursor once when this component starts, but keeps it inside the game window.
		Screen.lockCursor = false;
		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.Confined;
	}
}
