/*
 * Plays each level in the stub player and judges it by printed lines. A line of the form "<object>
 * plays "<clip>"" shows what was said and by whom. So the named balloon is read from the balloons'
 * speech, and a miss from the camera's "that was" line. The theory checks how a balloon script
 * reacts to speeding up, popping, reaching the top and a stopped game.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
	static int Size(GameObject b)
	{
		// Gives an index into small, middle and big, the order of the level's size clips.
		return b.GetComponent<MoveBalloonUp3d_3>().size;
	}

	static string Named(GameObject b)
	{
		// For red balloon(Clone) this gives: red balloon(Clone) plays "pop the red balloon".
		return b.name + " plays \"pop the " + b.name.Split(' ')[0] + " balloon\"";
	}

	[Fact]
	public void ColoursCountEveryBalloonOfTheNamedColour()
	{
		var level = StartLevel<InitGame2_2>("G2L2", 1);
		Assert.Contains(Printed, l => l.EndsWith("balloon(Clone) plays \"pop all the " + Balloons()[0].name.Split(' ')[0] + " ones\""));
		Assert.Equal(level.i1.color, level.i2.color);
		// Both indicators share one colour, and it is not white, the Image default.
		Assert.NotEqual(new Color(1, 1, 1), level.i1.color);
		// A tap far from every balloon says nothing.
		Assert.Empty(During(() => Player.Tap(-30, 30)));
		var tally = PopRightOnes((first, b) => b.name == first.name);
		Assert.True(tally[0] >= 4);
		Assert.Empty(Balloons());
		ResultsShow("G2L2", 2);
	}

	[Fact]
	public void FourBalloonsCountTheNamedOneThenTheFourth()
	{
		StartLevel<InitGame2_3>("G2L3", 1);
		Player.Frame();
		var s = Balloons();
		Assert.Contains(Named(s[0]), Printed);
		Popped(s[1]);
		Tap(s[0]);
		Until(() => Printed.Contains(Named(s[3])));
		// No camera line means the press was not answered as a miss.
		Assert.DoesNotContain(During(() => Tap(s[3])), l => l.StartsWith("Main Camera plays"));
		Until(() => GlobalScript.GameStop);
		ResultsShow("G2L3", 2);
	}

	[Fact]
	public void TheFourthIsAMissBeforeTheNamedOne()
	{
		StartLevel<InitGame2_3>("G2L3", 1);
		Player.Frame();
		var s = Balloons();
		Assert.Contains(During(() => Popped(s[3])), l => l.StartsWith("Main Camera plays \"that was"));
		Tap(s[0]);
		Until(() => GlobalScript.GameStop);
		ResultsShow("G2L3", 1);
	}

	[Fact]
	public void SizesCountTheNamedOneAndTheOthersSpeedAway()
	{
		var level = StartLevel<InitGame3>("G3L1", 2);
		PlayerPrefs.SetInt("G3L1", 3);
		Assert.Equal(0.5f, level.img.fillAmount);
		// The second round's three balloons come from one prefab: only the named one counts.
		level.ballon = level.ballon.Take(1).ToArray();
		for (int round = 0; round < 2; round++)
		{
			Until(() => Balloons().Length == 3);
			var s = Balloons();
			// The latest speech line names the size of the first balloon.
			Assert.Contains("pop the " + new[] { "small", "middle", "big" }[Size(s[0])] + " balloon", Printed.Last(l => l.Contains(" plays ")));
			if (round == 1)
				Assert.Single(During(() => Popped(s[1])), l => l.StartsWith("Main Camera plays \"that was"));
			var other = s[2].GetComponent<MoveBalloonUp3d_3>();
			var speed = other.speed;
			Player.Touch(s[0].transform.position.x, s[0].transform.position.y);
			// One touch on the named balloon multiplies each other balloon's speed by nine; for
			// example, 0.01 becomes 0.09.
			Assert.Equal(speed * 9, other.speed);
			Until(() => s.All(b => !b));
		}
		Until(() => GlobalScript.GameStop);
		Assert.Equal(0f, level.img.fillAmount);
		// The best result is only ever raised; "p" keeps the latest.
		Assert.Equal(3, PlayerPrefs.GetInt("G3L1", -1));
		Assert.Equal(2, PlayerPrefs.GetInt("G3L1p", -1));
	}

	[Fact]
	public void WavesCountEveryBalloonOfTheNamedSize()
	{
		StartLevel<InitGame3_2>("G3L2", 1);
		ResultsShow("G3L2", WaveStars(PopRightOnes((first, b) => Size(b) == Size(first))));
		Assert.Empty(Balloons());
	}

	[Fact]
	public void ThreeSizesCountTheNamedOneThenTheThird()
	{
		StartLevel<InitGame3_3>("G3L3", 1);
		Player.Frame();
		var s = Balloons();
		Popped(s[0]);
		Popped(s[1]);
		Until(() => s[2].GetComponent<AudioSource>().isPlaying);
		Assert.DoesNotContain(During(() => Tap(s[2])), l => l.StartsWith("Main Camera plays"));
		Until(() => GlobalScript.GameStop);
		ResultsShow("G3L3", 2);
	}

	[Fact]
	public void QuickWavesEndOnceNoBalloonOfTheNamedSizeIsLeft()
	{
		StartLevel<InitGame3_4>("G3L4", 1);
		var named = Balloons()[0].GetComponent<MoveBalloonUp3d_4>().size;
		ResultsShow("G3L4", WaveStars(PopRightOnes((first, b) => b.GetComponent<MoveBalloonUp3d_4>().size == named)));
		// Once none of the named size was left, the rest sped away: faster than any balloon starts.
		var rest = Balloons().Select(b => b.GetComponent<MoveBalloonUp3d_4>()).Where(b => b.size != named).ToArray();
		Assert.NotEmpty(rest);
		Assert.All(rest, b => Assert.True(b.speed > 0.03f));
	}

	[Fact]
	public void WavesCountTheNamedColourAndSizeWithoutVibrationWhenItIsOff()
	{
		StartLevel<InitGame3_5>("G3L5", 1);
		PlayerPrefs.SetInt("Vibro", 0);
		var tally = PopRightOnes((first, b) => b.name == first.name);
		Assert.True(tally[0] >= 5);
		Assert.Empty(Balloons());
		ResultsShow("G3L5", 2);
	}

	[Theory]
	[InlineData("G2L2")]
	[InlineData("G3L2")]
	[InlineData("G3L4")]
	[InlineData("G3L5")]
	public void BalloonsSpeedUpPopOnceLeaveAtTheTopAndDoNothingWhileTheGameIsStopped(string level)
	{
		Start(level);
		Until(() => Balloons().Length >= 3);
		Player.Frame();
		var b = Balloons();
		// The balloon script is the last MonoBehaviour, because Balloon adds it after Detonator
		// and DetonatorSparks; its type differs by level, so its speed field is read by
		// reflection.
		var script = b[0].GetComponents<MonoBehaviour>().Last();
		var speed = script.GetType().GetField("speed");
		var before = (float)speed.GetValue(script);
		b[0].SendMessage("SetSpeedMax");
		Assert.Equal(before * 9, (float)speed.GetValue(script));

		var said = During(() =>
		{
			b[1].SendMessage("boom");
			b[1].SendMessage("boom");
			Until(() => b[1].transform.position.y < -100);
		});
		// Two booms give exactly one explode, hiss or bang line, so a balloon pops only once.
		Assert.Single(said, l => l.EndsWith(" explodes") || l.EndsWith("\"air hisses out\"") || l.EndsWith("\"bang\""));
		// Wait(3.9) runs 234 frames and Wait(0.2) runs 12 more, so the popped balloon is removed
		// between the two waits.
		Player.Wait(3.9f);
		Assert.True(b[1]);
		Player.Wait(0.2f);
		Assert.False(b[1]);

		b[2].transform.position = new Vector3(0, 37, 0);
		Player.Frame();
		// Once moved to y 37, the balloon is gone after one frame.
		Assert.False(b[2]);

		GlobalScript.GameStop = true;
		b = Balloons();
		b[0].transform.position = new Vector3(0, 37, 0);
		Player.Frame();
		// With GameStop set, the same move leaves the balloon in place.
		Assert.True(b[0]);
	}
}
