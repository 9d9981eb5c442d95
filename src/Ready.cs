using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A three second count-in in game time, then the callback.
/// </summary>
public class Ready : MonoBehaviour
{
	public Text _countText;

	private DelegateHandler _OnReady;
	private float _startTime;

	public void Init (DelegateHandler OnReady)
	{
		_OnReady = OnReady;
		_startTime = TimeManager.I.time;
		_countText.text = "3";
		gameObject.SetActive (true);
	}

	void Update ()
	{
		int count = 3 - (int)(TimeManager.I.time - _startTime);

		if (count <= 0) {
			gameObject.SetActive (false);
			_OnReady ();
			return;
		}
		_countText.text = count.ToString ();
	}
}
