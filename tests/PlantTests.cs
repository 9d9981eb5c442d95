using System.Linq;
using Xunit;

public class PlantTests
{
	static string Clip (Plant plant)
	{
		return plant.GetComponent<tk2dSpriteAnimator> ().CurrentClip.name;
	}

	[Fact]
	public void ASeedIsBoughtTurnedAndPlacedOnlyOnFreeCellsInsideTheField ()
	{
		Play.StartGame (0);
		Assert.EndsWith ("is disabled", Player.Press ("OnSeed"));

		Play.StartGame ();
		Play.Put (0, 0);
		int gold = Play.Gold ();
		Player.Press ("OnSeed");
		Assert.Equal (gold - 2, Play.Gold ());
		Assert.EndsWith ("is disabled", Player.Press ("OnSeed"));
		Player.Press ("OnDustbin");
		MovablePlant piece = Play.Piece (2);
		int[] kinds = piece._type.ToArray ();
		Player.Press ("Reverse");
		Assert.Equal (new[] { kinds [1], kinds [0] }, piece._type);

		Player.Press ("OnTouch", 24);
		Player.Press ("OnTouch", 0);
		Assert.Single (Play.Shown<Plant> ());
		Player.Press ("OnTouch", 12);
		Assert.Empty (Play.Shown<MovablePlant> ());
		Assert.Equal ("set_plant", Play.Audio ("effect").clip.name);
		Plant[] plants = Play.Shown<Plant> ();
		Assert.Equal (new[] { 0, kinds [1], kinds [0] }, plants.Select (p => p._type));
		Assert.Equal (12, plants [1]._width + plants [1]._height * 5);
		Assert.StartsWith (((PLANT_TYPE)kinds [0]).ToString ().ToLower () + "_", Clip (plants [2]));
		Assert.Equal ("btn_yellow", Play.Value ("hud/seed"));
	}

	[Fact]
	public void ThreeAlikeMergeIntoTheNextKindInChainsAndThreeAppleTreesLevelUp ()
	{
		Play.StartGame ();
		Play.Put (0, 0);
		Play.Put (1, 0);
		Play.Put (3, 1);
		Play.Put (8, 1);
		Assert.Equal (4, Play.Shown<Plant> ().Length);
		Play.Put (2, 0);
		Assert.Equal ("merged", Play.Audio ("effect").clip.name);
		Player.Wait (1.1f);
		Plant flower = Assert.Single (Play.Shown<Plant> ());
		Assert.Equal ((int)PLANT_TYPE.FLOWER, flower._type);
		Assert.Equal (2, flower._width);
		Assert.StartsWith ("flower_", Clip (flower));
		Assert.NotNull (Play.Value ("plant(Clone)/merge"));

		Play.Put (10, 0);
		Player.Wait (0.1f);
		Assert.StartsWith ("sprout_", Clip (Play.Shown<Plant> ().First (p => p._width == 0)));
		Play.Put (20, 5);
		Play.Put (21, 5);
		Play.Piece (1)._type [0] = 5;
		int gold = Play.Gold ();
		Player.Press ("OnTouch", 22);
		Assert.Equal ("level_up", Play.Audio ("effect").clip.name);
		Player.Wait (1.1f);
		Assert.Equal (2, Play.Shown<Plant> ().Length);
		Assert.Equal ("Lv. 1", Play.Value ("hud/level").Replace (TextManager.GetText ("skill_level"), "Lv."));
		Assert.Equal ("(+20%)", Play.Value ("hud/percent"));
		Assert.Equal (gold + 10, Play.Gold ());
		Assert.Equal ("12", Play.Value ("hud/damage"));
		Assert.NotNull (Play.Value ("plant(Clone)/power_up"));
		Assert.Contains ("level_1", NativeCall_GameCenter.I.unlocked);
	}
}
