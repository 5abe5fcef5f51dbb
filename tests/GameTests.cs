using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The engine stand-in is one engine for the whole process, as Unity is for a game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
	readonly PlayGamesPlatform games = PlayGamesPlatform.Instance;

	public GameTests()
	{
		// With a new empty folder, PlayerData_Main finds no save file and starts as a new player
		// unless the test writes one with Save.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		// This clears the singleton's records, which would otherwise still hold what the previous
		// test reported.
		games.SignOut();
		games.unlocked.Clear();
		games.steps.Clear();
		games.scores.Clear();
	}

	public void Dispose()
	{
		// Clear runs OnDestroy, which writes the save file into this folder, so it must come
		// before the folder is deleted.
		Engine.Clear();
		Directory.Delete(Application.persistentDataPath, true);
	}

	/// <summary>
	/// Writes the file PlayerData_Main reads; the element names match the serialized fields, and
	/// values adds further field elements such as player_Score_Record.
	/// </summary>
	static void Save(string achievements, string values = "") => File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayerData.xml"),
		$"<PersistentData><AchivementsArr>{achievements}</AchivementsArr>{values}</PersistentData>");

	/// <summary>
	/// The bool is lower-cased because XML booleans are true or false, while bool.ToString gives
	/// True or False.
	/// </summary>
	static string Achievement(int id, bool completed) => $"<Achievement><AchievementID>{id}</AchievementID><completed>{completed.ToString().ToLower()}</completed></Achievement>";

	[Fact]
	public void InGame_on_a_2_to_1_screen_scales_both_HUD_holders_and_the_camera_and_the_menu_the_camera_only()
	{
		Program.Start("InGame_Scene", 2160, 1080);
		// The expected scale is the screen aspect over 16:9: 2160/1080 = 2, and 2 ÷ 1.7778 =
		// 1.125; the camera size is 5 divided by that.
		Assert.Equal(1.125, Program.hud.localScale.x, 4);
		Assert.Equal(1.125, Program.hudTop.localScale.y, 4);
		Assert.Equal(5 / 1.125, Camera.main.orthographicSize, 4);
		Program.Start("Menu_Scene", 2160, 1080);
		Assert.Equal(5 / 1.125, Camera.main.orthographicSize, 4);
		// Holding the device upright still reads LandscapeLeft, which the stub Screen reports only
		// once a script has locked the orientation.
		Screen.Hold(1080, 2160);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
	}

	[Fact]
	public void Held_in_portrait_the_scene_is_reloaded_locked_landscape_and_held_in_landscape_the_check_comes_again_6_s_later()
	{
		Program.Start("InGame_Scene", 1080, 2160);
		// Held upright, the aspect is 1080/2160 = 0.5, and 0.5 ÷ 1.7778 = 0.28125.
		Assert.Equal(0.28125, Program.hud.localScale.x, 4);
		var first = Camera.main;
		Engine.Run(4.1f);
		// A different camera shows the scene was loaded again, since LoadScene clears every object
		// and Build makes a new camera.
		Assert.NotSame(first, Camera.main);
		Assert.Equal(1.125, Program.hud.localScale.x, 4);
		Assert.Equal((2160, 1080, ScreenOrientation.LandscapeLeft), (Screen.width, Screen.height, Screen.orientation));
		// The device is now held landscape for 5 s and then upright; the reloaded scene must
		// survive 10.8 s of game time and be replaced by 11.0 s.
		Screen.Hold(2160, 1080);
		var reloaded = Camera.main;
		Engine.Run(5);
		Screen.Hold(1080, 2160);
		Engine.Run(5.8f);
		Assert.Same(reloaded, Camera.main);
		Engine.Run(0.2f);
		Assert.NotSame(reloaded, Camera.main);
	}

	[Fact]
	public void A_report_arrives_whole_when_the_server_runs_and_the_callback_tells_whether_it_was_taken()
	{
		// Binding to port 0 gets a free port; stopping at once leaves nothing listening there, so
		// the first report must fail.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		var file = Path.Combine(Application.persistentDataPath, "reports.txt");
		Program.Start("Menu_Scene", 1920, 1080);
		Program.bugReport.reportServerUrl = "http://127.0.0.1:" + port;
		// Assert.False also fails on null, so the callback has to arrive within the five seconds
		// Report waits.
		Assert.False(Program.Report("Crash | closed"));
		using (ReportServer.Start(port, file))
			Assert.True(Program.Report("Crash on level 3 | The game closed when I paused"));
		// The server appends the message value as received, so this shows the title and
		// description arrive joined by a colon and a space.
		Assert.Contains("Crash on level 3: The game closed when I paused", File.ReadAllText(file));
	}

	[Fact]
	public void The_reward_aims_at_the_counter_and_is_credited_once_to_the_in_game_data_else_to_the_main_data()
	{
		Program.Start("InGame_Scene", 1920, 1080);
		// Command runs a second of game time after the shot, longer than the 0.5 s animation that
		// Shoot gives the effect.
		Program.Command("mustache 7 5.8 -3.5");
		Assert.Equal(63.43, Program.effect.transform.eulerAngles.z, 2);
		Assert.Equal((7, 0), (PlayerData_InGame.Instance.playerMustache, PlayerData_Main.Instance.player_Mustache));
		// This uses the stub's Object operator, which is true once the effect's object has been
		// destroyed.
		Assert.True(Program.effect == null);
		// In the menu, PlayerData_InGame.Instance is destroyed and compares equal to null, and the
		// award goes to the main data.
		Program.Start("Menu_Scene", 1920, 1080);
		Program.Command("award 3");
		Engine.Run(2);
		Assert.Equal(13, Program.effect.transform.eulerAngles.z);
		Assert.Equal(3, PlayerData_Main.Instance.player_Mustache);
		Assert.True(Program.effect == null);
	}

	[Fact]
	public void Saved_values_are_there_when_the_scene_is_built_again_from_the_file_and_no_file_is_a_new_player()
	{
		Program.Start("Menu_Scene", 1920, 1080);
		var data = PlayerData_Main.Instance;
		Assert.Equal((0, 0, false, 0), (data.player_Mustache, data.player_Score_Record, data.player_Google_PreviouslySignedIn, AchievementManager.Instance.AchievementsArr.Length));
		// Clearing now makes OnDestroy write its default save first, so the file written next is
		// not overwritten by the following Start.
		Engine.Clear();
		Save(Achievement(100, false));
		Program.Start("Menu_Scene", 1920, 1080);
		// These changes reach the file only through OnDestroy, when the next Start clears the
		// scene.
		PlayerData_Main.Instance.Player_Mustache_Add(12);
		PlayerData_Main.Instance.player_Google_PreviouslySignedIn = true;
		// The manager holds persistentData's own array, so this change is saved with it.
		AchievementManager.Instance.AchievementsArr[0].completed = true;
		Program.Start("Menu_Scene", 1920, 1080);
		data = PlayerData_Main.Instance;
		Assert.Equal((12, true, true), (data.player_Mustache, data.player_Google_PreviouslySignedIn, AchievementManager.Instance.AchievementsArr[0].completed));
	}

	[Fact]
	public void Sign_in_carries_the_completed_achievements_and_the_record_over_and_sign_out_clears_flag_and_icon()
	{
		Save(Achievement(100, true) + Achievement(101, false) + Achievement(172, true), "<player_Score_Record>1234</player_Score_Record>");
		Program.Start("Menu_Scene", 1920, 1080);
		Program.Command("signin");
		// Only the two completed achievements, 100 and 172, reach the platform.
		Assert.Equal(new HashSet<string> { "CgkIjOnKhvsFEAIQAQ", "CgkIjOnKhvsFEAIQSg" }, games.unlocked);
		Assert.Equal(1234, games.scores["CgkIjOnKhvsFEAIQAw"]);
		Assert.True(PlayerData_Main.Instance.player_Google_PreviouslySignedIn && Program.googlePlayIcon.activeSelf);
		// A second press while signed in signs the player out.
		Program.Command("signin");
		Assert.False(games.IsAuthenticated() || PlayerData_Main.Instance.player_Google_PreviouslySignedIn || Program.googlePlayIcon.activeSelf);
	}

	[Fact]
	public void Auto_sign_in_happens_at_launch_only_when_the_flag_was_stored()
	{
		Program.Start("InGame_Scene", 1920, 1080);
		Assert.False(games.IsAuthenticated());
		// The flag is saved when the next Start destroys this scene, then read back when the scene
		// is built again.
		PlayerData_Main.Instance.player_Google_PreviouslySignedIn = true;
		Program.Start("InGame_Scene", 1920, 1080);
		Assert.True(games.IsAuthenticated());
	}

	[Fact]
	public void Signed_out_the_achievements_button_starts_sign_in_and_then_achievements_reach_the_platform()
	{
		Program.Start("Menu_Scene", 1920, 1080);
		// While signed out, the achievements button signs the player in.
		Program.Command("achievements");
		Assert.True(games.IsAuthenticated());
		Program.Command("unlock CgkIjOnKhvsFEAIQBA");
		Program.Command("increment CgkIjOnKhvsFEAIQBQ 2");
		Assert.Contains("CgkIjOnKhvsFEAIQBA", games.unlocked);
		Assert.Equal(2, games.steps["CgkIjOnKhvsFEAIQBQ"]);
	}

	[Fact]
	public void Signed_out_the_leaderboard_button_starts_sign_in_and_then_the_score_reaches_the_board()
	{
		Program.Start("Menu_Scene", 1920, 1080);
		Program.Command("leaderboard");
		Assert.True(games.IsAuthenticated());
		Program.Command("score 5000");
		Assert.Equal(5000, games.scores["CgkIjOnKhvsFEAIQAw"]);
	}
}
