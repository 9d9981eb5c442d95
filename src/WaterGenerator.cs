/*
 * Spawns pooled water drops from a tap at timed intervals and advances stages on a timer. It
 * counts live drops against the game-over limit and reports counts, stages, game over and
 * solar-flare end through the delegate. FastInit must create the counters before Update first runs
 * after Init; Release recreates them. Each drop gets the Storage callback and calls it to return
 * itself, which renumbers the survivors. Attack always hits the first enabled drop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaterGenerator : MonoBehaviour {
	
	public SolarFlare solarFlare;
	public GameObject waterPrefab;
	public GameObject tap;
	
	/// <summary>
	/// Gates Update: Init sets it and Release clears it.
	/// </summary>
	private bool _isInitialize = false;
	private Storage<Water> _waterStorage = new Storage<Water>();
	
	/// <summary>
	/// Time of the last spawn. It is reset to zero in Init, so the first interval is measured from
	/// zero rather than from the stage start.
	/// </summary>
	private float _curGenTime = 0.0f;
	private EncodeInt _stage;
	/// <summary>
	/// Drops spawned in the current stage. The stage timer resets it, and waterGenNum caps it.
	/// </summary>
	private int _genCount;
	/// <summary>
	/// Live drops: it rises on spawn and falls in Storage, and it bounds every GetEnableItem loop.
	/// </summary>
	private EncodeInt _waterCount;
	
	private WaterGeneratorDelegate _waterGeneratorDelegate;
	
	public float _stageStartTime {
		get;
		set;
	}
	
	private bool _isSolarFlare = false;
	private bool _isWarning = false;
	
	public void FastInit() {
		_waterCount = new EncodeInt();
		_stage = new EncodeInt();
	}
	
	public void Init(WaterGeneratorDelegate waterGeneratorDelegate) {
		_waterGeneratorDelegate = waterGeneratorDelegate;
		
		// A pool of 50, with WaterInit as each item's setup.
		_waterStorage.Init(waterPrefab, 50, WaterInit);
		_stageStartTime = TimeManager.I.time;
		
		_curGenTime = 0.0f;
		_isInitialize = true;
	}
	
	public void Release() {
		_isInitialize = false;
		_isSolarFlare = false;
		_isWarning = false;
		BgmAudio.I.SetPitch(1.0f);
		_genCount = 0;
		_waterCount = new EncodeInt();
		_stage = new EncodeInt();
		
		solarFlare.Hide();
		// The pool is emptied only at the end of the frame, through the coroutine.
		StartCoroutine(Clear());
	}
	
	IEnumerator Clear() {
		yield return new WaitForEndOfFrame();
		_waterStorage.Clear();
	}
	
	// Update is called once per frame
	void Update () {
		if (!_isInitialize) {
			return;
		}
		
		CheckNextStage();
		CheckNextWater();
	}
	
	void CheckNextStage() {
		if (_waterCount.GetValue() >= GameInfo.I.stageInfo.gameOverCount.GetValue()) {
			return;
		}
		
		// With stageTime 30 and a start at 10, the stage advances once the time reaches 40.
		if (TimeManager.I.time - _stageStartTime >= GameInfo.I.stageInfo.stageTime.GetValue()) {
			EffectAudio.I.Play(SOUND_TYPE.STAGE_START);
			_stage += 1;
			_stageStartTime = TimeManager.I.time;
			_genCount = 0;
			_waterGeneratorDelegate.OnNextStage(_stage.GetValue());
		}
	}
	
	void CheckNextWater() {
		if (_waterCount.GetValue() >= GameInfo.I.stageInfo.gameOverCount.GetValue()) {
			return;
		}
		
		if (_genCount >= GameInfo.I.stageInfo.waterGenNum.GetValue()) {
			return;
		}
		
		if (TimeManager.I.time - _curGenTime >= GameInfo.I.stageInfo.waterGenTime.GetValue()) {
			tap.transform.localEulerAngles += new Vector3(0,0,10);
			_curGenTime = TimeManager.I.time;
			Water water = _waterStorage.Get();
			// Passes the stage, the slot the drop takes (the count before it rises) and its spawn
			// order within the stage.
			water.SetInfo(_stage.GetValue(), _waterCount.GetValue(), _genCount);
			_waterCount += 1;
			_genCount++;
			_waterGeneratorDelegate.OnWaterCount(_waterCount.GetValue());
			// The equality fires OnGameOver once. After that, both checks return early.
			if (_waterCount.GetValue() == GameInfo.I.stageInfo.gameOverCount.GetValue()) {
				//게임 오버 상황.
				_waterGeneratorDelegate.OnGameOver();
			}
			
			if (!_isWarning) {
				// At 40 live drops the music speeds up. Storage restores it once the count falls
				// below 40.
				if (_waterCount.GetValue() >= 40) {
					BgmAudio.I.SetPitch(1.5f);
					AlarmLine.I.View(ALARM_TYPE.WATER_WARNING, 2.0f); //물 떨어질 위험 알림.	
					_isWarning = true;
				}
			}
		}
	}
	
	void WaterInit(Water water) {
		water.Init(Storage);
	}
	
	/// <summary>
	/// After a drop is returned, the remaining live drops are renumbered 0 to count−1. For example,
	/// if one of five goes, the other four take 0 to 3.
	/// </summary>
	void Storage(Water water) {
		_waterStorage.Store(water);
		_waterCount -= 1;
		
		//리스트 다시 세팅.
		for (int i=0; i<_waterCount.GetValue( ); ++i) {
			_waterStorage.GetEnableItem(i).SetTargetIndex(i);
		}
		
		_waterGeneratorDelegate.OnWaterCount(_waterCount.GetValue());
		
		if (_isWarning) {
			if (_waterCount.GetValue() < 40) {
				BgmAudio.I.SetPitch(1.0f);
				_isWarning = false;
			}
		}
	}
	
	/// <summary>
	/// 평타를 맞을 수 있는 물방울이 있으면 true를 반환. 없으면 false.
	/// </summary>
	public bool CheckWater() {
		return _waterCount.GetValue() != 0;
	}
	
	/// <summary>
	/// 폭발 받을 수 있는 노멀 타입 물방울이 있으면 true를 반환. 없으면 false.
	/// </summary>
	public bool CheckNormal() {
		for (int i=0; i<_waterCount.GetValue(); ++i) {
			if (_waterStorage.GetEnableItem(i)._type == WATER_TYPE.NORMAL) {
				return true;
			}
		}
		return false;
	}
	
	public void Attack(float damage) {
		// Does nothing with no drops, or with more than the game-over count.
		if (_waterCount.GetValue( ) == 0 || _waterCount.GetValue( ) > GameInfo.I.stageInfo.gameOverCount.GetValue( )) {
			//맞을 물방울이 없으면 종료.
			//게임오버 카운트 보다 큰 상황에서도 종료.
			return;
		}
		//가장 빨리 생성된
		_waterStorage.GetEnableItem(0).Damage(damage);
	}	
	
	public void SetSolarFlare() {
		solarFlare.View(OnSolarFlareEnd);
		_isSolarFlare = true;
	}
	public bool GetSolarFlare() {
		return _isSolarFlare;
	}
	
	void OnSolarFlareEnd() {
		// This early return leaves _isSolarFlare set and does not notify the delegate.
		if (_waterCount.GetValue() >= GameInfo.I.stageInfo.gameOverCount.GetValue()) {
			//게임오버 카운트 보다 큰 상황에서도 종료.
			return;
		}
		
		List<Water> spot = new List<Water>();
		
		for (int i=0; i<_waterCount.GetValue();  ++i) {
			if (_waterStorage.GetEnableItem(i)._type == WATER_TYPE.NORMAL) {
				//일반적인 물이면 추가.
				spot.Add(_waterStorage.GetEnableItem(i));
			}
		}
		
		// The SOLARFLARE ability is how many normal drops get a spotlight.
		int num = AttributeManager.I.GetAbility(ATTRIBUTE_TYPE.SOLARFLARE);
		
		// If the candidates are no more than num, every one is lit. Otherwise num distinct ones
		// are drawn: with five normals and num 2, two random drops are lit, each removed after its
		// pick so none repeats.
		if (spot.Count <= num) {
			//물이 둘 중 큰 것 보다 작을경우 모두 스팟라이트.
			for (int i=0; i<spot.Count; ++i) {
				spot[i].SetSpotLight();
			}
			spot.Clear();
			spot = null;
		}
		else {
			for (int i=0; i!=num; ++i) {
				int idx = Random.Range(0, spot.Count);
				Water water = spot[idx];
				water.SetSpotLight();
				spot.Remove(water);
			}
			spot.Clear();
			spot = null;
		}
		_isSolarFlare = false;
		_waterGeneratorDelegate.OnSolarFlareEnd();
	}
	
	Water GetRandomWater() {
		int count = _waterCount.GetValue();
		// Random.Range with ints excludes the upper bound, so the index stays inside the live
		// drops.
		int idx = Random.Range(0, count);
		return _waterStorage.GetEnableItem(idx);
	}
	
	public int GetStage() {
		return _stage.GetValue();
	}
}
