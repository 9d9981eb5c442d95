using UnityEngine;

/// <summary>
/// A water drop in the row; it bursts at 0 health or when the solar flare spotlights it.
/// </summary>
public class Water : MonoBehaviour
{
	public tk2dSprite _sprite;
	public TextMesh _healthText;

	private WaterStorage _OnWaterStorage;
	private float _health;

	public WATER_TYPE _type { get; private set; }

	public void Init (WaterStorage OnWaterStorage)
	{
		_OnWaterStorage = OnWaterStorage;
	}

	public void SetInfo (int stage, int index, int genCount)
	{
		// The last drop of a stage is a boss: a big one every bossStage stages, else a small one.
		if (genCount < GameInfo.I.stageInfo.waterGenNum.GetValue () - 1) {
			_type = WATER_TYPE.NORMAL;
		} else if ((stage + 1) % GameInfo.I.waterInfo.bossStage.GetValue () == 0) {
			_type = WATER_TYPE.BOSS;
		} else {
			_type = WATER_TYPE.MINIBOSS;
		}

		int health = (GameInfo.I.waterInfo.health.GetValue () + GameInfo.I.waterInfo.addHealth.GetValue () * stage) * GameInfo.I.waterInfo.healthRate [(int)_type].GetValue ();
		int weak = AttributeManager.I.GetAbility (_type == WATER_TYPE.NORMAL ? ATTRIBUTE_TYPE.WATER_WEAK : ATTRIBUTE_TYPE.BOSS_WEAK);
		_health = health * (100 - weak) / 100f;

		_sprite.SetSprite ("water_" + _type.ToString ().ToLower ());
		SetHealthText ();
		SetTargetIndex (index);
	}

	/// <summary>
	/// Ten drops a line, the earliest first.
	/// </summary>
	public void SetTargetIndex (int index)
	{
		transform.localPosition = new Vector3 (-270 + (index % 10) * 60, -(index / 10) * 60, -1f);
	}

	public void Damage (float damage)
	{
		_health -= damage;

		if (_health <= 0) {
			_OnWaterStorage (this);
			return;
		}
		SetHealthText ();
	}

	public void SetSpotLight ()
	{
		_OnWaterStorage (this);
	}

	private void SetHealthText ()
	{
		_healthText.text = ((int)System.Math.Ceiling (_health)).ToString ();
	}
}
