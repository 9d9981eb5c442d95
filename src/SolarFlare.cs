/*
 * Plays a timed solar-flare effect. View grows both sprites over half a second, then a sound
 * plays, the sprite swaps and the flare shows, the sunshine bursts for half a second, and a
 * half-second shrink ends with deactivation. Each phase's start time doubles as its on flag, and
 * Update advances all three.
 */
using UnityEngine;
using System.Collections;

public class SolarFlare : MonoBehaviour
{
	const float delay = 1f;

	public tk2dSprite _sprite;
	public tk2dSprite _sunShineSprite;

	public GameObject _solarFlare;

	/// <summary>
	/// Phase start times from TimeManager; zero means the phase is idle.
	/// </summary>
	float _viewTime;
	float _sunShineTime;
	float _hideTime;

	DelegateHandler _OnSunpowerEnd;

	public void View(DelegateHandler OnSunpowerEnd)
	{
		_OnSunpowerEnd = OnSunpowerEnd;

		_sprite.SetSprite("solarflare0");
		_sprite.scale = _sunShineSprite.scale = new Vector3(0.2f, 0.2f, 1f);

		Color color = _sunShineSprite.color;
		color.a = 0.5f;
		_sunShineSprite.color = color;

		gameObject.SetActive(true);

		_viewTime = TimeManager.I.time;
	}

	public void Hide()
	{
		// A phase cut short leaves no start time or flare for the next View.
		_hideTime = _sunShineTime = 0;
		_solarFlare.SetActive(false);
		gameObject.SetActive(false);
	}


	void Update()
	{
		Disappear();
		SunScale();
		SunShineScale();
	}

	void Disappear()
	{
		if (_hideTime == 0) return;

		// Progress runs 0 to 1 over half a second, e.g. 0.25 s in gives 0.5, so scale 0.5 and
		// shine alpha 0.75.
		float time = (TimeManager.I.time - _hideTime) / 0.5f;
		if (time >= 1f)
		{
			time = 1f;
			_hideTime = 0;

			gameObject.SetActive(false);
		}

		float scale = 1f - time;
		_sprite.scale = new Vector3(scale, scale, 1f);

		Color color = _sunShineSprite.color;
		color.a = 1f - 0.5f * time;
		_sunShineSprite.color = color;
	}

	void SunScale()
	{
		if (_viewTime == 0) return;

		float time = (TimeManager.I.time - _viewTime) / 0.5f;
		if (time >= 1f)
		{
			time = 1f;
			// Clearing this makes the sound and coroutine start once per View.
			_viewTime = 0;

			EffectAudio.I.Play(SOUND_TYPE.SOLAR_FLARE);

			StartCoroutine(SunShine());
		}

		float scale = 0.2f + 0.8f * time;
		_sprite.scale = new Vector3(scale, scale, 1f);

		_sunShineSprite.scale = new Vector3(scale, scale, 1f);
	}

	void SunShineScale()
	{
		if (_sunShineTime == 0) return;

		float time = (TimeManager.I.time - _sunShineTime) / 0.5f;
		if (time >= 1f)
		{
			time = 1f;
			_sunShineTime = 0f;
		}

		// The sunshine grows from 1 to 5 times size while fading in.
		float scale = 1f + 4f * time;
		_sunShineSprite.scale = new Vector3(scale, scale, 1f);

		Color color = _sunShineSprite.color;
		color.a = time;
		_sunShineSprite.color = color;
	}

	IEnumerator SunShine()
	{
		// WaitForSeconds counts Unity's scaled time, not TimeManager.I.time.
		yield return new WaitForSeconds(0.2f);

		_sprite.SetSprite("solarflare1");
		_solarFlare.SetActive(true);

		_sunShineTime = TimeManager.I.time;

		yield return new WaitForSeconds(0.5f);

		_solarFlare.SetActive(false);

		_hideTime = TimeManager.I.time;

		// The callback fires as the shrink starts, not when it ends.
		_OnSunpowerEnd();
	}
}
