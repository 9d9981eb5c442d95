/*
 * Checks the sound switches, the save file and the crowded-row alarm by driving the scene as a
 * player would. Player.Start restarts the program, so what shows after it was kept in the save.
 * Mute switch 0 is the music and 1 the sound effects.
 */
using Xunit;

public class ServiceTests
{
	[Fact]
	public void MuteSwitchesTurnSoundOffAndOnAndStaySoAfterARestart ()
	{
		Play.StartGame ();
		Player.Press ("OnPause");
		Player.Press ("OnMute", 0);
		Assert.Equal ("OFF", Play.Value ("music/on_off"));
		Assert.Equal ("btn_grey", Play.Value ("pause/music"));
		Assert.True (Play.Audio ("bgm").mute);
		Assert.False (Play.Audio ("effect").mute);

		// After a restart the music is still muted before any game starts.
		Player.Start ();
		Assert.True (Play.Audio ("bgm").mute);
		Player.Press ("OnStart");
		Player.Press ("OnPause");
		Assert.Equal ("OFF", Play.Value ("music/on_off"));
		Assert.Equal ("ON", Play.Value ("effect/on_off"));
		Player.Press ("OnMute", 0);
		Player.Press ("OnMute", 1);
		Assert.Equal ("ON", Play.Value ("music/on_off"));
		Assert.False (Play.Audio ("bgm").mute);
		Assert.True (Play.Audio ("effect").mute);
	}

	[Fact]
	public void WhatAPlayerOwnsAndHasDoneIsKeptForTheNextStart ()
	{
		Play.NewPlayer ();
		Assert.Equal (0, UserInfo.I.goldSeed.GetValue ());
		Assert.False (UserInfo.I.isTutorial [0]);
		// Each kind of saved value gets one change; BOSS_WEAK, left alone, must come back as 0.
		UserInfo.I.goldSeed += 1234;
		UserInfo.I.attribute [(int)ATTRIBUTE_TYPE.GOLD_SEED] += 3;
		UserInfo.I.missionState [(int)MISSION_TYPE.STAGE] += 2;
		UserInfo.I.isTutorial [(int)TUTORIAL_TYPE.CROP_PLANTS] = true;
		UserInfo.Save ();

		Player.Start ();
		Assert.Equal (1234, UserInfo.I.goldSeed.GetValue ());
		Assert.Equal (3, UserInfo.I.attribute [(int)ATTRIBUTE_TYPE.GOLD_SEED].GetValue ());
		Assert.Equal (0, UserInfo.I.attribute [(int)ATTRIBUTE_TYPE.BOSS_WEAK].GetValue ());
		Assert.Equal (2, UserInfo.I.missionState [(int)MISSION_TYPE.STAGE].GetValue ());
		Assert.Equal (new[] { false, true, false, false, false }, UserInfo.I.isTutorial);
		Assert.Equal ("1,234", GameSetting.I.GetCommaNum (1234));
	}

	[Fact]
	public void AtFortyDropsTheAlarmShowsAndTheMusicSpeedsUpUntilFewerStand ()
	{
		// SOLARFLARE level 5 lets one flare burst five drops, 40 down to 35; doubled speed
		// shortens the wait.
		Play.StartGame (40, ATTRIBUTE_TYPE.SOLARFLARE, 5);
		Player.Press ("OnSpeed");
		Play.Until (() => Play.Value ("water_count") == "39/50");
		Assert.Null (Play.Value ("alarm/line/text"));
		Assert.Equal (1f, Play.Audio ("bgm").pitch);

		Play.Until (() => Play.Value ("water_count") == "40/50");
		Assert.Equal (TextManager.GetText ("water_warning"), Play.Value ("alarm/line/text"));
		Assert.Equal (1.5f, Play.Audio ("bgm").pitch);
		Player.Press ("OnSolarFlare");
		Player.Wait (2f);
		Assert.Null (Play.Value ("alarm/line/text"));
		Assert.Equal (1f, Play.Audio ("bgm").pitch);
		Assert.Equal ("35/50", Play.Value ("water_count"));
	}
}
