// The start: it does the engine's part. It builds the named scene's objects as Unity would from the
// scene file, lets game time pass, and hands the player's commands, one a line, to the scripts.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static Transform hud, hudTop;
	public static GameObject googlePlayIcon;
	public static PlayUiScript playUi;
	public static BugReport_Main_Script bugReport;
	public static Mustache_Script effect;
	static Color? colour;

	public static void Main(string[] args)
	{
		var size = (args.Length > 1 ? args[1] : "1920x1080").Split('x');
		Start(args.Length > 0 ? args[0] : "Menu_Scene", int.Parse(size[0]), int.Parse(size[1]));
		Console.WriteLine(State());
		for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
			Console.WriteLine(Command(line));
		Engine.Clear();
	}

	// A fresh player on a device held width x height: the screen auto-rotates until a script locks it.
	public static void Start(string scene, int width, int height)
	{
		Screen.Hold(width, height);
		Screen.orientation = ScreenOrientation.AutoRotation;
		SceneManager.sceneBuilder = Build;
		SceneManager.LoadScene(scene);
		Engine.Run(1);
	}

	static void Build(string scene)
	{
		new GameObject().AddComponent<Camera>().orthographicSize = 5;
		Add<PlayerData_Main>();
		Add<AchievementManager>();
		Add<PlayGamesScript>();
		playUi = Add<PlayUiScript>();
		bugReport = Add<BugReport_Main_Script>(b => b.reportServerUrl = "http://127.0.0.1:8081");
		hud = hudTop = null;
		googlePlayIcon = null;
		if (scene == "InGame_Scene") {
			hud = new GameObject().transform;
			hudTop = new GameObject().transform;
			Add<PlayerData_InGame>();
		}
		else {
			googlePlayIcon = new GameObject();
			googlePlayIcon.SetActive(false);
			var settings = Add<PopUpSettings_Script>(s => s.objGooglePlayObjHolder_ON = googlePlayIcon);
			var menu = Add<MenuBackAnims_Script>(m => m.popUpSettingsScriptHolder = settings);
			Add<Phone_Stats_Script>(p => p.menuBackAnimsScriptHolder = menu);
		}
		Add<Aspect_Ratio_Fixer>(f => {
			f.hudParentHolder = hud;
			f.hudTOPparentHolder = hudTop;
		});
	}

	// An object with one script whose settings are set before it wakes, as the scene file sets them.
	static T Add<T>(Action<T> settings = null) where T : MonoBehaviour, new()
	{
		var obj = new GameObject();
		obj.SetActive(false);
		var script = obj.AddComponent<T>();
		settings?.Invoke(script);
		obj.SetActive(true);
		return script;
	}

	public static string Command(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (words[0]) {
				case "signin": playUi.Pressed_SignIn(); break;
				case "achievements": playUi.Pressed_ShowAchievementsUI(); break;
				case "leaderboard": playUi.Pressed_ShowEndlessLeaderboard(); break;
				case "unlock": PlayGamesScript.Instance.UnlockAchievement(words[1]); break;
				case "increment": PlayGamesScript.Instance.IncrementAchievement(words[1], int.Parse(words[2])); break;
				case "score": PlayGamesScript.Instance.AddScoreToLeaderboard("CgkIjOnKhvsFEAIQAw", long.Parse(words[1])); break;
				case "mustache": Shoot(m => m.ShootMustache(int.Parse(words[1])), F(words[2]), F(words[3])); break;
				case "award": Shoot(m => m.ShootMustache_Awards(int.Parse(words[1])), 0, 0); break;
				case "colour": colour = new Color(F(words[1]), F(words[2]), F(words[3])); break;
				case "report": Console.WriteLine("report sent: " + Report(line.Substring(line.IndexOf("report") + 6))); break;
				case "screen": Screen.Hold(int.Parse(words[1]), int.Parse(words[2])); break;
				case "wait": Engine.Run(F(words[1])); break;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
			Console.WriteLine("bad command: " + line);
		}
		Engine.Run(1);
		return State();
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	// The reward effect, built as its prefab is: the script, its two particle systems and its move
	// animation, whose end event calls EndOfMustacheAnim. It is in the scene for a frame before it is shot.
	static void Shoot(Action<Mustache_Script> shoot, float x, float y)
	{
		var obj = new GameObject();
		obj.transform.position = new Vector3(x, y, 0);
		effect = obj.AddComponent<Mustache_Script>();
		effect.mustacheParticleHolder = obj.AddComponent<ParticleSystem>();
		effect.mustacheParticleExplodeHolder = obj.AddComponent<ParticleSystem>();
		effect.mustacheAnimHolder = obj.AddComponent<Animation>();
		effect.mustacheAnimHolder.length = 0.5f;
		effect.mustacheAnimHolder.endEvent = "EndOfMustacheAnim";
		Engine.Run(0.02f);
		if (colour != null) effect.Mustache_Colorize(colour.Value);
		colour = null;
		shoot(effect);
		Console.WriteLine($"effect turned {effect.transform.eulerAngles.z:0.##} degrees, particles playing: {effect.mustacheParticleHolder.isPlaying}, "
			+ $"colours {effect.mustacheParticleHolder.startColor} {effect.mustacheParticleExplodeHolder.startColor}");
	}

	// Sends "TITLE | DESCRIPTION" and waits, five seconds at most, for what the callback gets.
	public static bool? Report(string text)
	{
		var parts = text.Split('|');
		bool? sent = null;
		bugReport.SendReport(parts[0].Trim(), parts.Length > 1 ? parts[1].Trim() : "", ok => sent = ok);
		for (int i = 0; sent == null && i < 250; i++) {
			Thread.Sleep(20);
			Engine.Run(0.02f);
		}
		return sent;
	}

	public static string State()
	{
		var data = PlayerData_Main.Instance;
		var completed = AchievementManager.Instance.AchievementsArr.Where(a => a.completed).Select(a => a.AchievementID);
		return $"{SceneManager.GetActiveScene().name} | screen {Screen.width}x{Screen.height} {Screen.orientation}"
			+ $" | hud scale {(hud != null ? hud.localScale.x.ToString("0.#####") : "-")} | camera size {Camera.main.orthographicSize:0.#####}"
			+ $" | mustache {data.player_Mustache} | in-game mustache {(PlayerData_InGame.Instance != null ? PlayerData_InGame.Instance.playerMustache.ToString() : "-")}"
			+ $" | record {data.player_Score_Record} | achievements [{string.Join(", ", completed)}]"
			+ $" | signed-in flag {data.player_Google_PreviouslySignedIn} | Google Play icon {(googlePlayIcon == null ? "-" : googlePlayIcon.activeSelf ? "on" : "off")}";
	}
}
