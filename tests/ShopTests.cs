/*
 * Checks the shop, where levels are bought with gold seeds, and what a bought level changes in the
 * next game. OpenShop starts as a new player holding the given seeds. Row picks an AttributeBox by
 * ATTRIBUTE_TYPE, taking the 13 shown rows to be in enum order.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	static AttributeBox Row (ATTRIBUTE_TYPE type)
	{
		return Play.Shown<AttributeBox> () [(int)type];
	}

	static void OpenShop (int goldSeed)
	{
		Play.NewPlayer ();
		UserInfo.I.goldSeed = new EncodeInt (goldSeed);
		Player.Press ("OnShop");
	}

	[Fact]
	public void TheShopShowsItsRowsAndSellsLevelsForTheirPriceUpToTheMax ()
	{
		OpenShop (20);
		Assert.Equal ("20", Play.Value ("shop/gold_seed"));
		Assert.Equal (13, Play.Shown<AttributeBox> ().Length);
		AttributeBox flare = Row (ATTRIBUTE_TYPE.SOLARFLARE);
		Assert.Equal ("list_bg", flare._bgSprite.spriteName);
		Assert.Equal (TextManager.GetText ("solarflare"), flare._nameText.text);
		Assert.Equal (TextManager.GetText ("skill_level") + "0", flare._levelText.text);
		Assert.Equal ("5", flare._priceText.text);
		Assert.Equal ("list_bg_fb", Row (ATTRIBUTE_TYPE.FACEBOOK)._bgSprite.spriteName);
		Assert.False (Row (ATTRIBUTE_TYPE.FACEBOOK)._upgradeObj.activeSelf);

		// A first SPROUT_DMG level costs 1 seed, 20 to 19, and the next shows price 2.
		Player.Press ("OnUpgrade", (int)ATTRIBUTE_TYPE.SPROUT_DMG);
		Assert.Equal ("19", Play.Value ("shop/gold_seed"));
		Assert.Equal ("2", Row (ATTRIBUTE_TYPE.SPROUT_DMG)._priceText.text);
		Assert.Equal (string.Format (TextManager.GetText ("sprout_dmg_ability"), 1), Row (ATTRIBUTE_TYPE.SPROUT_DMG)._abilityText.text);
		Player.Press ("OnUpgrade", (int)ATTRIBUTE_TYPE.SAPLING_DMG);
		Assert.Equal ("7", Row (ATTRIBUTE_TYPE.SAPLING_DMG)._priceText.text);
		// The sapling and apple tree levels take 15 more, leaving 4, too few for the next apple
		// tree level, so its button greys.
		Player.Press ("OnUpgrade", (int)ATTRIBUTE_TYPE.APPLETREE_DMG);
		Assert.Equal ("4", Play.Value ("shop/gold_seed"));
		Assert.EndsWith ("is disabled", Player.Press ("OnUpgrade", (int)ATTRIBUTE_TYPE.APPLETREE_DMG));
		Assert.Equal ("btn_grey", Row (ATTRIBUTE_TYPE.APPLETREE_DMG)._buttonSprite.spriteName);

		Application.openedURL.Clear ();
		// The FACEBOOK row opens one link on its first press and then is disabled.
		Player.Press ("OnUpgrade", (int)ATTRIBUTE_TYPE.FACEBOOK);
		Assert.EndsWith ("is disabled", Player.Press ("OnUpgrade", (int)ATTRIBUTE_TYPE.FACEBOOK));
		Assert.Single (Application.openedURL);
		// Ten WATER_WEAK levels reach the max, shown once SetInfo redraws the row.
		UserInfo.I.attribute [(int)ATTRIBUTE_TYPE.WATER_WEAK] += 10;
		Row (ATTRIBUTE_TYPE.WATER_WEAK).SetInfo ((int)ATTRIBUTE_TYPE.WATER_WEAK);
		Assert.Equal (TextManager.GetText ("max"), Row (ATTRIBUTE_TYPE.WATER_WEAK)._addText.text);
		Assert.Equal ("btn_grey", Row (ATTRIBUTE_TYPE.WATER_WEAK)._buttonSprite.spriteName);

		Player.Press ("OnBack");
		Assert.Null (Play.Value ("shop/gold_seed"));
		// After a restart the 4 seeds left and the four bought levels come back from the save.
		Player.Start ();
		Assert.Equal (4, UserInfo.I.goldSeed.GetValue ());
		Assert.Equal (new[] { 1, 1, 0, 0, 1, 0, 1 }, UserInfo.I.attribute.Take (7).Select (a => a.GetValue ()));
		Player.Press ("OnShop");
		Assert.Equal ("back", Player.Run ("back"));
		Assert.Null (Play.Value ("shop/gold_seed"));
	}

	[Fact]
	public void ABoughtLevelChangesTheNextGame ()
	{
		OpenShop (60);
		for (int iii = 0; iii < 5; iii++) {
			Player.Press ("OnUpgrade", (int)ATTRIBUTE_TYPE.WATER_WEAK);
		}
		Player.Press ("OnUpgrade", (int)ATTRIBUTE_TYPE.START_GOLD);
		Player.Press ("OnUpgrade", (int)ATTRIBUTE_TYPE.START_GOLD);
		Player.Press ("OnUpgrade", (int)ATTRIBUTE_TYPE.SPROUT_DMG);
		Player.Press ("OnBack");
		Player.Press ("OnStart");
		Player.Wait (3.2f);
		// Two START_GOLD levels give 10 gold, 5 each; five WATER_WEAK levels cut a drop's 10
		// health by at least a tenth, shown rounded up as 9.
		Assert.Equal (10, Play.Gold ());
		Assert.Equal ("9", Play.Value ("drop(Clone)/health"));
		Player.Press ("OnSeed");
		MovablePlant piece = Play.Shown<MovablePlant> () [0];
		piece._type [0] = 0;
		Player.Press ("OnTouch", 12);
		// One SPROUT_DMG level makes a sprout hit for 2.
		Assert.Equal (2, Play.Shown<Plant> () [0]._damage);
	}

	[Fact]
	public void TheHelpPopupShowsItsRowsTurnsPagesAndClosesBackToThePause ()
	{
		Play.StartGame ();
		Player.Press ("OnHelp");
		Assert.Equal (6, Play.Shown<CombineBox> ().Length);
		Assert.Empty (Play.Shown<ExplainBox> ());
		Assert.Equal (TextManager.GetText ("guide_msg0"), Play.Value ("help/message"));
		Assert.Equal ("level_up", Play.Shown<CombineBox> () [5].combineSprite.spriteName);
		// The second page swaps the six combine rows for six explain rows.
		Player.Press ("OnNext", 1);
		Assert.Empty (Play.Shown<CombineBox> ());
		Assert.Equal (6, Play.Shown<ExplainBox> ().Length);
		Assert.Equal (TextManager.GetText ("explain_msg5"), Play.Shown<ExplainBox> () [5]._explainText.text);
		Assert.Equal (TextManager.GetText ("guide_msg1"), Play.Value ("help/message"));
		Player.Press ("OnClose");
		Assert.Null (Play.Value ("help/message"));
		Assert.NotNull (Play.Value ("pause/music"));
	}
}
