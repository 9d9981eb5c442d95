using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The open popups, the latest last, for the back key.
/// </summary>
public class PopupManager : MonoBehaviour
{
	public static PopupManager I;

	private List<POPUP> _popups = new List<POPUP> ();

	void Awake ()
	{
		I = this;
	}

	public void AddPopup (POPUP popup)
	{
		_popups.Remove (popup);
		_popups.Add (popup);
	}

	public void RemovePopup (POPUP popup)
	{
		_popups.Remove (popup);
	}

	/// <summary>
	/// Closes the latest popup; false when none is open.
	/// </summary>
	public bool CloseLastPopup ()
	{
		if (_popups.Count == 0) {
			return false;
		}
		_popups [_popups.Count - 1].ClosePopup ();
		return true;
	}
}
