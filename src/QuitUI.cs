using UnityEngine;

public class QuitUI : MonoBehaviour {

	[SerializeField]
	private GameObject quitUI;
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		// Only Android handles Escape as a quit request; time is frozen while the dialog is open.
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyUp (KeyCode.Escape)) {
				quitUI.SetActive (true);
				Time.timeScale = 0;
			}
		}
	}

	public void OnClickCancel () {
		if (quitUI != null) {
			quitUI.SetActive (false);
		}
		// Restores the time scale that Update set to 0.
		Time.timeScale = 1;
	}

	public void OnClickOk () {
		Application.Quit ();
	}
}
