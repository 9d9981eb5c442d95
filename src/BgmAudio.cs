/*
 * Plays, pauses, resumes, stops and repitches music on the AudioSource beside it, choosing
 * _clips[(int)type]; SetAudio rereads UserInfo's BGM mute flag, so it must be called again after
 * that flag changes.
 */
using UnityEngine;

/// <summary>
/// Background music, one clip a BGM_TYPE, muted by UserInfo.isAudioMute[BGM].
/// </summary>
public class BgmAudio : MonoBehaviour
{
	public static BgmAudio I;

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

	public void Play (BGM_TYPE type)
	{
		_audio.clip = _clips [(int)type];
		_audio.Play ();
	}

	public void Pause ()
	{
		_audio.Pause ();
	}

	public void Resume ()
	{
		_audio.UnPause ();
	}

	public void Stop ()
	{
		_audio.Stop ();
	}

	public void SetPitch (float pitch)
	{
		_audio.pitch = pitch;
	}

	public void SetAudio ()
	{
		_audio.mute = UserInfo.I.isAudioMute [(int)AUDIO_TYPE.BGM];
	}
}
