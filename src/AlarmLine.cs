using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public enum ALARM_TYPE
{
	WATER_WARNING,
}

/// <summary>
/// A warning line shown for some seconds.
/// </summary>
public class AlarmLine : MonoBehaviour
{
	public static AlarmLine I;

	public GameObject _lineObj;
	public Text _text;

	void Awake ()
	{
		I = this;
	}

	public void Init ()
	{
		_lineObj.SetActive (false);
	}

	public void View (ALARM_TYPE type, float time)
	{
		_text.text = TextManager.GetText (type.ToString ().ToLower ());
		_lineObj.SetActive (true);
		// Each View starts its own timer, so an earlier one still running hides the line early.
		StartCoroutine (Hide (time));
	}

	IEnumerator Hide (float time)
	{
		yield return new WaitForSeconds (time);
		_lineObj.SetActive (false);
	}
}
