/*
 * Checks the way into and out of a game: the title, the three-second count-in before drops fall,
 * the back key at each level of popups, and that a second game after exiting starts from its
 * defaults.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartShowsTheTitleWhoseGameCountsInThenLetsTheWaterFall ()
	{
		Play.NewPlayer ();
		Assert.Equal ("btn_yellow", Play.Value ("Title(Clone)/start"));
		Assert.Equal ("title", Play.Audio ("bgm").clip.name);

		Player.Press ("OnStart");
		Assert.DoesNotContain ("Title(Clone)", Player.Show ());
		Assert.Equal ("3", Play.Value ("ready/count"));
		// At 2.5 seconds no drop has fallen yet; by 3.5 the first has.
		Player.Wait (2.5f);
		Assert.Equal ("00/50", Play.Value ("water_count"));
		Player.Wait (1f);
		Assert.Null (Play.Value ("ready/count"));
		Assert.Equal ("01/50", Play.Value ("water_count"));
	}

	[Fact]
	public void BackKeyClosesTheTopPopupElsePausesAndQuitsOnTheTitle ()
	{
		Play.StartGame ();
		Assert.Equal ("back", Player.Run ("back"));
		Assert.NotNull (Play.Value ("pause/music"));
		Assert.True (GameSetting.I.isPause);
		Player.Run ("back");
		Assert.Null (Play.Value ("pause/music"));
		Assert.False (GameSetting.I.isPause);

		Player.Press ("OnHelp");
		Player.Run ("back");
		Assert.Null (Play.Value ("help/close"));
		Assert.NotNull (Play.Value ("pause/music"));
		Player.Run ("back");
		Assert.Null (Play.Value ("pause/music"));

		Player.Press ("OnPause");
		Player.Press ("OnResult");
		Assert.Equal ("back", Player.Run ("back"));
		Assert.NotNull (Play.Value ("Title(Clone)/start"));
		Assert.Equal ("quit", Player.Run ("back"));
		Assert.True (Application.isQuit);
	}

	[Fact]
	public void ExitFromTheResultGoesToTheTitleAndASecondGameStartsClean ()
	{
		Play.StartGame ();
		Play.Put (0, 0);
		Player.Press ("OnSpeed");
		Player.Press ("OnPause");
		Player.Press ("OnResult");
		Assert.Equal ("Stage 1", Play.Value ("result/stage"));
		Player.Press ("OnExit");
		Assert.DoesNotContain ("Game(Clone)", Player.Show ());

		Player.Press ("OnStart");
		Player.Wait (3.2f);
		// The default 40 START_GOLD levels give 200 gold, 5 a level; no plant, speed or damage
		// carries over.
		Assert.Equal (200, Play.Gold ());
		Assert.Equal ("0", Play.Value ("hud/damage"));
		Assert.Equal ("speed1", Play.Value ("hud/speed"));
		Assert.Empty (Play.Shown<Plant> ());
		Assert.Equal ("01/50", Play.Value ("water_count"));
	}
}
