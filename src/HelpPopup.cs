/*
 * Runs a paged help popup. Start clones one merge-chart row per plant type and six explanation
 * rows from their prefabs, and OnNext swaps the visible page, its message and its highlighted
 * indicator circle. Init shows the popup on page 0 and registers it with the popup manager, and
 * closing hides and unregisters it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpPopup : MonoBehaviour,POPUP
{
	public GameObject _combinBoxPrefab;
	public GameObject _explainBoxPrefab;
	public TextMesh _messageText;
	public GameObject[] popups;
	public tk2dSprite[] circles;

	private int _curIndex = 0;
	/// <summary>
	/// Still false during Init's first OnNext, so opening the popup plays no button sound and only
	/// later page changes do.
	/// </summary>
	private bool isInitialize = false;

	private readonly Color hideColor = new Color (0.447f, 0.2352f, 0.1803f, 1);

	void Start(){

		for (int iii = 0; iii < (int)PLANT_TYPE.COUNT; iii++) {

			GameObject obj = Instantiate (_combinBoxPrefab) as GameObject;
			obj.transform.parent = _combinBoxPrefab.transform.parent;
			obj.SetActive (true);

			CombineBox cb = obj.GetComponent<CombineBox> ();
			cb.Init ((PLANT_TYPE)iii);
		}

		for (int iii = 0; iii < 6; iii++) {

			GameObject obj = Instantiate (_explainBoxPrefab) as GameObject;
			obj.transform.parent = _explainBoxPrefab.transform.parent;
			obj.SetActive (true);

			ExplainBox eb = obj.GetComponent<ExplainBox> ();
			eb.Init (iii);
		}
	}

	private void OnNext (int index)
	{
		// Each page index must exist in both popups and circles and have a guide_msg text.
		if (isInitialize) {
			EffectAudio.I.Play (SOUND_TYPE.BUTTON);
		}
		_messageText.text = TextManager.GetText ("guide_msg" + index);

		// Dims the old circle before lighting the new one, so when index equals the current page
		// the same circle ends lit.
		circles [_curIndex].color = hideColor;
		popups [_curIndex].SetActive (false);

		circles [index].color = new Color (1, 1, 1, 1);
		popups [index].SetActive (true);

		_curIndex = index;
	}

	public void Init ()
	{
		gameObject.SetActive (true);
		PopupManager.I.AddPopup (this);
		OnNext (0);
		isInitialize = true;
	}

	private void OnClose ()
	{
		EffectAudio.I.Play (SOUND_TYPE.BUTTON);
		gameObject.SetActive (false);
		PopupManager.I.RemovePopup (this);
	}

	public void ClosePopup ()
	{
		OnClose ();
	}
}
