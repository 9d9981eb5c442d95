/*
 * Fills one row of the upgrade list for the attribute at a given index. SetInfo reads the player's
 * level plus that attribute's ability, price and cap, then sets texts, sprites, button state and
 * the row's position. GetPrice uses the index that SetInfo stored, so SetInfo must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttributeBox : MonoBehaviour {

	public tk2dSlicedSprite _bgSprite;
	public tk2dButton _button;
	public tk2dSprite _buttonSprite;
	public GameObject _facebookObj;
	public GameObject _upgradeObj;
	
	public tk2dSprite _iconSprite;
	public Text _priceText;
	public Text _addText;
	public Text _levelText;
	public Text _nameText;
	public Text _abilityText;
	
	
	private int _index;
	
	/// <summary>
	/// The index is both the button's message argument and the ATTRIBUTE_TYPE value. The lowercased
	/// enum name is the text key, the base of the "_ability" key and the icon sprite suffix.
	/// </summary>
	public void SetInfo(int index) {
		_index = index;
		_button.messageIndex = _index;
		
		ATTRIBUTE_TYPE type = (ATTRIBUTE_TYPE)_index;
		
		int level = UserInfo.I.attribute[_index].GetValue();
		int ability = GameInfo.I.attributeInfo[_index].ability.GetValue();
		int cLevel = GameInfo.I.attributeInfo[_index].maxUpgrade.GetValue();
		string name = type.ToString().ToLower();
		
		// The Facebook entry shows the social-page layout instead of a price and level.
		if (type == ATTRIBUTE_TYPE.FACEBOOK) {
			//페이스 북이면,
			if (level >= cLevel) {
				_buttonSprite.SetSprite("btn_grey");
				_button.enabled = false;
			}
			else {
				_buttonSprite.SetSprite("btn_yellow");
			}
			_bgSprite.SetSprite("list_bg_fb");
			_facebookObj.SetActive(true);
			_upgradeObj.SetActive(false);
						
			_levelText.text = "<color=#ffffffff>" + TextManager.GetText(name) + "</color>";
			_abilityText.GetComponent<Outline>().effectColor = _outGlow;
			_abilityText.text = string.Format(TextManager.GetText(name + "_ability"), ability);
			
		}
		else {
			int price = GetPrice(level);
			
			// A negative cap skips this branch, so such an attribute is never shown as maxed.
			if (cLevel >= 0 && level >= cLevel) {
				_buttonSprite.SetSprite("btn_grey");
				_button.enabled = false;
				_levelText.text = TextManager.GetText("skill_level") + TextManager.GetText("max");
				_priceText.text = "0";
				_addText.text = TextManager.GetText("max");
			}
			else {
				if (UserInfo.I.goldSeed.GetValue() < price) {
					_buttonSprite.SetSprite("btn_grey");
					_button.enabled = false;
				}
				_levelText.text = TextManager.GetText("skill_level") + level;
				_priceText.text = GameSetting.I.GetCommaNum(price);
				_addText.text = "+" + GameSetting.I.GetCommaNum(Mathf.Abs(ability));
			}
			
		
			_nameText.text = TextManager.GetText(name);
			if (type == ATTRIBUTE_TYPE.PLUS_GOLD) {
				if (level == 0) {
					_abilityText.text = string.Format(TextManager.GetText(name + "_ability"), "0");
				}
				else {
					// Shows the stage gold base plus ability per level; for example base 100,
					// ability 5 and level 3 give 115.
					_abilityText.text = string.Format(TextManager.GetText(name + "_ability"), GameSetting.I.GetCommaNum(GameInfo.I.stageInfo.additionalGoldStage.GetValue() + (ability * level)));
				}
			}
			else {
				_abilityText.text = string.Format(TextManager.GetText(name + "_ability"), GameSetting.I.GetCommaNum(ability * level));
			}
		}
		_iconSprite.SetSprite("icon_" + name);
		
		// Rows stack 124 units apart from y 448: index 0 sits at 448 and index 2 at 200.
		transform.localPosition = new Vector3(0, 448-124*_index, -1);
	
	}
	
	public int GetPrice(int level) {
		int addPrc = GameInfo.I.attributeInfo[_index].addPrice.GetValue();
		int price = GameInfo.I.attributeInfo[_index].price.GetValue();
		
		float p;
		
		// Zero means a linear cost of price × (level + 1), so price 100 at level 2 costs 300.
		// Otherwise addPrice is a percent growth factor: 150 gives 100 × 1.5² = 225 at level 2.
		// Level 0 costs the base price either way, and the int cast truncates.
		if (addPrc == 0) {
			p = price * (level + 1);
		}
		else {
			float add = addPrc / 100.0f;
			p = price * Mathf.Pow(add, level);
		}
		
		return (int)p;
	}
	
	private Color _outGlow = new Color(0.0862f, 0.145f, 0.2666f, 1);
}
