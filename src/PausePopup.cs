/*
 * Pause menu with per-channel mute toggles. View pauses the BGM, sets the global pause flag,
 * registers the popup and shows it; Close undoes all four, while Hide only unregisters and hides
 * it, leaving the game paused. Mute choices are saved to UserInfo at once and applied to the audio
 * immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePopup : MonoBehaviour,POPUP
{
	public tk2dSprite[] _soundSprites;
	public tk2dSprite[] _buttonSprites;
	public Text[] _text;
	public Outline[] _textOutLine;

	/// <summary>
	/// Index 0 is the outline for ON and index 1 the outline for OFF.
	/// </summary>
	private readonly Color[] outlineColor = new Color[]{ new Color (0.964f, 43 / 255f, 30 / 255f, 1), new Color (56 / 255f, 56 / 255f, 56 / 255f, 1) };

	public void Init ()
	{
		// Sound buttons match the mute flags by AUDIO_TYPE; OnMute sends BGM to the music and
		// anything else to the effects.
		for (int iii = 0; iii < (int)AUDIO_TYPE.COUNT; iii++) {
			SetButton (iii);
		}
			
		// Exit and resume sprite names end with the current language string.
		_buttonSprites [0].SetSprite ("btn_exit_2_" + TextManager.I.GetLanguageString ());
		_buttonSprites [1].SetSprite ("btn_resume_" + TextManager.I.GetLanguageString ());
	}

	public void View ()
	{
		BgmAudio.I.Pause ();
		GameSetting.I.isPause = true;
		PopupManager.I.AddPopup (this);
		gameObject.SetActive (true);
	}

	private void SetSoundButton (int index)
	{
		// Plays the click first so the sound follows the state just chosen.
		EffectAudio.I.Play (SOUND_TYPE.BUTTON);
		SetButton (index);
	}

	private void SetButton (int index)
	{
		// Muted shows OFF on grey with the dark outline; otherwise ON on yellow with the red one.
		if (UserInfo.I.isAudioMute [index]) {
			_textOutLine [index].effectColor = outlineColor [1];
			_text [index].text = "OFF";
			_soundSprites [index].SetSprite ("btn_grey");
		} else {
			_textOutLine [index].effectColor = outlineColor [0];
			_text [index].text = "ON";
			_soundSprites [index].SetSprite ("btn_yellow");
		}
	}

	private void OnMute (int index)
	{
		// The flag is flipped and saved before redrawing, so the button shows the stored state.
		UserInfo.I.isAudioMute [index] = !UserInfo.I.isAudioMute [index];
		UserInfo.Save ();
		SetSoundButton (index);
		if (index == (int)AUDIO_TYPE.BGM) {
			BgmAudio.I.SetAudio ();
		} else {
			EffectAudio.I.SetAudio ();
		}
	}

	public void Hide ()
	{
		// Unlike Close, leaves isPause set and the BGM paused.
		PopupManager.I.RemovePopup (this);
		gameObject.SetActive (false);
	}

	public void Close ()
	{
		BgmAudio.I.Resume ();
		GameSetting.I.isPause = false;
		PopupManager.I.RemovePopup (this);
		gameObject.SetActive (false);
	}

	public void ClosePopup ()
	{
		Close ();
	}
		
}
