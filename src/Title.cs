using UnityEngine;

/// <summary>
/// The title screen: start a game or open the shop.
/// </summary>
public class Title : MonoBehaviour, PREFAB
{
	public Shop _shop;

	void Start ()
	{
		BgmAudio.I.Play (BGM_TYPE.TITLE);
	}

	private void OnStart ()
	{
		EffectAudio.I.Play (SOUND_TYPE.BUTTON);
		MainSystemManager.ChangePrefab (MainSystemManager.PREFAB_TYPE.INGAME);
	}

	private void OnShop ()
	{
		EffectAudio.I.Play (SOUND_TYPE.BUTTON);
		_shop.Init ();
	}

	public void Escape ()
	{
		Application.Quit ();
	}
}
