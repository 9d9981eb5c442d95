/*
 * Ends a game: View adds the earned gold seeds to the save at once, registers with PopupManager
 * and shows the stage and seeds. The back key reaches ClosePopup, which only runs the exit
 * callback, while Close unregisters and hides.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end of a game: the stage reached and the gold seeds won, which are kept.
/// </summary>
public class ResultPopup : MonoBehaviour, POPUP
{
	public Text _stageText;
	public GoldSeedDirection _goldSeedDirection;

	private DelegateHandler _OnExit;

	public void Init (DelegateHandler OnExit)
	{
		_OnExit = OnExit;
	}

	public void View (int stage, int goldSeed)
	{
		int seed = stage * GameInfo.I.stageInfo.stageGoldSeed.GetValue ();
		// Stage 4, stageGoldSeed 10, ability 20 and goldSeed 5 give 40 + 800 / 100 + 5 = 53; the
		// integer division drops any fraction.
		seed += seed * AttributeManager.I.GetAbility (ATTRIBUTE_TYPE.GOLD_SEED) / 100 + goldSeed;

		UserInfo.I.goldSeed += seed;
		UserInfo.Save ();

		PopupManager.I.AddPopup (this);
		gameObject.SetActive (true);
		_stageText.text = TextManager.GetText ("stage") + " " + (stage + 1);
		_goldSeedDirection.View (seed);
	}

	public void Close ()
	{
		PopupManager.I.RemovePopup (this);
		gameObject.SetActive (false);
	}

	private void OnExit ()
	{
		_OnExit ();
	}

	public void ClosePopup ()
	{
		OnExit ();
	}
}
