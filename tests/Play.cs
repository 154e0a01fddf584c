using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the host's scenes on a fresh engine with no saved prefs, and reads what the stand-ins print.
public abstract class Play
{
	readonly StringWriter output = new StringWriter();
	readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

	protected Play()
	{
		Console.SetOut(output);
		Player.Reset(prefs);
		Scenes.Register();
	}

	// A new start of the game, which reads the saved prefs back.
	protected void Restart()
	{
		Player.Reset(prefs);
	}

	protected string[] Printed
	{
		get { return output.ToString().Split(Environment.NewLine); }
	}

	protected string[] During(Action action)
	{
		var from = output.ToString().Length;
		action();
		return output.ToString().Substring(from).Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
	}

	protected void Start(string scene)
	{
		Player.Load(scene);
		Player.Frame();
	}

	// Loads the level with that many rounds and runs its first frame.
	protected static T StartLevel<T>(string scene, float rounds) where T : Component
	{
		Player.Load(scene);
		var driver = GameObject.Find("Level").GetComponent<T>();
		typeof(T).GetField("cBallCount").SetValue(driver, rounds);
		Player.Frame();
		return driver;
	}

	// The balloons in flight, oldest first (popped ones wait far below the screen).
	protected static GameObject[] Balloons()
	{
		return Player.Objects.Where(g => g.name.Contains("balloon") && g.transform.position.y > -100).ToArray();
	}

	protected static void Tap(GameObject o)
	{
		Player.Tap(o.transform.position.x, o.transform.position.y);
	}

	// Taps the balloon and waits until, popped, it has left the screen.
	protected static void Popped(GameObject b)
	{
		Tap(b);
		Until(() => b.transform.position.y < -100);
	}

	protected static void Until(Func<bool> done)
	{
		for (int n = 0; !done(); n++)
		{
			Assert.True(n < 20000, "it never came");
			Player.Frame();
		}
	}

	// Plays the level to its end: taps each balloon after its first frame if it is right by the first
	// balloon, and the first wrong one; checks the voice of each tap and counts the hits and misses.
	protected int[] PopRightOnes(Func<GameObject, GameObject, bool> right)
	{
		var seen = new List<GameObject>();
		var tapped = new HashSet<GameObject>();
		int hits = 0, misses = 0;
		var vibro = PlayerPrefs.GetInt("Vibro", 1) == 1;
		Until(() =>
		{
			foreach (var b in Balloons())
			{
				if (!seen.Contains(b))
				{
					seen.Add(b);
					continue;
				}
				var ok = right(seen[0], b);
				if (tapped.Contains(b) || !ok && misses > 0)
					continue;
				tapped.Add(b);
				var said = During(() => Popped(b));
				Assert.Contains(said, l => l.StartsWith(ok ? "Level plays" : "Main Camera plays \"that was"));
				Assert.Equal(vibro, said.Contains("vibrate"));
				if (ok)
					hits++;
				else
					misses++;
			}
			return GlobalScript.GameStop;
		});
		return new[] { hits, misses };
	}

	// Stars by the wave levels' rule for one wave.
	protected static int WaveStars(int[] tally)
	{
		int hits = tally[0], misses = tally[1];
		return misses == 0 && hits >= 4 ? 3 : misses < 3 && hits >= 2 ? 2 : misses < 9 && hits > 1 ? 1 : 0;
	}

	protected static void ResultsShow(string level, int stars)
	{
		Assert.Equal(stars, PlayerPrefs.GetInt(level, -1));
		Assert.Equal(stars, PlayerPrefs.GetInt(level + "p", -1));
		Assert.True(GameObject.Find("BPanel"));
	}
}
