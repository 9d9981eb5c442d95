/*
 * Keeps a 5x5 grid of pooled plants fed one seed piece at a time: SetMovablePlant picks a piece,
 * OnTouch places its one or two plants, and CheckMerge folds groups of three or more into the next
 * kind, recursing as merges chain, while apple-tree groups raise the level. Init must run before
 * the rest, since it sets the delegate and fills the pool. Damage totals, level changes, crops and
 * scissors ends go back through the delegate, and Update calls OnAttack for each plant whose
 * CheckAttack is true while the delegate reports water.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The 5x5 field: the seed piece, placing, merging, level ups, attacks and scissors. A cell's
/// button, and the plant on it, sends OnTouch with index x + y * 5.
/// </summary>
public class PlantsManager : MonoBehaviour
{
	public GameObject _plantPrefab;
	/// <summary>The seed pieces by MOVABLE_PLANT_TYPE.</summary>
	public MovablePlant[] _movablePlants;

	private PlantManagerDelegate _plantManagerDelegate;
	private Storage<Plant> _plantStorage = new Storage<Plant> ();
	/// <summary>
	/// Indexed [column, row]; a null cell is empty, and plants moving to a merge have already been
	/// taken out.
	/// </summary>
	private Plant[,] _plantList = new Plant[5, 5];
	private MovablePlant _movablePlant;
	private bool _isScissors = false;
	private bool _isGameOver = false;
	/// <summary>
	/// Level: the number of apple-tree merges since the last Release.
	/// </summary>
	private int _upgrade = 0;

	public void Init (PlantManagerDelegate plantManagerDelegate)
	{
		_plantManagerDelegate = plantManagerDelegate;
		// The field's 25 plants and those still moving to a merge.
		_plantStorage.Init (_plantPrefab, 40, PlantInit);
		_isGameOver = false;
	}

	void PlantInit (Plant plant)
	{
		// Each new plant is handed the pool's Store method.
		plant.Init (_plantStorage.Store);
	}

	public void Release ()
	{
		HideMovablePlant ();
		_plantStorage.Clear ();
		// A fresh empty grid; the plants themselves were returned to the pool by Clear above.
		_plantList = new Plant[5, 5];
		_isScissors = false;
		_upgrade = 0;
	}

	public void GameOver ()
	{
		_isGameOver = true;
	}

	public void SetClipSpeed ()
	{
		foreach (Plant plant in _plantList) {
			if (plant != null) {
				plant.SetClipSpeed ();
			}
		}
		for (int iii = 0; iii < _movablePlants.Length; iii++) {
			_movablePlants [iii].SetClipSpeed ();
		}
	}

	public bool GetScissors ()
	{
		return _isScissors;
	}

	public void SetScissors ()
	{
		_isScissors = true;
	}

	public bool CheckPlantExist ()
	{
		foreach (Plant plant in _plantList) {
			if (plant != null) {
				return true;
			}
		}
		return false;
	}

	public bool CheckMovablePlant ()
	{
		return _movablePlant != null;
	}

	public void SetMovablePlant ()
	{
		// The int overload of Random.Range excludes its upper bound, giving indexes 0 to Length -
		// 1.
		_movablePlant = _movablePlants [Random.Range (0, _movablePlants.Length)];
		_movablePlant.gameObject.SetActive (true);
		// Every kind may come up; GameInfo's weights leave out the higher ones.
		_movablePlant.SetInfo ((int)PLANT_TYPE.APPLETREE);
	}

	public void HideMovablePlant ()
	{
		if (_movablePlant == null) {
			return;
		}
		_movablePlant.gameObject.SetActive (false);
		_movablePlant = null;
	}

	void Update ()
	{
		// No attacks during pause or game over, or while the delegate reports no water.
		if (_isGameOver || GameSetting.I.isPause || !_plantManagerDelegate.CheckWater ()) {
			return;
		}
		foreach (Plant plant in _plantList) {
			if (plant != null && plant.CheckAttack ()) {
				_plantManagerDelegate.OnAttack (plant._damage);
			}
		}
	}

	private void OnTouch (int index)
	{
		// Index 13 gives x = 3, y = 2.
		int x = index % 5;
		int y = index / 5;

		// Scissors take the touch before any piece; touching an empty cell leaves scissors on, as
		// Cut returns early.
		if (_isScissors) {
			Cut (x, y);
			return;
		}

		MovablePlant movablePlant = _movablePlant;
		if (movablePlant == null) {
			return;
		}

		// A VERTICAL piece goes down from the touched cell, a HORIZON piece right.
		int dx = movablePlant._movableType == MOVABLE_PLANT_TYPE.HORIZON ? 1 : 0;
		int dy = movablePlant._movableType == MOVABLE_PLANT_TYPE.VERTICAL ? 1 : 0;
		int count = movablePlant._type.Length;

		// Every cell the piece needs must be inside the grid and empty, or nothing happens; a
		// HORIZON piece touched at x = 4 would need x = 5 and is refused.
		for (int iii = 0; iii < count; iii++) {
			if (x + dx * iii > 4 || y + dy * iii > 4 || _plantList [x + dx * iii, y + dy * iii] != null) {
				return;
			}
		}

		for (int iii = 0; iii < count; iii++) {
			Plant plant = _plantStorage.Get ();
			plant.transform.localPosition = GetPosition (x + dx * iii, y + dy * iii);
			plant.SetInfo (x + dx * iii, y + dy * iii, movablePlant._type [iii], GetDamage (movablePlant._type [iii]));
			_plantList [x + dx * iii, y + dy * iii] = plant;
		}
		EffectAudio.I.Play (SOUND_TYPE.SET_PLANT);
		HideMovablePlant ();

		// Merges are checked only after all plants are placed, so the second plant of a pair can
		// join the first's group; a cell emptied by an earlier merge returns at once.
		for (int iii = 0; iii < count; iii++) {
			CheckMerge (x + dx * iii, y + dy * iii);
		}
		SetDamage ();
		_plantManagerDelegate.OnCropPlant ();
	}

	private Vector3 GetPosition (int x, int y)
	{
		// Cells lie 120 apart: (0, 0) at (-240, 240), (4, 4) at (240, -240).
		return new Vector3 (-240 + x * 120, 240 - y * 120, -1f);
	}

	/// <summary>
	/// Three or more alike joined to the plant on (x, y) move to it and make it the next kind;
	/// three apple trees are removed for a level up.
	/// </summary>
	private void CheckMerge (int x, int y)
	{
		// The touched plant stays and is upgraded; the others in its group slide to it and return
		// to the pool after one second. Three sprouts joined to a bud may, after merging, chain
		// into a further merge through the recursive call at the end.
		Plant plant = _plantList [x, y];
		if (plant == null) {
			return;
		}

		List<Plant> group = new List<Plant> ();
		FindGroup (x, y, plant._type, group);
		if (group.Count < 3) {
			return;
		}

		for (int iii = 0; iii < group.Count; iii++) {
			_plantList [group [iii]._width, group [iii]._height] = null;
			if (group [iii] != plant) {
				group [iii].Merge (plant.transform.localPosition);
				StartCoroutine (Remove (group [iii], 1f, false));
			}
		}
		EffectAudio.I.Play (SOUND_TYPE.MERGED);

		// Apple trees have no next kind, so this plant is removed too and the field levels up.
		if (plant._type == (int)PLANT_TYPE.APPLETREE) {
			StartCoroutine (Remove (plant, 1f, false));
			LevelUp ();
			return;
		}

		plant.SetInfo (x, y, plant._type + 1, GetDamage (plant._type + 1));
		plant.PlayEffect (EFFECT_TYPE.MERGE);
		_plantList [x, y] = plant;
		CheckMerge (x, y);
	}

	private void FindGroup (int x, int y, int type, List<Plant> group)
	{
		// Stops outside the grid, on empty cells, other kinds or plants already in the group; the
		// Contains check keeps the flood fill from looping.
		if (x < 0 || x > 4 || y < 0 || y > 4 || _plantList [x, y] == null || _plantList [x, y]._type != type || group.Contains (_plantList [x, y])) {
			return;
		}
		group.Add (_plantList [x, y]);
		FindGroup (x + 1, y, type, group);
		FindGroup (x - 1, y, type, group);
		FindGroup (x, y + 1, type, group);
		FindGroup (x, y - 1, type, group);
	}

	private void LevelUp ()
	{
		_upgrade++;
		EffectAudio.I.Play (SOUND_TYPE.LEVEL_UP);

		foreach (Plant plant in _plantList) {
			if (plant != null) {
				// The level's weight changed, so every plant's damage is worked out again by the
				// same rule used for new plants.
				plant._damage = GetDamage (plant._type);
				plant.PlayEffect (EFFECT_TYPE.POWER_UP);
			}
		}
		_plantManagerDelegate.OnUpgradeChange (_upgrade, GetWeight (), GameInfo.I.plantInfo.levelGold.GetValue ());
	}

	private int GetWeight ()
	{
		return _upgrade * GameInfo.I.plantInfo.levelWeight.GetValue ();
	}

	/// <summary>
	/// The kind's base damage plus its shop ability, raised by the level's weight percent.
	/// </summary>
	private float GetDamage (int type)
	{
		// Relies on the damage attributes following SPROUT_DMG in plant-kind order. Kind 0 with no
		// shop level at level 2: 1 * (100 + 40) / 100 = 1.4.
		float damage = GameInfo.I.plantInfo.damage [type].GetValue () + AttributeManager.I.GetAbility (ATTRIBUTE_TYPE.SPROUT_DMG + type);
		return damage * (100 + GetWeight ()) / 100f;
	}

	private void SetDamage ()
	{
		float total = 0f;
		foreach (Plant plant in _plantList) {
			if (plant != null) {
				total += plant._damage;
			}
		}
		// Only plants on the grid count; plants moving to a merge are left out.
		_plantManagerDelegate.OnDamageChange (total);
	}

	private void Cut (int x, int y)
	{
		Plant plant = _plantList [x, y];
		if (plant == null) {
			return;
		}
		// Scissors are used up only when a plant is really cut.
		_isScissors = false;
		_plantList [x, y] = null;
		plant.Scissors ();
		EffectAudio.I.Play (SOUND_TYPE.REMOVE_PLANT);
		SetDamage ();
		StartCoroutine (Remove (plant, 0.5f, true));
	}

	/// <summary>
	/// WaitForSeconds follows Unity's time scale, not TimeManager's speed.
	/// </summary>
	IEnumerator Remove (Plant plant, float time, bool isScissors)
	{
		yield return new WaitForSeconds (time);
		plant.Remove ();
		if (isScissors) {
			_plantManagerDelegate.OnScissorsEnd ();
		}
	}
}
