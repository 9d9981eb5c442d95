/*
 * Controls one plant in a grid cell. SetInfo resets it for use with its cell, type and damage,
 * caches the base fps of the three animation kinds and starts idle. Merge slides it toward a
 * target over one second of game time while fading to half alpha, and Scissors plays the die clip
 * and fades over half a second; Update runs both. CheckAttack paces attacks by attackTime, and
 * Remove hands the plant back through the storage callback given to Init.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Plant : MonoBehaviour
{
	public GameObject powerUpEffect;
	public GameObject mergeEffect;

	private PlantStorage _OnPlantStorage;

	private tk2dSpriteAnimator _animator;
	private tk2dSprite _sprite;
	private tk2dButton _button;

	private float _curAttackTime = 0f;

	private ANI_TYPE _aniType;

	private Vector3 _mergedPos = Vector3.zero;
	private Vector3 _startPos;
	private float _mergedTime = 0f;

	private float _scissorsTime = 0f;

	/// <summary>
	/// One fps per ANI_TYPE value 0 to 2, filled in SetInfo and scaled by game speed in
	/// SetClipSpeed.
	/// </summary>
	private float[] baseFps = new float[3];

	public int _type { get; set; }

	public int _width { get; set; }

	public int _height { get; set; }

	public float _damage { get; set; }
	

	public void Init (PlantStorage OnPlantStorage)
	{
		_OnPlantStorage = OnPlantStorage;
		_sprite = GetComponent<tk2dSprite> ();
		_animator = GetComponent<tk2dSpriteAnimator> ();
		_button = GetComponent<tk2dButton> ();
	}

	public void SetInfo (int width, int height, int type, float damage)
	{
		_width = width;
		_height = height;
		_type = type;
		_damage = damage;

		_mergedPos = Vector3.zero;
		_mergedTime = 0f;

		_scissorsTime = 0f;
		_sprite.color = new Color (1, 1, 1, 1);

		// The button index is the row-major cell number, e.g. column 2 row 3 gives 17.
		_button.messageIndex = _width + _height * 5;

		for (int iii = 0; iii < baseFps.Length; iii++) {
			baseFps [iii] = _animator.GetClipByName (((PLANT_TYPE)_type).ToString ().ToLower () + "_" + ((ANI_TYPE)iii).ToString ().ToLower ()).fps;
		}

		// No clip of this kind plays yet, so SetAnimation does not return early on a new or reused plant.
		_aniType = (ANI_TYPE)(-1);
		SetAnimation (ANI_TYPE.IDLE);

		mergeEffect.SetActive (false);
		powerUpEffect.SetActive (false);
	}

	public void Merge (Vector3 mergedPos)
	{
		_startPos = transform.localPosition;
		_mergedPos = mergedPos;
		_mergedTime = TimeManager.I.time;
	}

	public void Scissors ()
	{
		SetAnimation (ANI_TYPE.DIE);
		_scissorsTime = TimeManager.I.time;
	}

	public void PlayEffect (EFFECT_TYPE type)
	{
		if (type == EFFECT_TYPE.MERGE) {
			mergeEffect.SetActive (false);
			mergeEffect.SetActive (true);	
		} else {
			powerUpEffect.SetActive (false);
			powerUpEffect.SetActive (true);
		}
	}

	private void Update ()
	{
		MergeMove ();
		ScissorsMove ();
	}

	private void ScissorsMove ()
	{
		// Zero means no fade runs; it returns to zero once the fade ends at half alpha.
		if (_scissorsTime == 0f) {
			return;
		}

		// E.g. 0.25 seconds in gives percent 0.5 and alpha 0.75.
		float percent = (TimeManager.I.time - _scissorsTime) / 0.5f;

		if (percent >= 1) {
			percent = 1f;
			_scissorsTime = 0f;
		}

		Color color = _sprite.color;
		color.a = (1f - 0.5f * percent);
		_sprite.color = color;
	}

	private void MergeMove ()
	{
		// Vector3.zero marks that no merge is running.
		if (_mergedPos == Vector3.zero) {
			return;
		}

		// The slide lasts one second of game time, so elapsed seconds are the fraction, e.g. 0.4
		// seconds puts it 40% along at alpha 0.8.
		float percent = TimeManager.I.time - _mergedTime;

		if (percent >= 1) {

			percent = 1f;
			// Snaps to the exact target on finishing; alpha keeps the last value drawn.
			transform.localPosition = _mergedPos;
			_mergedPos = Vector3.zero;
			return;
		}

		Color color = _sprite.color;
		color.a = (1f - 0.5f * percent);
		_sprite.color = color;

		transform.localPosition = Vector3.Lerp (_startPos, _mergedPos, percent);
	}

	public void SetAnimation (ANI_TYPE aniType)
	{
		// Repeated calls with the playing kind neither restart the clip nor reset its speed.
		if (_aniType == aniType) {
			return;
		}

		_aniType = aniType;

		_animator.Play (((PLANT_TYPE)_type).ToString ().ToLower () + "_" + _aniType.ToString ().ToLower ());
		
		SetClipSpeed ();
	}

	public void SetClipSpeed ()
	{
		// E.g. a base of 12 fps at speed 2 plays at 24.
		_animator.ClipFps = baseFps [(int)_aniType] * TimeManager.I.GetSpeed ();
	}

	public bool CheckAttack ()
	{
		// Ready once attackTime has passed since the last attack and no scissors fade runs; it
		// then plays the attack clip and restarts the wait.
		if (TimeManager.I.time - _curAttackTime >= GameInfo.I.plantInfo.attackTime.GetValue () && _scissorsTime == 0f) {
			SetAnimation (ANI_TYPE.ATTACK);
			_curAttackTime = TimeManager.I.time;
			return true;
		}

		return false;
	}

	public void Remove ()
	{
		// Passes this plant to the callback stored by Init.
		_OnPlantStorage (this);
	}
}
