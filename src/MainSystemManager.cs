using UnityEngine;

/// <summary>
/// The main scene: loads the user, shows one screen at a time and handles the back key.
/// </summary>
public class MainSystemManager : MonoBehaviour
{
	public enum PREFAB_TYPE
	{
		TITLE,

		INGAME,
	}

	/// <summary>The screens' templates by PREFAB_TYPE.</summary>
	public GameObject[] _prefabs;

	private static MainSystemManager I;

	private GameObject _curPrefab;

	void Awake ()
	{
		I = this;
		UserInfo.Load ();
	}

	void Start ()
	{
		ChangePrefab (PREFAB_TYPE.TITLE);
	}

	void Update ()
	{
		// The back key closes the latest popup, else goes to the screen.
		if (Input.GetKeyDown (KeyCode.Escape) && !PopupManager.I.CloseLastPopup ()) {
			_curPrefab.GetComponent<PREFAB> ().Escape ();
		}
	}

	public static void ChangePrefab (PREFAB_TYPE type)
	{
		if (I._curPrefab != null) {
			Destroy (I._curPrefab);
		}
		I._curPrefab = (GameObject)Instantiate (I._prefabs [(int)type]);
		I._curPrefab.SetActive (true);
	}
}
