/*
 * Looks up UI strings by key in a static table whose arrays hold one string for each language,
 * picking the entry by the language fixed when the single instance is made. Korean systems get
 * Korean, any other system English. Texts with {0} are format strings for a number.
 * GetLanguageString gives "ko" or "en" for sprites that are drawn with text.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's texts in English and Korean; the language follows the system's.
/// </summary>
public class TextManager
{
	public static TextManager I = new TextManager ();

	/// <summary>
	/// Set once by the field initializer; a language change while running is not picked up.
	/// </summary>
	private LANGUAGE _language = Application.systemLanguage == SystemLanguage.Korean ? LANGUAGE.KOREAN : LANGUAGE.ENGLISH;

	/// <summary>
	/// Each array's order has to match LANGUAGE's values, since GetText indexes it with
	/// (int)_language.
	/// </summary>
	private static readonly Dictionary<string, string[]> _texts = new Dictionary<string, string[]> {
		["stage"] = new[] { "Stage", "스테이지" },
		["skill_level"] = new[] { "Lv.", "레벨" },
		["max"] = new[] { "MAX", "최대" },
		["facebook"] = new[] { "Facebook", "페이스북" },
		["facebook_ability"] = new[] { "Like our page", "페이지 좋아요" },
		["sprout_dmg"] = new[] { "Sprout", "새싹" },
		["sprout_dmg_ability"] = new[] { "Damage +{0}", "공격력 +{0}" },
		["bud_dmg"] = new[] { "Bud", "꽃봉오리" },
		["bud_dmg_ability"] = new[] { "Damage +{0}", "공격력 +{0}" },
		["flower_dmg"] = new[] { "Flower", "꽃" },
		["flower_dmg_ability"] = new[] { "Damage +{0}", "공격력 +{0}" },
		["sapling_dmg"] = new[] { "Sapling", "묘목" },
		["sapling_dmg_ability"] = new[] { "Damage +{0}", "공격력 +{0}" },
		["tree_dmg"] = new[] { "Tree", "나무" },
		["tree_dmg_ability"] = new[] { "Damage +{0}", "공격력 +{0}" },
		["appletree_dmg"] = new[] { "Apple tree", "사과나무" },
		["appletree_dmg_ability"] = new[] { "Damage +{0}", "공격력 +{0}" },
		["solarflare"] = new[] { "Solar flare", "태양 폭발" },
		["solarflare_ability"] = new[] { "{0} drops burst", "물방울 {0}개 폭발" },
		["start_gold"] = new[] { "Start gold", "시작 골드" },
		["start_gold_ability"] = new[] { "Start with {0} gold", "시작 골드 {0}" },
		["plus_gold"] = new[] { "Extra gold", "추가 골드" },
		["plus_gold_ability"] = new[] { "+1 gold every {0} stages", "{0} 스테이지마다 골드 +1" },
		["water_weak"] = new[] { "Weak water", "약한 물방울" },
		["water_weak_ability"] = new[] { "Drop health -{0}%", "물방울 체력 -{0}%" },
		["boss_weak"] = new[] { "Weak boss", "약한 보스" },
		["boss_weak_ability"] = new[] { "Boss health -{0}%", "보스 체력 -{0}%" },
		["gold_seed"] = new[] { "Gold seeds", "황금 씨앗" },
		["gold_seed_ability"] = new[] { "Seeds won +{0}%", "획득 씨앗 +{0}%" },
		["explain_msg0"] = new[] { "Buy a seed with gold.", "골드로 씨앗을 사세요." },
		["explain_msg1"] = new[] { "Touch the seed to turn it, touch a cell to plant it.", "씨앗을 눌러 돌리고, 칸을 눌러 심으세요." },
		["explain_msg2"] = new[] { "Three alike merge into the next plant.", "같은 식물 셋이 모이면 다음 식물이 됩니다." },
		["explain_msg3"] = new[] { "Plants shoot the falling water.", "식물이 떨어진 물방울을 쏩니다." },
		["explain_msg4"] = new[] { "Scissors cut a plant; the solar flare bursts drops.", "가위는 식물을 자르고, 태양 폭발은 물방울을 터뜨립니다." },
		["explain_msg5"] = new[] { "At 50 drops the game is over.", "물방울이 50개가 되면 게임 오버입니다." },
		["guide_msg0"] = new[] { "How plants merge", "식물 합치기" },
		["guide_msg1"] = new[] { "How to play", "게임 방법" },
		["water_warning"] = new[] { "Too much water!", "물이 넘치려고 해요!" },
	};

	public static string GetText (string key)
	{
		// An unknown key throws KeyNotFoundException; AlarmLine passes the alarm type's lowercased
		// name, so WATER_WARNING finds "water_warning".
		return _texts [key] [(int)I._language];
	}

	/// <summary>
	/// The suffix of the sprites drawn with text.
	/// </summary>
	public string GetLanguageString ()
	{
		return _language == LANGUAGE.KOREAN ? "ko" : "en";
	}
}
