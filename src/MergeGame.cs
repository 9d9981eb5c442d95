/*
 * Drives one round of the merge game screen. Start wires the seed and solar flare buttons, and
 * Init resets the global flags, gold, the plant and water managers and the HUD, then waits for
 * Ready to call back before starting the water generator. Public callbacks such as OnNextStage,
 * OnDamageChange, OnUpgradeChange and OnWaterCount update the HUD and gold, and each gold change
 * rechecks which skill buttons can be used. Tutorial flags and mission progress are saved to
 * UserInfo as they change. Exit returns to the title, while restart releases both managers and
 * runs Init again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class MergeGame : MonoBehaviour, PREFAB, PlantManagerDelegate, WaterGeneratorDelegate
{
	public GameObject[] _tutorialObj;
	public tk2dSprite[] _buttonSprite;
	public tk2dButton[] _button;
	public HelpPopup _helpPopup;
	public GoldSeedDirection _goldSeedDirection;
	public ResultPopup _resultPopup;
	public PausePopup _pausePopup;
	public Ready _ready;
	public Animation _goldAnimation;
	public Animation _stageAnimation;
	public Animation _upgradeAnimation;
	public Text _stageText;
	public Text _goldText;
	public GameObject _damageSprite;
	public Text _damageText;
	public GameObject _clockLine;
	public GameObject _clockFast;
	public Text _timeText;
	public Text _waterCountText;
	public Text _upgradeText;
	public Text _percentText;
	public TextMesh _solarFlarePriceText;
	public PlantsManager _plantsManager;
	public WaterGenerator _waterGenerator;
	public tk2dSprite _speedSprite;


	/// <summary>
	/// Reset from the START_GOLD ability on each Init; during play it changes only through SetGold,
	/// which also redraws the label and buttons.
	/// </summary>
	private EncodeInt _gold;
	/// <summary>
	/// Reset on each Init and reported to the result popup.
	/// </summary>
	private EncodeInt _goldSeed;
	private int _targetX;
	private int _targetY;
	/// <summary>
	/// Each flare bought raises the next flare's price by one, e.g. base price 5 costs 5, then 6,
	/// then 7; reset to 0 on Init.
	/// </summary>
	private int _solarFlareCount = 0;
	private bool _isStart = false;
	/// <summary>
	/// Set only after Start's first Init; CheckTutorial does nothing until then.
	/// </summary>
	private bool _isSettingOver = false;
	/// <summary>
	/// Remembers that the water count reached zero, so the first count above zero afterwards
	/// rechecks the solar flare button.
	/// </summary>
	private bool _isWaterClear = false;
	/// <summary>
	/// Last whole second drawn, so the clock hand and warning update only when the second changes.
	/// </summary>
	private int _curTime = 0;
	private int _curWaterHealth = 0;
	private List<Vector3> _plantPos = new List<Vector3> ();
	private Plant[,] _plantList = new Plant[5,5];
	private List<Plant> _removeList = new List<Plant> ();
	private List<Plant> _checkedList = new List<Plant> ();

	/// <summary>
	/// Values index both _button and _buttonSprite, so both arrays must be ordered seed, scissors,
	/// solar flare.
	/// </summary>
	enum BUTTON_TYPE{

		SEED_BUTTON,
		SCISSORS_BUTTON,
		SOLAR_FLARE_BUTTON
	}

	void Start ()
	{
		BgmAudio.I.Play (BGM_TYPE.INGAME);
		// Hints are drawn from saved flags before Init so they show from the first frame.
		SetTutorial ();
		_resultPopup.Init (OnExit);
		Init ();
		_isSettingOver = true;

		// Down turns the sprite red; up and pressed both run the matching check, which sets it
		// back to grey or yellow from the current state.
		_button [(int)BUTTON_TYPE.SEED_BUTTON].ButtonDownEvent += SeedButtonDown;
		_button [(int)BUTTON_TYPE.SEED_BUTTON].ButtonUpEvent += SeedButtonUp;
		_button [(int)BUTTON_TYPE.SEED_BUTTON].ButtonPressedEvent += SeedButtonUp;

		_button [(int)BUTTON_TYPE.SOLAR_FLARE_BUTTON].ButtonDownEvent += SolarFlareButtonDown;
		_button [(int)BUTTON_TYPE.SOLAR_FLARE_BUTTON].ButtonUpEvent += SolarFlareButtonUp;
		_button [(int)BUTTON_TYPE.SOLAR_FLARE_BUTTON].ButtonPressedEvent += SolarFlareButtonUp;
	}

	private void SeedButtonUp (tk2dButton source)
	{
		CheckSeedButton ();
	}

	private void SeedButtonDown (tk2dButton source)
	{
		_buttonSprite [(int)BUTTON_TYPE.SEED_BUTTON].SetSprite ("btn_red");
	}

	private void SolarFlareButtonUp (tk2dButton source)
	{
		CheckSolarFlareButton ();
	}

	private void SolarFlareButtonDown (tk2dButton source)
	{
		_buttonSprite [(int)BUTTON_TYPE.SOLAR_FLARE_BUTTON].SetSprite ("btn_red");
	}

	private void Init ()
	{
		// Clears the global game-over and pause flags first, since Update skips the timer while
		// either is set.
		GameSetting.I.isGameOver = false;
		GameSetting.I.isPause = false;
		_waterGenerator.FastInit ();
		AlarmLine.I.Init ();
		BgmAudio.I.SetPitch (1);
		TimeManager.I.SetSpeed (1);
		SetSpeedSprite ();
		// The interstitial is loaded here so it can be shown on exit or restart.
		NativeCall_AdMobAction.I.LoadInterstitial ();

		_gold = new EncodeInt (AttributeManager.I.GetAbility (ATTRIBUTE_TYPE.START_GOLD));
		_goldSeed = new EncodeInt ();
		_plantsManager.Init (this);
		_pausePopup.Init ();
		TimeManager.I.Start ();
		_solarFlareCount = 0;
		// Zero calls reset the HUD: OnWaterCount(0) marks the water clear, OnNextStage(0) grants
		// no gold, and OnUpgradeChange adds 0 gold but still rechecks all buttons.
		OnWaterCount (0);
		OnNextStage (0);
		OnUpgradeChange (0, 0, 0);
		OnDamageChange (0);

		SetTimeText (GameInfo.I.stageInfo.stageTime.GetValue ());
		
		_goldText.text = GameSetting.I.GetCommaNum (_gold.GetValue ());
		_solarFlarePriceText.text = GameInfo.I.skillInfo.solarFlarePrice.GetValue ().ToString ();
		// The water generator starts and the countdown runs only after Ready calls OnReady.
		_ready.Init (OnReady);
	}

	private void GoldAnimation(){

		_goldAnimation.Stop ();
		_goldAnimation.Play ();
	}

	public void OnNextStage (int stage)
	{
		if (stage > 0) {
			// Stage gold is stageGold plus stageAddGold per full goldChangeStage block, e.g. stage
			// 7 with goldChangeStage 3, stageGold 10 and stageAddGold 2 gives percent 2 and 14
			// gold.
			int percent = stage / GameInfo.I.stageInfo.goldChangeStage.GetValue ();

			int add = GameInfo.I.stageInfo.stageGold.GetValue () + (percent * GameInfo.I.stageInfo.stageAddGold.GetValue ());

			int plusGold = AttributeManager.I.GetAbility (ATTRIBUTE_TYPE.PLUS_GOLD);

			// A PLUS_GOLD ability below 10 adds one gold on each 1-based stage number divisible by
			// it, e.g. ability 3 adds it on stages 3, 6 and 9; at 10 or more there is no bonus.
			if (plusGold < 10 && (stage + 1) % plusGold == 0) {
				add++;
			}

			SetGold (add);
			GoldAnimation ();

			CheckMission (MISSION_TYPE.STAGE,stage);
		}
		// Shows stage + 1, so stage 0 reads as stage 1.
		_stageText.text = TextManager.GetText ("stage") + " " + (stage + 1);
		_stageAnimation.Stop ();
		_stageAnimation.Play ();
	}

	private void CheckMission (MISSION_TYPE type, int num)
	{
		// missionState holds the index of the next unfinished mission of this type, so missions
		// unlock strictly in list order.
		int missionNum = UserInfo.I.missionState [(int)type].GetValue ();

		// A state at or past the list's end means every mission of this type is done.
		if (missionNum >= GameInfo.I.missionInfo [(int)type].Count) {
			return;
		}

		MissionInfo missionInfo = GameInfo.I.missionInfo [(int)type] [missionNum];
		// Only the next mission is checked, so one call advances at most one, e.g. state 2 with
		// thresholds 5, 10 and 20 unlocks the third only at 20 or more.
		if (num >= missionInfo.num) {
			NativeCall_GameCenter.I.AchievementUnLock (missionInfo.key);
			UserInfo.I.missionState [(int)type] += 1;
			UserInfo.Save ();
		}
	}

	public void OnGameOver ()
	{
		EffectAudio.I.Play (SOUND_TYPE.GAMEOVER);
		// Setting this stops Update's timer and makes every skill handler refuse and every button
		// check turn grey.
		GameSetting.I.isGameOver = true;
		OnResult ();
		_plantsManager.GameOver ();
	}

	public void OnWaterCount (int waterCount)
	{
		// Solar flare is rechecked only on the step from zero water back to some water, e.g.
		// counts 3, 0, 0, 2 recheck once, at 2.
		if (!_isWaterClear && waterCount == 0) {
			_isWaterClear = true;
		}

		if (_isWaterClear && waterCount > 0) {
			CheckSolarFlareButton ();
			_isWaterClear = false;
		}

		// Pads to two digits, e.g. 7 shows as 07/50.
		string count = waterCount >= 10 ? waterCount.ToString () : "0" + waterCount;

		_waterCountText.text = count + "/50";
	}

	public void OnDamageChange (float totalDamage)
	{

		_damageText.text = ((int)totalDamage).ToString ();
		// Moves the damage icon left as the number widens, e.g. a 60-unit-wide number puts it at x
		// 263.
		_damageSprite.transform.localPosition = new Vector3 (323 - _damageText.preferredWidth, -13f, -2f);
	}

	public void OnUpgradeChange (int upgrade, int weight,int addGold)
	{

		_upgradeText.text = TextManager.GetText ("skill_level") + " " + upgrade;
		_percentText.text = "(+" + weight + "%)";

		_upgradeAnimation.Stop ();
		_upgradeAnimation.Play ();

		// Besides the labels, the upgrade's gold goes through SetGold and LEVEL missions are
		// checked against the new level.
		SetGold (addGold);
		GoldAnimation ();

		CheckMission (MISSION_TYPE.LEVEL,upgrade);
	}

	public void OnAttack (float damage)
	{
		_waterGenerator.Attack (damage);
	}

	public bool CheckWater ()
	{
		return _waterGenerator.CheckWater ();
	}

	private void OnSpeed(){

		EffectAudio.I.Play (SOUND_TYPE.BUTTON);

		// Toggles 1x and 2x; any speed other than exactly 1 goes back to 1, then plant clip fps is
		// rescaled to match.
		if (TimeManager.I.GetSpeed () == 1f) {
			TimeManager.I.SetSpeed (2f);
		} else {
			TimeManager.I.SetSpeed (1f);
		}

		_plantsManager.SetClipSpeed ();
		SetSpeedSprite ();


	}

	private void SetSpeedSprite(){
		// Uses the truncated speed, e.g. 2f gives the sprite speed2.
		_speedSprite.SetSprite ("speed" + (int)TimeManager.I.GetSpeed ());
	}

	private void Update ()
	{
		// TimeManager.I.Update runs only here and only while the game is neither paused nor over.
		if (GameSetting.I.isPause == true || GameSetting.I.isGameOver == true) {
			return;
		}
		TimeManager.I.Update ();
		SetRemainTime ();
	}

	private void OnReady ()
	{
		_waterGenerator.Init (this);
		_isStart = true;
	}

	private void SetRemainTime ()
	{
		// Before Ready calls back there is no stage start time, so the countdown stays at the
		// value Init drew.
		if (!_isStart) {
			return;
		}
		// Remaining time is stageTime minus time since the water generator's stage start; adding 1
		// and truncating shows e.g. 24.3 left as 25 and 0.4 left as 1.
		float add = GameInfo.I.stageInfo.stageTime.GetValue () - (TimeManager.I.time - _waterGenerator._stageStartTime);

		SetTimeText ((int)(add + 1));


	}

	private void SetTimeText (int time)
	{
		_timeText.text = time.ToString ();

		if (_curTime != time) {

			_curTime = time;

			// The hand turns by the share of a fixed 25 seconds used, e.g. 20 left gives rot 0.2
			// and -72 degrees; 25 left gives 0.
			float rot = (25 - _curTime) / 25f;
			_clockLine.transform.eulerAngles = new Vector3 (0, 0, -360f * rot);

			// The fast-clock warning shows at 5 seconds or less and hides otherwise.
			if (_curTime <= 5) {
				_clockFast.SetActive (true);
			} else {
				_clockFast.SetActive (false);
			}

		}
	}

	private void OnScissors ()
	{

		// Refused when gold is short of the price, after game over, while scissors are already
		// active, or with no plant on the board.
		if (_gold.GetValue () < GameInfo.I.skillInfo.scissorsPrice.GetValue () || GameSetting.I.isGameOver || _plantsManager.GetScissors() || !_plantsManager.CheckPlantExist() ) {
			return;
		}

		EffectAudio.I.Play (SOUND_TYPE.BUTTON);
		SetGold (-GameInfo.I.skillInfo.scissorsPrice.GetValue ());
		CheckTutorial (TUTORIAL_TYPE.SCISSORS_BUTTON);

		_plantsManager.SetScissors ();
		// The seed button is rechecked because it stays grey while scissors are active.
		CheckSeedButton ();
	}

	private void OnSeed ()
	{

		// Refused when gold is short, after game over, while a movable plant is already held, or
		// while scissors are active.
		if (_gold.GetValue () < GameInfo.I.plantInfo.price.GetValue () || GameSetting.I.isGameOver || _plantsManager.CheckMovablePlant () || _plantsManager.GetScissors()) {
			return;
		}

		EffectAudio.I.Play (SOUND_TYPE.BUTTON);
		SetGold (-GameInfo.I.plantInfo.price.GetValue ());

		_plantsManager.SetMovablePlant ();
		CheckTutorial (TUTORIAL_TYPE.SEED_BUTTON);
	}

	private void OnSolarFlare ()
	{
		// Refused when gold is short of the growing price, after game over, while a flare runs, or
		// while the water generator reports it is not normal.
		if (_gold.GetValue () < (GameInfo.I.skillInfo.solarFlarePrice.GetValue () + _solarFlareCount) || GameSetting.I.isGameOver || _waterGenerator.GetSolarFlare () || !_waterGenerator.CheckNormal()) {
			return;
		}

		EffectAudio.I.Play (SOUND_TYPE.BUTTON);
		SetGold (-(GameInfo.I.skillInfo.solarFlarePrice.GetValue () + _solarFlareCount));
		CheckTutorial (TUTORIAL_TYPE.SOLAR_FLARE_BUTTON);
		_waterGenerator.SetSolarFlare ();
		_solarFlareCount++;
		// Shows the next price, e.g. base 5 after two flares reads 7.
		_solarFlarePriceText.text = (GameInfo.I.skillInfo.solarFlarePrice.GetValue () + _solarFlareCount).ToString ();
	}

	private void OnPause ()
	{
		if (GameSetting.I.isGameOver) {
			return;
		}
		EffectAudio.I.Play (SOUND_TYPE.BUTTON);
		_pausePopup.View ();
	}

	private void OnResume ()
	{
		EffectAudio.I.Play (SOUND_TYPE.BUTTON);
		_pausePopup.Close ();
	}

	private void OnResult ()
	{
		EffectAudio.I.Play (SOUND_TYPE.BUTTON);
		// Hide only unregisters the pause popup, so the game stays paused and the BGM stays paused
		// under the result popup.
		_pausePopup.Hide ();
		_resultPopup.View (_waterGenerator.GetStage (), _goldSeed.GetValue ());
	}

	private void OnExit ()
	{
		NativeCall_AdMobAction.I.ShowInterstitial();
		_resultPopup.Close ();
		// Both managers are released before the title prefab replaces this one.
		_waterGenerator.Release ();
		_plantsManager.Release ();
		EffectAudio.I.Play (SOUND_TYPE.BUTTON);
		MainSystemManager.ChangePrefab(MainSystemManager.PREFAB_TYPE.TITLE);
	}

	private void OnReStart(){

		NativeCall_AdMobAction.I.ShowInterstitial();
		StartCoroutine (ReStart ());
	}

	/// <summary>
	/// Waits 0.2 seconds before tearing down, then releases both managers and closes the result
	/// popup.
	/// </summary>
	IEnumerator ReStart ()
	{
		yield return new WaitForSeconds (0.2f);
		_waterGenerator.Release ();
		_plantsManager.Release ();
		_resultPopup.Close ();
		EffectAudio.I.Play (SOUND_TYPE.BUTTON);
		// Cleared before Init so SetRemainTime leaves the timer alone until Ready calls OnReady
		// again.
		_isStart = false;
		yield return new WaitForEndOfFrame ();
		Init ();

		BgmAudio.I.Stop();
		BgmAudio.I.Play(BGM_TYPE.INGAME);
	}

	public void Escape ()
	{
		// Opens pause without OnPause's game-over check or button sound.
		_pausePopup.View ();
	}

	private void OnHelp ()
	{
		CheckTutorial (TUTORIAL_TYPE.HELP_BUTTON);
		// OnPause does nothing after game over, but the help popup opens either way.
		OnPause ();
		_helpPopup.Init ();
	}

	private void SetGold (int value)
	{
		// Negative values spend; the skill handlers compare gold with the price before passing
		// one.
		_gold += value;

		_goldText.text = GameSetting.I.GetCommaNum (_gold.GetValue ());
		
		CheckSeedButton ();
		CheckScissorsButton ();
		CheckSolarFlareButton ();
	}

	private void CheckSeedButton ()
	{
		// Same conditions as OnSeed, so the button is enabled exactly when a press would be
		// accepted.
		if (_gold.GetValue () < GameInfo.I.plantInfo.price.GetValue () || GameSetting.I.isGameOver || _plantsManager.CheckMovablePlant () || _plantsManager.GetScissors()) {
			
			_buttonSprite [(int)BUTTON_TYPE.SEED_BUTTON].SetSprite ("btn_grey");
			_button [(int)BUTTON_TYPE.SEED_BUTTON].enabled = false;

		} else {
			
			_buttonSprite [(int)BUTTON_TYPE.SEED_BUTTON].SetSprite ("btn_yellow");
			_button [(int)BUTTON_TYPE.SEED_BUTTON].enabled = true;

		}
	}

	private void CheckScissorsButton ()
	{
		// While scissors are active the button keeps its current look; OnScissorsEnd rechecks it
		// afterwards.
		if (_plantsManager.GetScissors()) {
			return;
		}

		if (_gold.GetValue () < GameInfo.I.skillInfo.scissorsPrice.GetValue () || GameSetting.I.isGameOver || !_plantsManager.CheckPlantExist() ) {
			
			_buttonSprite [(int)BUTTON_TYPE.SCISSORS_BUTTON].SetSprite ("btn_grey");
			_button [(int)BUTTON_TYPE.SCISSORS_BUTTON].enabled = false;

		} else {
			
			_buttonSprite [(int)BUTTON_TYPE.SCISSORS_BUTTON].SetSprite ("btn_yellow");
			_button [(int)BUTTON_TYPE.SCISSORS_BUTTON].enabled = true;

		}
	}

	private void CheckSolarFlareButton ()
	{
		// Same conditions as OnSolarFlare, including the price raised by flares already bought.
		if (_gold.GetValue () < (GameInfo.I.skillInfo.solarFlarePrice.GetValue () + _solarFlareCount) || GameSetting.I.isGameOver || _waterGenerator.GetSolarFlare () || !_waterGenerator.CheckNormal()) {
			
			_buttonSprite [(int)BUTTON_TYPE.SOLAR_FLARE_BUTTON].SetSprite ("btn_grey");
			_button [(int)BUTTON_TYPE.SOLAR_FLARE_BUTTON].enabled = false;

		} else {
			
			_buttonSprite [(int)BUTTON_TYPE.SOLAR_FLARE_BUTTON].SetSprite ("btn_yellow");
			_button [(int)BUTTON_TYPE.SOLAR_FLARE_BUTTON].enabled = true;

		}
	}

	public void OnCropPlant ()
	{		
		// Cropping can leave no plant on the board and ends the scissors state, so both buttons
		// are rechecked.
		CheckScissorsButton ();
		CheckSeedButton ();
		CheckTutorial (TUTORIAL_TYPE.CROP_PLANTS);
	}

	public void OnSolarFlareEnd ()
	{
		CheckSolarFlareButton ();
	}
	
	public void OnScissorsEnd ()
	{
		CheckScissorsButton ();
		CheckSeedButton ();
	}

	private void CheckTutorial (TUTORIAL_TYPE type)
	{
		// Each tutorial is marked at most once, and nothing is marked before Start finishes.
		if (UserInfo.I.isTutorial [(int)type] || !_isSettingOver) {
			return;
		}
		// Any tutorial type above 1 is ignored until type 1 is done, keeping the chain SetTutorial
		// shows.
		if ((int)type > 1 && !UserInfo.I.isTutorial [1]) {
			return;
		}

		UserInfo.I.isTutorial [(int)type] = true;
		SetTutorial ();
		UserInfo.Save ();
	}

	/// <summary>
	/// Hints unlock in a chain: hint 0 shows until done, hint 1 only once 0 is done, and each later
	/// hint only once 1 is done; a done hint is hidden. E.g. with 0 done and 1 not, only hint 1
	/// shows.
	/// </summary>
	private void SetTutorial ()
	{
		for (int iii = 0; iii < _tutorialObj.Length; iii++) {

			if (iii == 1) {
				if (!UserInfo.I.isTutorial [0]) {
					_tutorialObj [iii].SetActive (false);
				} else if (UserInfo.I.isTutorial [iii]) {
					_tutorialObj [iii].SetActive (false);
				} else {
					_tutorialObj [iii].SetActive (true);
				}
			} else if (iii > 1) {
				if (!UserInfo.I.isTutorial [1]) {
					_tutorialObj [iii].SetActive (false);
				} else if (UserInfo.I.isTutorial [iii]) {
					_tutorialObj [iii].SetActive (false);
				} else {
					_tutorialObj [iii].SetActive (true);
				}
			} else {
				if (UserInfo.I.isTutorial [iii]) {
					_tutorialObj [iii].SetActive (false);
				} else {
					_tutorialObj [iii].SetActive (true);
				}
			}
		}
	}

	private void OnDustbin ()
	{
		// No gold is returned for the discarded plant; the seed button was grey while it was held,
		// so it is rechecked.
		_plantsManager.HideMovablePlant ();
		EffectAudio.I.Play (SOUND_TYPE.DUSTBIN);
		CheckSeedButton ();
	}
}
