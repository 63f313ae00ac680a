using UnityEngine;

public class MouseOff : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Locks and hides the cursor once, when this component starts.
		Screen.lockCursor = true;
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
	}
}
