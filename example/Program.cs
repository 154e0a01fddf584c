/*
 * Runs the game without the engine. It registers the scene builders, loads the scene named by the
 * first argument and runs one frame so that scene's scripts start. It then reads commands from
 * standard input, one per line, and turns each into frames or calls on Player. Everything the game
 * does shows up as printed lines. The loop ends at end of input, on the quit command, or once
 * Application.Quit has set Player.quit.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// The host: loads a scene as the engine's player does, runs its frames and feeds what a player types.
public static class Program
{
	static void Main(string[] args)
	{
		Scenes.Register();
		Player.Load(args.Length > 0 ? args[0] : "Start");
		Player.Frame();
		string line;
		while (!Player.quit && (line = Console.ReadLine()) != null)
		{
			// Runs of spaces count as one, and blank lines are skipped without an echo.
			var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				continue;
			Console.WriteLine("> " + line);
			switch (w[0])
			{
				// For example, wait 0.5 runs Round(0.5 × 60) = 30 frames at the default frame
				// rate.
				case "wait": Player.Wait(Number(w[1])); break;
				case "list": List(); break;
				case "tap": Player.Tap(Number(w[1]), Number(w[2])); break;
				case "touch": Player.Touch(Number(w[1]), Number(w[2])); break;
				case "key": Player.Key(Enum.Parse<KeyCode>(w[1])); break;
				case "press": Press(w); break;
				case "quit": return;
				default: Console.WriteLine("commands: wait S, list, tap X Y, touch X Y, key Escape, press OBJECT METHOD [ARG], quit"); break;
			}
		}
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static string F(float f)
	{
		// At most two decimals and no trailing zeros: 2 prints as 2, and 0.333 prints as 0.33.
		return f.ToString("0.##", CultureInfo.InvariantCulture);
	}

	// What a button does: calls the method on the object's scripts, then runs one frame.
	static void Press(string[] w)
	{
		var o = GameObject.Find(w[1]);
		if (!o)
		{
			Console.WriteLine("there is no active object " + w[1]);
			return;
		}
		double n;
		// A fourth word that parses as a number is passed as a double, any other fourth word as
		// the string, and no fourth word passes null.
		o.SendMessage(w[2], w.Length < 4 ? null : double.TryParse(w[3], NumberStyles.Float, CultureInfo.InvariantCulture, out n) ? n : w[3]);
		Player.Frame();
	}

	// Each live active object, where it is and what a player sees of it.
	static void List()
	{
		foreach (var o in Player.Objects)
		{
			var p = o.transform.position;
			var s = o.name + "  x " + F(p.x) + " y " + F(p.y) + " scale " + F(o.transform.localScale.x);
			var sprite = o.GetComponent<SpriteRenderer>();
			if (sprite != null && sprite.sprite)
				s += "  sprite " + sprite.sprite.name;
			var image = o.GetComponent<Image>();
			if (image != null)
				s += "  image " + (image.sprite ? image.sprite.name + " " : "") + "fill " + F(image.fillAmount) + " colour " + F(image.color.r) + "," + F(image.color.g) + "," + F(image.color.b);
			foreach (var c in o.GetComponents<MonoBehaviour>())
			{
				// Any script's public int field named size is shown; DetonatorSparks' float size
				// fails the type check and is skipped.
				var size = c.GetType().GetField("size");
				if (size != null && size.FieldType == typeof(int))
					s += "  size " + size.GetValue(c);
			}
			var sound = o.GetComponent<AudioSource>();
			if (sound != null && sound.isPlaying && sound.clip)
				s += "  sound \"" + sound.clip.name + "\"";
			var effect = o.GetComponent<ParticleSystem>();
			if (effect != null && effect.isPlaying)
				s += "  effect playing";
			Console.WriteLine(s);
		}
	}
}
