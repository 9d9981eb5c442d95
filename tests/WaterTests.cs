/*
 * Checks the falling drops, the gold and achievements of stages, the solar flare and the end of a
 * game at 50 drops. The health numbers follow Water.SetInfo, with a normal drop at 10 on the first
 * stage.
 */
using System.Linq;
using Xunit;

public class WaterTests
{
	[Fact]
	public void DropsFallInOrderAndEachStageGivesGoldAndUnlocksMissions ()
	{
		Play.StartGame (0, ATTRIBUTE_TYPE.PLUS_GOLD, 8);
		Player.Wait (1.5f);
		Assert.Equal ("01/50", Play.Value ("water_count"));
		Assert.Equal ("24", Play.Value ("hud/time"));
		Play.Until (() => Play.Value ("water_count") == "08/50");
		Player.Wait (8f);
		Assert.Equal ("08/50", Play.Value ("water_count"));
		// Eight drops make a stage and the last is a miniboss; its 40 is 10 times a miniboss rate
		// of 4, and each drop sits 60 to the right of the one before.
		Assert.Equal ("water_miniboss", Play.Shown<Water> () [7]._sprite.spriteName);
		Assert.Equal (Enumerable.Range (0, 8).Select (i => -270f + i * 60), Play.Shown<Water> ().Select (w => w.transform.localPosition.x));
		Assert.Equal ("40", Play.Shown<Water> () [7]._healthText.text);

		Play.Until (() => Play.Value ("hud/stage").EndsWith (" 2"));
		Assert.Equal (11, Play.Gold ());
		Play.Until (() => Play.Value ("hud/stage").EndsWith (" 3"));
		Assert.Equal (21, Play.Gold ());
		// The first drop of the second stage has 15, so each stage adds 5 health.
		Assert.Equal ("15", Play.Shown<Water> () [8]._healthText.text);
		Assert.Empty (NativeCall_GameCenter.I.unlocked);
		Play.Until (() => Play.Value ("hud/stage").EndsWith (" 6"));
		Assert.Equal (new[] { "stage_5" }, NativeCall_GameCenter.I.unlocked);
		Assert.Equal (1, UserInfo.I.missionState [(int)MISSION_TYPE.STAGE].GetValue ());
		// Drop 39 ends the fifth stage, which makes it a boss: (10 + 5 * 4) * 10 = 300.
		Assert.Equal ("water_boss", Play.Shown<Water> () [39]._sprite.spriteName);
		Assert.Equal ("300", Play.Shown<Water> () [39]._healthText.text);
	}

	[Fact]
	public void TheSolarFlareBurstsAsManyNormalDropsAsItsLevelForARisingPrice ()
	{
		Play.StartGame (40, ATTRIBUTE_TYPE.SOLARFLARE, 2);
		Play.Until (() => Play.Value ("water_count") == "03/50");
		Player.Press ("OnSolarFlare");
		// The flare costs 5 of the 200 gold, the next costs 6, and level 2 bursts two of the three
		// drops.
		Assert.Equal (195, Play.Gold ());
		Assert.Equal ("6", Play.Value ("solar_flare/price"));
		Assert.Equal ("btn_grey", Play.Value ("hud/solar_flare"));
		Assert.NotNull (Play.Value ("solar_flare/sun"));
		Play.Until (() => Play.Value ("hud/solar_flare") == "btn_yellow", 2f);
		Assert.Equal ("01/50", Play.Value ("water_count"));
		Assert.Equal ("solar_flare", Play.Audio ("effect").clip.name);
	}

	[Fact]
	public void AtFiftyDropsTheResultShowsTheSeedsWonWhichTheShopThenHas ()
	{
		Play.StartGame (0, ATTRIBUTE_TYPE.GOLD_SEED, 1);
		Player.Press ("OnSpeed");
		Play.Until (() => Play.Value ("result/stage") != null);
		Assert.Equal ("50/50", Play.Value ("water_count"));
		Assert.True (GameSetting.I.isGameOver);
		Assert.Equal ("Stage 7", Play.Value ("result/stage").Replace (TextManager.GetText ("stage"), "Stage"));
		Assert.Equal ("33", Play.Value ("gold_seed/count"));

		Player.Press ("OnReStart");
		Player.Wait (0.3f);
		Assert.Null (Play.Value ("result/stage"));
		Assert.False (GameSetting.I.isGameOver);
		Assert.Equal ("00/50", Play.Value ("water_count"));
		Assert.Equal ("speed1", Play.Value ("hud/speed"));
		Assert.Equal ("3", Play.Value ("ready/count"));

		Player.Press ("OnPause");
		Player.Press ("OnResult");
		// A restarted game's result shows 0 seeds, while the 33 won before are in the shop.
		Assert.Equal ("0", Play.Value ("gold_seed/count"));
		Player.Press ("OnExit");
		Player.Press ("OnShop");
		Assert.Equal ("33", Play.Value ("shop/gold_seed"));
	}
}
