// The build's scene list, made in code where Unity would load its scene files: each scene holds the
// real scripts of src/ on plain objects, with the names and fields their code looks up. Art is left
// out: a picture, a gun or a body is an empty object.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// The array index is the build index: MainMenu is 0, the level picker 1, loading 2 and the
	/// game 3. Application.LoadLevel by name searches these names, so "1" means index 3.
	/// </summary>
	public static readonly (string name, Action build)[] list = { ("MainMenu", MainMenu), ("LevelCompleteLoader", LevelPicker), ("loading", LoadingScreen), ("1", Game) };

	/// <summary>The ground: a slope along x, curving up along z.</summary>
	static float Height(float x, float z) { return 0.05f * x + 0.002f * z * z; }

	/// <summary>
	/// The active flag is set before the parent. A child under an inactive parent stays hidden in
	/// the hierarchy whatever its own flag says.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		g.SetActive(active);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>
	/// Puts g on the ground, with y taken from Height: Place(g, 10, 10) gives y = 0.5 + 0.2 = 0.7.
	/// </summary>
	static GameObject Place(GameObject g, float x, float z)
	{
		g.transform.position = new Vector3(x, Height(x, z), z);
		return g;
	}

	static GameObject Btn(string name, GameObject parent, Action onClick)
	{
		GameObject g = Obj(name, parent);
		g.AddComponent<Button>().onClick = onClick;
		return g;
	}

	static Toggle Tgl(string name, GameObject parent, Action onValueChanged)
	{
		Toggle toggle = Obj(name, parent).AddComponent<Toggle>();
		toggle.onValueChanged = onValueChanged;
		return toggle;
	}

	/// <summary>A panel whose buttons each call ui.BtnControl with their own name.</summary>
	static GameObject Panel(string name, bool active, UIController ui, params string[] buttons)
	{
		GameObject panel = Obj(name, null, active);
		// The foreach variable is new on each pass, so every lambda keeps its own button's name.
		foreach (string b in buttons) Btn(b, panel, () => ui.BtnControl(b));
		return panel;
	}

	static void MainMenu()
	{
		Obj("GameManager").AddComponent<GameManager>();
		UIController ui = Obj("UI").AddComponent<UIController>();
		ui.btnSound = ui.gameObject.AddComponent<AudioSource>();
		ui.Musix = Obj("Music").AddComponent<AudioSource>();
		Panel("MainMenu", true, ui, "Play", "Rate", "More", "Setting");
		ui.settingPnl = Panel("Settings", false, ui, "privacy", "about", "BackToMenu");
		ui.Tmusic = Tgl("MusicToggle", ui.settingPnl, ui.ToggleMusic);
		ui.Sounds = Tgl("SoundToggle", ui.settingPnl, ui.ToggleSound);
		ui.aboutpnl = Panel("About", false, ui, "backToSetting");
	}

	static void LevelPicker()
	{
		UIController ui = Obj("UI").AddComponent<UIController>();
		ui.Musix = Obj("Music").AddComponent<AudioSource>();
		GameObject panel = Obj("LevelPanel");
		AudioSource click = panel.AddComponent<AudioSource>();
		GameObject preview = Obj("LevelDefPic", panel);
		// LevelPic1 to LevelPic6, shared by every LevelComplete the picker lambda makes.
		GameObject[] pictures = Enumerable.Range(1, 6).Select(n => Obj("LevelPic" + n, panel)).ToArray();
		Func<GameObject, LevelComplete> picker = g =>
		{
			LevelComplete l = g.AddComponent<LevelComplete>();
			l.LevelDefPic = preview;
			l.LevelPic = pictures;
			l.btnSound = click;
			return l;
		};
		// The panel's own LevelComplete serves Proceed and Back; each numbered button gets one of
		// its own.
		LevelComplete main = picker(panel);
		for (int n = 1; n <= 7; n++)
		{
			// A copy for each pass: all the closures share the for variable, which ends at 8, so
			// without the copy every button would pass 8.
			int level = n;
			// Declared before the call so that the click lambda can reach the LevelComplete, which
			// is added only after Btn has made the object.
			LevelComplete button = null;
			button = picker(Btn(n.ToString(), panel, () => button.BtnControl(level)));
		}
		Btn("Proceed", panel, main.proceed);
		Btn("Back", panel, () => main.BtnBack("back"));
		// Made with no handler and wired once the MusicControler holding the music source exists.
		Toggle toggle = Tgl("MusicToggle", panel, null);
		MusicControler music = toggle.gameObject.AddComponent<MusicControler>();
		music.Musix = ui.Musix;
		music.musicTogle = toggle;
		toggle.onValueChanged = music.ToggleMusic;
	}

	static void LoadingScreen()
	{
		Obj("Loading").AddComponent<Loading>();
	}

	static void Game()
	{
		// The terrain samples the same Height that Place uses, so placed objects sit on its
		// surface.
		Obj("Terrain").AddComponent<Terrain>().height = Height;
		GameObject player = Obj("player");
		player.tag = "WeaponManager";
		player.AddComponent<Collider>().radius = 2;
		// Only the Rifle starts shown; swapGun steps through this array and wraps after the last
		// gun.
		player.AddComponent<WeaponManager>().guns = new[] { Obj("Rifle", player), Obj("Sniper", player, false) };
		GameManager game = Obj("GameManager").AddComponent<GameManager>();
		game.player = player;
		// n runs from 2 to 7, so index 0 holds PlayerPoint2, and no PlayerPoint1 exists.
		// PlayerPoint3, for one, sits at x 6, z 3, y 0.3 + 0.018 = 0.318.
		game.PlayerPoints = Enumerable.Range(2, 6).Select(n => Place(Obj("PlayerPoint" + n), 2 * n, n)).ToArray();
		game.Levels = Enumerable.Range(0, 8).Select(n => Obj("Level" + n, null, false)).ToArray();
		game.PlayerHealth = Obj("PlayerHealth").AddComponent<Slider>();
		game.EnemyHealth = Obj("EnemyHealth").AddComponent<Slider>();
		UIController hud = Obj("HUD").AddComponent<UIController>();
		hud.btnSound = hud.gameObject.AddComponent<AudioSource>();
		GameObject music = Obj("Music");
		hud.Musix = music.AddComponent<AudioSource>();
		Btn("PlayMusic", hud.gameObject, music.AddComponent<backgroundmusic>().playstop);
		Btn("Pause", hud.gameObject, () => hud.BtnControl("Pause"));
		hud.Btn_swap = Btn("swap", hud.gameObject, () => hud.BtnControl("swap"));
		// Index 0 is left null; 1 is the pause menu, 2 game over and 3 level up, all hidden at
		// load. Several panels have a Main or Retry button, and Find picks the first active one.
		game.menues = new[] { null, Panel("PauseMenu", false, hud, "Resume", "Retry", "Main"), Panel("GameOver", false, hud, "Retry", "Main"), Panel("LevelUp", false, hud, "Next", "Main", "Retrys") };
		// The body template's parent is inactive, so GameObject.Find can't see the template; only
		// copies made from it appear.
		GameObject deadBody = Obj("DeadBody", Obj("Prefabs", null, false));
		// The three groups hold 7, 13 and 15 enemies. Each ring is turned by 0, 0.1 or 0.2 radians
		// so that the groups don't line up.
		Military("Military-1&2", 7, 0, deadBody);
		Military("Military-3&4", 13, 0.1, deadBody);
		Military("Military-5&6", 15, 0.2, deadBody);
		// Only the helicopter gets a gun and eyes. It has no patrol points, so its wayPoints1 only
		// watches.
		GameObject helicopter = Aircraft<Drawgismoz>("Model_Helicopters_Transport", 90, 30, 10, 110);
		Arm(helicopter);
		Aircraft<GizmoPoint>("Fighter", 150, 50, 20, 170);
	}

	/// <summary>An enemy's gun, sound, animation and eyes.</summary>
	static wayPoints1 Arm(GameObject enemy)
	{
		// Every enemy made here carries the same set. The wayPoints1 is returned so that the
		// caller can give it points.
		active gun = enemy.AddComponent<active>();
		gun.bullet_spark = enemy.AddComponent<ParticleSystem>();
		gun.bulletSound = new AudioClip();
		enemy.AddComponent<AudioSource>();
		enemy.AddComponent<Animation>();
		return enemy.AddComponent<wayPoints1>();
	}

	/// <summary>Soldiers and jeeps in a ring 60 to 80 away, each walking in toward the player and back.</summary>
	static void Military(string name, int count, double turn, GameObject deadBody)
	{
		GameObject group = Obj(name);
		for (int i = 0; i < count; i++)
		{
			// Even spacing round the circle: with 7 enemies and turn 0, enemy 1 sits at 2π/7 ≈
			// 0.898 radians.
			double angle = turn + i * 2 * Math.PI / count;
			// far cycles through 60, 70 and 80 with i % 3, the same index that picks the name. So
			// Riflers stand at 60, Gunners at 70 and Jeeps at 80.
			float far = 60 + 10 * (i % 3), sin = (float)Math.Sin(angle), cos = (float)Math.Cos(angle);
			GameObject enemy = Place(Obj(new[] { "Rifler", "Gunner", "Jeep" }[i % 3], group), far * sin, far * cos);
			// Point 0 is the enemy's own spot and point 1 lies 20 out on the same bearing: for i =
			// 0 and turn 0, these are (0, 7.2, 60) and (0, 0.8, 20). Since it starts on point 0,
			// it heads for point 1 straight away.
			Arm(enemy).points = new[] { Place(Obj("WayPoint", group), far * sin, far * cos), Place(Obj("WayPoint", group), 20 * sin, 20 * cos) };
			MoveOnTerrian body = enemy.AddComponent<MoveOnTerrian>();
			// 20 hit points: one 15-damage shot leaves 5, and a second shot kills.
			body.hp = 20;
			body.deadBody = new[] { deadBody };
			// Gives Physics.Raycast a sphere to hit.
			enemy.AddComponent<Collider>().radius = 1;
		}
	}

	/// <summary>A craft flying a square loop of marked points at a height, its cannon a child object.</summary>
	static GameObject Aircraft<TMarker>(string name, float size, float height, float stop, int reach) where TMarker : MonoBehaviour, new()
	{
		GameObject craft = Obj(name);
		JetAI jet = craft.AddComponent<JetAI>();
		jet.jet = craft.transform;
		// The player is looked up by name, so Game must create the player before any aircraft.
		jet.Player = GameObject.Find("player");
		jet.stop = stop;
		jet.JetDistance = reach;
		jet.Cannon = Obj("Cannon", craft);
		jet.destination = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			jet.destination[i] = Obj(name + "Point" + i);
			// The corners go round the square in x and z: 0 (-size, -size), 1 (size, -size), 2
			// (size, size), 3 (-size, size). For the helicopter, point 0 is (-90, 30, -90).
			jet.destination[i].transform.position = new Vector3(i == 1 || i == 2 ? size : -size, height, i < 2 ? -size : size);
			// TMarker is the gizmo script put on each point; the two aircraft use different ones.
			jet.destination[i].AddComponent<TMarker>();
		}
		// The craft starts on corner 3, one side away from corner 0.
		craft.transform.position = jet.destination[3].transform.position;
		return craft;
	}
}
