/*
 * Checks the planting field through the running scene. Each test begins a fresh player's game with
 * Play.StartGame, acts only by pressing buttons and letting time pass, then reads what the screen
 * shows or fields of the shown components. A cell index is width + height * 5, so cell 12 is
 * column 2, row 2. Clip gives the name of the animation a plant plays, which shows its kind and
 * whether it attacks.
 */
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
		// With no START_GOLD levels there is no gold, so a seed at price 2 can't be bought.
		Play.StartGame (0);
		Assert.EndsWith ("is disabled", Player.Press ("OnSeed"));

		Play.StartGame ();
		Play.Put (0, 0);
		int gold = Play.Gold ();
		Player.Press ("OnSeed");
		Assert.Equal (gold - 2, Play.Gold ());
		// A second seed is refused while a piece is still held.
		Assert.EndsWith ("is disabled", Player.Press ("OnSeed"));
		Player.Press ("OnDustbin");
		MovablePlant piece = Play.Piece (2);
		int[] kinds = piece._type.ToArray ();
		Player.Press ("Reverse");
		Assert.Equal (new[] { kinds [1], kinds [0] }, piece._type);

		// Touching cell 24 and then the taken cell 0 leaves just the sprout on cell 0; only cell
		// 12 takes the piece.
		Player.Press ("OnTouch", 24);
		Player.Press ("OnTouch", 0);
		Assert.Single (Play.Shown<Plant> ());
		Player.Press ("OnTouch", 12);
		Assert.Empty (Play.Shown<MovablePlant> ());
		Assert.Equal ("set_plant", Play.Audio ("effect").clip.name);
		Plant[] plants = Play.Shown<Plant> ();
		// The piece's first entry, kinds[1] after the reverse, lands on the touched cell 12.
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
		// The third kind-0 plant makes cells 0 to 2 merge into kind 1 on cell 2, which then joins
		// cells 3 and 8 in a second merge into one flower on cell 2.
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
		// The held piece is made kind 5 so that cells 20, 21 and 22 hold three alike; this
		// level-up pays 10 gold and leaves only the flower and the sprout.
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

	[Fact]
	public void PlantsShootTheFrontDropUntilItBurstsAndTheLabelShowsTheFieldsDamage ()
	{
		Play.StartGame ();
		Play.Put (0, 0);
		Assert.Equal ("1", Play.Value ("hud/damage"));
		Player.Wait (0.1f);
		Assert.Equal ("9", Play.Value ("drop(Clone)/health"));
		Assert.Equal ("sprout_attack", Clip (Play.Shown<Plant> () [0]));
		// Only the front drop is shot: it falls below 9 while the second still has 10.
		Player.Wait (1f);
		Play.Until (() => Play.Value ("water_count") == "02/50");
		Water[] drops = Play.Shown<Water> ();
		Assert.True (int.Parse (drops [0]._healthText.text) < 9);
		Assert.Equal ("10", drops [1]._healthText.text);

		// A kind-3 plant lifts the field's damage from 1 to 28 and bursts the front drop at once;
		// the drop left moves to index 0, so its x is -270 + 0 * 60.
		Play.Put (24, 3);
		Assert.Equal ("28", Play.Value ("hud/damage"));
		Assert.Equal ("01/50", Play.Value ("water_count"));
		Assert.Equal (-270f, Play.Shown<Water> () [0].transform.localPosition.x);
		Play.Until (() => Play.Value ("water_count") == "00/50", 2.5f);
	}

	[Fact]
	public void ScissorsCutOnePlantTheDustbinThrowsThePieceAndSpeedDoubles ()
	{
		Play.StartGame ();
		Assert.Equal ("btn_grey", Play.Value ("hud/scissors"));
		Play.Put (0, 0);
		Play.Put (1, 1);
		int gold = Play.Gold ();
		// Scissors cost 3, block buying a seed while held and cut one plant only, so touching cell
		// 0 afterwards keeps it.
		Player.Press ("OnScissors");
		Assert.Equal (gold - 3, Play.Gold ());
		Assert.EndsWith ("is disabled", Player.Press ("OnSeed"));
		Player.Press ("OnTouch", 1);
		Assert.Equal ("remove_plant", Play.Audio ("effect").clip.name);
		Assert.Equal ("1", Play.Value ("hud/damage"));
		Player.Wait (0.6f);
		Assert.Equal (0, Assert.Single (Play.Shown<Plant> ())._type);
		Assert.Equal ("btn_yellow", Play.Value ("hud/seed"));
		Player.Press ("OnTouch", 0);
		Assert.Single (Play.Shown<Plant> ());

		Player.Press ("OnSeed");
		Player.Press ("OnDustbin");
		Assert.Empty (Play.Shown<MovablePlant> ());
		Assert.Equal ("dustbin", Play.Audio ("effect").clip.name);
		Assert.Equal ("btn_yellow", Play.Value ("hud/seed"));

		float fps = Play.Shown<Plant> () [0].GetComponent<tk2dSpriteAnimator> ().ClipFps;
		Player.Press ("OnSpeed");
		Assert.Equal ("speed2", Play.Value ("hud/speed"));
		Assert.Equal (fps * 2, Play.Shown<Plant> () [0].GetComponent<tk2dSpriteAnimator> ().ClipFps);
		string time = Play.Value ("hud/time");
		// At double speed one second of waiting takes 2 off the clock.
		Player.Wait (1f);
		Assert.Equal (int.Parse (time) - 2, int.Parse (Play.Value ("hud/time")));
		Player.Press ("OnSpeed");
		Assert.Equal ("speed1", Play.Value ("hud/speed"));
	}

	[Fact]
	public void TutorialStepsShowAndHideInOrderAndStayDone ()
	{
		Play.StartGame ();
		string[] steps = { "tutorial_seed_button", "tutorial_crop_plants", "tutorial_help_button", "tutorial_scissors_button", "tutorial_solar_flare_button" };
		System.Func<string[]> shown = () => steps.Where (s => Play.Value ("hud/" + s) != null).ToArray ();
		Assert.Equal (new[] { steps [0] }, shown ());
		Player.Press ("OnHelp");
		Player.Press ("OnClose");
		Player.Press ("OnResume");
		Player.Press ("OnSeed");
		Assert.Equal (new[] { steps [1] }, shown ());
		Player.Press ("OnTouch", 12);
		Assert.Equal (steps.Skip (2), shown ());
		Player.Press ("OnHelp");
		Assert.Equal (steps.Skip (3), shown ());

		// Steps already done stay hidden after a restart.
		Player.Start ();
		Player.Press ("OnStart");
		Assert.Equal (steps.Skip (3), shown ());
	}
}
