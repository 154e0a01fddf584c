/*
 * Builds each scene in code. Register maps scene names to builders in Player.scenes, and
 * Player.Load runs one after clearing the old scene. Objects made with new GameObject join the
 * live scene at once, so a script added to them gets Awake immediately and Start on the next
 * frame, after the builder has filled its fields. Objects from Player.Prefab stay out of the scene
 * as originals for the level scripts to clone. Set fills fields by name, so one builder serves
 * scripts whose fields differ.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The scenes that the game loads, built from the scripts in src/ as the engine's scene files hold them.
public static class Scenes
{
	/// <summary>
	/// These names are also the PlayerPrefs keys of the level-list stars and set the order in which
	/// LevelList lays out the buttons.
	/// </summary>
	public static readonly string[] Levels = { "G2L2", "G2L3", "G3L1", "G3L2", "G3L3", "G3L4", "G3L5" };
	static readonly string[] Colours = { "red", "blue", "green", "yellow", "orange" };
	/// <summary>
	/// Clip arrays are built in this order, so a size index of 0, 1 or 2 picks small, middle or
	/// big.
	/// </summary>
	static readonly string[] Sizes = { "small", "middle", "big" };

	public static void Register()
	{
		Player.scenes["Start"] = Menu;
		Player.scenes["GL"] = LevelList;
		Player.scenes["G2L2"] = () => Level<InitGame2_2, MoveBallonUp3d_2>("G2L2");
		Player.scenes["G2L3"] = () => Level<InitGame2_3, MoveBallonUp3d_2>("G2L3");
		Player.scenes["G3L1"] = () => Level<InitGame3, MoveBalloonUp3d_3>("G3L1");
		Player.scenes["G3L2"] = () => Level<InitGame3_2, MoveBalloonUp3d_3>("G3L2");
		Player.scenes["G3L3"] = () => Level<InitGame3_3, MoveBalloonUp3d_3>("G3L3");
		Player.scenes["G3L4"] = () => Level<InitGame3_4, MoveBalloonUp3d_4>("G3L4");
		Player.scenes["G3L5"] = () => Level<InitGame3_5, MoveBalloonUp3d_5>("G3L5");
	}

	static void Menu()
	{
		Camera();
		var control = Control();
		control.SettingsPanel = new GameObject("SettingsPanel");
		var ok = Make("Ok", 0, 0, control.SettingsPanel.transform);
		ok.SetActive(false);
		// Setting's Awake runs inside AddComponent, before Ok is assigned; Ok is in place by the
		// time Start runs on the first frame.
		control.SettingsPanel.AddComponent<Setting>().Ok = ok;
		control.BuyPanel = new GameObject("BuyPanel");
		control.WPanel = new GameObject("WPanel");
		var sprites = Colours.Select(c => new Sprite { name = c + " balloon" }).ToArray();
		var ballon = Player.Prefab("BallonV");
		ballon.AddComponent<SpriteRenderer>();
		ballon.AddComponent<Rigidbody2D>();
		ballon.AddComponent<BallonV>().BalloonSprites = sprites;
		var fon = new GameObject("GenerateFon2D").AddComponent<GenerateFon2D>();
		fon.ballon = ballon;
		fon.prnt = new GameObject("Fon");
		var up = new GameObject("MoveUpBalloon");
		up.AddComponent<SpriteRenderer>();
		up.AddComponent<Rigidbody2D>();
		var move = up.AddComponent<MoveUpBalloon>();
		move.Balloon = up;
		move.BalloonSprites = sprites;
		new GameObject("Samolet").AddComponent<Samolet>();
		for (int i = 0; i < 3; i++)
			Cloud<Oblako>(new GameObject("Oblako"));
	}

	static void LevelList()
	{
		Camera().AddComponent<TouchToMouse>();
		Control().WPanel = new GameObject("WPanel");
		for (int i = 0; i < Levels.Length; i++)
		{
			// Four buttons to a row: column i % 4 gives x of -15, -5, 5 or 15, and row i / 4 gives
			// y of 10 or -2. So G3L4 (i = 5) sits at -5, -2.
			var button = Make(Levels[i], -15 + 10 * (i % 4), 10 - 12 * (i / 4));
			// At scale 1, a tap hits this button within 4 of its centre in x and within 3 in y.
			button.AddComponent<BoxCollider>().size = new Vector3(8, 6, 1);
			for (int s = 1; s <= 3; s++)
			{
				// The offset 2s - 4 puts the three stars at x - 2, x and x + 2, and 4 below the
				// button. The position is given in world coordinates because setting the parent
				// does not move an object.
				var star = Make(Levels[i] + " star " + s, button.transform.position.x + 2 * s - 4, button.transform.position.y - 4, button.transform).AddComponent<StarShow>();
				star.Star = s;
				star.SaveVar = Levels[i];
			}
		}
	}

	static void Level<TLevel, TBalloon>(string level) where TLevel : MonoBehaviour, new() where TBalloon : MonoBehaviour, new()
	{
		Camera();
		// Built before Control, so that ShowKubok starts before GlobalScript hides the panel.
		var panel = ResultsPanel(level + "p");
		Control().BPanel = panel;
		// TLevel's Awake runs inside AddComponent, before the Set calls below; its Start comes on
		// the first frame, with every field filled.
		var driver = new GameObject("Level").AddComponent<TLevel>();
		Set(driver, "ballon", Colours.Select(Balloon<TBalloon>).ToArray());
		Set(driver, "oblaka", new[] { Cloud<Oblako>(Player.Prefab("cloud")), Cloud<Oblako>(Player.Prefab("small cloud")) });
		Set(driver, "oblaka2", new[] { Cloud<oblako2>(Player.Prefab("long cloud")) });
		Set(driver, "img", Make("Progress", 0, 34).AddComponent<Image>());
		Set(driver, "i1", Make("i1", -20, 34).AddComponent<Image>());
		Set(driver, "i2", Make("i2", 20, 34).AddComponent<Image>());
		Set(driver, "AS", driver.gameObject.AddComponent<AudioSource>());
		Set(driver, "molodez", Clips(new[] { "well done", "great", "super" }));
		Set(driver, "LopniSharik", Clips(Sizes.Select(s => "pop the " + s + " balloon")));
		Set(driver, "EtoBil", Clips(Sizes.Select(s => "that was the " + s + " one")));
		Set(driver, "Lopai", Clips(Sizes.Select(s => "pop all the " + s + " ones")));
	}

	static GameObject Balloon<T>(string colour) where T : MonoBehaviour, new()
	{
		// Clones of this prefab are named "<colour> balloon(Clone)", which are the names the tests
		// match.
		var balloon = Player.Prefab(colour + " balloon");
		balloon.AddComponent<Rigidbody>();
		balloon.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.12f, 0.1f);
		balloon.AddComponent<AudioSource>();
		balloon.AddComponent<Detonator>();
		balloon.AddComponent<DetonatorSparks>();
		var script = balloon.AddComponent<T>();
		// Balloon points at the prefab itself, and cloning remaps it to the clone.
		Set(script, "Balloon", balloon);
		Set(script, "BalloonDown", Clip("air hisses out"));
		Set(script, "BalloonBoom", Clip("bang"));
		Set(script, "LopniSharik", Clip("pop the " + colour + " balloon"));
		Set(script, "EtoBil", Clip("that was " + colour));
		Set(script, "Lopai", Clip("pop all the " + colour + " ones"));
		// EtoBil and Lopai are each offered a single clip and an array by size; Set assigns only
		// the one that matches the script's field type.
		Set(script, "EtoBil", Clips(Sizes.Select(s => "that was the " + s + " " + colour + " one")));
		Set(script, "Lopai", Clips(Sizes.Select(s => "pop all the " + s + " " + colour + " ones")));
		return balloon;
	}

	static GameObject Cloud<T>(GameObject cloud) where T : MonoBehaviour, new()
	{
		cloud.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "cloud" };
		Set(cloud.AddComponent<T>(), "obloko", cloud);
		return cloud;
	}

	static GameObject ResultsPanel(string saveVar)
	{
		var panel = new GameObject("BPanel");
		var kubok = panel.AddComponent<ShowKubok>();
		kubok.SaveVar = saveVar;
		kubok.NoneKubok = new Sprite { name = "no cup" };
		kubok.BronzKubok = new Sprite { name = "bronze cup" };
		kubok.SilverKubok = new Sprite { name = "silver cup" };
		kubok.GoldKubok = new Sprite { name = "gold cup" };
		// The stars, cup image and effects are children of the panel, so hiding the panel removes
		// them all from Objects, Find and frames.
		kubok.KubokImage = Make("Kubok", 0, 5, panel.transform).AddComponent<Image>();
		kubok.Neploho = Clip("not bad");
		kubok.Horosho = Clip("good");
		kubok.Otlichno = Clip("excellent");
		kubok.AS = panel.AddComponent<AudioSource>();
		kubok.S1 = Make("Star1", -6, -5, panel.transform);
		kubok.S2 = Make("Star2", 0, -5, panel.transform);
		kubok.S3 = Make("Star3", 6, -5, panel.transform);
		kubok.PS1 = Make("Effect1", -10, 0, panel.transform).AddComponent<ParticleSystem>();
		kubok.PS2 = Make("Effect2", 0, 15, panel.transform).AddComponent<ParticleSystem>();
		kubok.PS3 = Make("Effect3", 10, 0, panel.transform).AddComponent<ParticleSystem>();
		return panel;
	}

	static GameObject Camera()
	{
		var camera = Make("Main Camera", 0, 0);
		// At z -10 the camera's rays start behind the objects at z 0; Raycast only hits objects
		// whose z is at least the ray's.
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		return camera;
	}

	static GlobalScript Control()
	{
		var control = new GameObject("Control");
		// PublicStatic is added first, so its Awake has set ps and requested an ad before
		// GlobalScript's Awake runs.
		control.AddComponent<PublicStatic>();
		return control.AddComponent<GlobalScript>();
	}

	static GameObject Make(string name, float x, float y, Transform parent = null)
	{
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		o.transform.parent = parent;
		return o;
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static AudioClip[] Clips(System.Collections.Generic.IEnumerable<string> names)
	{
		return names.Select(Clip).ToArray();
	}

	// Sets the script's field of that name where it has one of that type, as the editor's inspector does.
	static void Set(object script, string field, object value)
	{
		var f = script.GetType().GetField(field);
		// A missing field, a type mismatch or a null value all leave the field as it was, since
		// IsInstanceOfType(null) is false.
		if (f != null && f.FieldType.IsInstanceOfType(value))
			f.SetValue(script, value);
	}
}
