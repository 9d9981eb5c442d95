using UnityEngine;

/// <summary>
/// Sound effects, one clip a SOUND_TYPE, muted by UserInfo.isAudioMute[EFFECT].
/// </summary>
public class EffectAudio : MonoBehaviour
{
	public static EffectAudio I;

	public AudioClip[] _clips;

	private AudioSource _audio;

	void Awake ()
	{
		I = this;
		_audio = GetComponent<AudioSource> ();
	}

	void Start ()
	{
		SetAudio ();
	}

	public void Play (SOUND_TYPE type)
	{
		_audio.clip = _clips [(int)type];
		_audio.Play ();
	}

	public void SetAudio ()
	{
		_audio.mute = UserInfo.I.isAudioMute [(int)AUDIO_TYPE.EFFECT];
	}
}
