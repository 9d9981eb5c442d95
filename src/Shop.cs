using UnityEngine;
using System.Collections.Generic;

public class Shop : MonoBehaviour, POPUP {
	public GameObject _boxPrefab;
	public TextMesh _goldSeedText;
		
	private List<AttributeBox> _boxList;
	
	public void Init() {
		PopupManager.I.AddPopup(this);
		gameObject.SetActive(true);
		_goldSeedText.text = GameSetting.I.GetCommaNum(UserInfo.I.goldSeed.GetValue());
	}
	
	// Use this for initialization
	void Start () {
		_boxList = new List<AttributeBox>();
		// There is one box an attribute, and a box's list position equals its attribute index, which
		// OnUpgrade relies on.
		for (int i=0; i<(int)ATTRIBUTE_TYPE.COUNT; ++i) {
			GameObject obj = (GameObject) Instantiate(_boxPrefab);
			obj.transform.parent = _boxPrefab.transform.parent;
			obj.SetActive(true);
			AttributeBox box = obj.GetComponent<AttributeBox>();
			box.SetInfo(i);
			_boxList.Add(box);
		}
	}
	
	void OnBack() {
		EffectAudio.I.Play(SOUND_TYPE.BUTTON);
		PopupManager.I.RemovePopup(this);
		gameObject.SetActive(false);
	}
	
	public void ClosePopup() {
		OnBack();
	}
	
	void OnUpgrade(int index) {
		EffectAudio.I.Play(SOUND_TYPE.BUTTON);
		int level = UserInfo.I.attribute[index].GetValue();
		
		int price = _boxList[index].GetPrice(level);
		
		// The equality test means a negative cap never blocks a purchase.
		if (UserInfo.I.goldSeed.GetValue() < price || GameInfo.I.attributeInfo[index].maxUpgrade.GetValue() == level) {
			return;
		}
		
		UserInfo.I.goldSeed -= price;
		
		UserInfo.I.attribute[index] += 1;
		
		
		// Every box is refreshed because the lower gold balance changes which entries are
		// affordable.
		for (int i=0; i<_boxList.Count; ++i) {
			_boxList[i].SetInfo(i);
		}
		
		_goldSeedText.text = GameSetting.I.GetCommaNum(UserInfo.I.goldSeed.GetValue());
		
		// Buying the Facebook entry also opens the studio's social page.
		if (index == (int)ATTRIBUTE_TYPE.FACEBOOK) {
			
			Application.OpenURL("https://www.facebook.com/examplestudio/?ref=hl");
		}
		
		UserInfo.Save();
		
	}
}
