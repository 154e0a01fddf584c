/*
 * Tests drive the game's menu, settings, level list, results panel and moving background through
 * the Play base class. Each test loads a scene with Start and runs frames through Player. It then
 * checks one of three things: the GlobalScript found on the "Control" object, the saved
 * PlayerPrefs, or the lines printed inside an action, which During captures. Restart makes a fresh
 * engine on the same prefs file, so a later step sees what an earlier one saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Counts OnMouseDown calls so a test can tell whether a touch reached the object it is added
	/// to.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public int downs;

		void OnMouseDown()
		{
			downs++;
		}
	}

	/// <summary>
	/// Finds "Control" anew on every call, so call it again after each Start or Restart instead of
	/// keeping an earlier result.
	/// </summary>
	static GlobalScript Control()
	{
		return GameObject.Find("Control").GetComponent<GlobalScript>();
	}

	[Fact]
	public void StartSetsTheGameRunningAndHidesThePanels()
	{
		// Sets the stopped state first, so the asserts show the Start scene clears it rather than
		// passing on defaults.
		GlobalScript.GameStop = true;
		Time.timeScale = 0;
		Start("Start");
		Assert.False(GlobalScript.GameStop);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(45, Application.targetFrameRate);
		var control = Control();
		Assert.False(control.SettingsPanel.activeSelf);
		Assert.False(control.BuyPanel.activeSelf);
		Assert.False(control.WPanel.activeSelf);
	}

	[Fact]
	public void MenuButtonsOpenAndCloseTheirPanelsCallOutAndPauseTheSound()
	{
		Start("Start");
		var control = Control();
		// Each Show method toggles its panel: the first call opens it and the second call closes
		// it again.
		control.ShowSettingsPanel();
		control.ShowBuyPanel();
		Assert.True(control.SettingsPanel.activeSelf && control.BuyPanel.activeSelf);
		control.ShowSettingsPanel();
		control.ShowBuyPanel();
		Assert.False(control.SettingsPanel.activeSelf || control.BuyPanel.activeSelf);
		// During returns only the non-empty lines printed inside the action, in order, so this
		// checks both calls and nothing else.
		Assert.Equal(new[] { "open https://play.google.com/store/apps/details?id=com.NorraNor.Balloons", "quit" }, During(() =>
		{
			control.bay();
			control.Exit();
		}));
		control.SetGroup(2);
		Assert.Equal(2, GlobalScript.gr);

		// A fresh engine on the same prefs, then a level scene whose audio sources are expected to
		// be playing until PauseAllSound.
		Restart();
		Start("G3L2");
		var sounds = (AudioSource[])Object.FindObjectsOfType(typeof(AudioSource));
		Assert.Contains(sounds, s => s.isPlaying);
		Control().PauseAllSound();
		Assert.DoesNotContain(sounds, s => s.isPlaying);
	}

	[Fact]
	public void VibrationIsOnUntilTurnedOffAndTheChoiceIsKept()
	{
		Start("Start");
		Control().ShowSettingsPanel();
		// One frame lets the opened panel set itself up before Ok is read.
		Player.Frame();
		var setting = Control().SettingsPanel.GetComponent<Setting>();
		Assert.True(setting.Ok.activeSelf);
		setting.VibroOnOff();
		Assert.False(setting.Ok.activeSelf);

		// After Restart the toggle made above must still be off, which shows it was saved;
		// toggling back stores 1 under "Vibro".
		Restart();
		Start("Start");
		Control().ShowSettingsPanel();
		Player.Frame();
		setting = Control().SettingsPanel.GetComponent<Setting>();
		Assert.False(setting.Ok.activeSelf);
		setting.VibroOnOff();
		Assert.True(setting.Ok.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Vibro", 0));
		Assert.Equal(new[] { "open market://details?id=com.NorraNor.BalloonsFREE" }, During(setting.Raiting));
	}

	[Fact]
	public void TheLevelListShowsTheStarsOfAPlayedLevelAndStartsLevels()
	{
		// With one round the level ends on its own, and Until gives up after 20000 frames; the
		// star count is then saved under the scene name.
		StartLevel<InitGame3>("G3L1", 1);
		Until(() => GlobalScript.GameStop);
		Assert.Equal(1, PlayerPrefs.GetInt("G3L1", -1));
		Player.Key(KeyCode.Escape);
		Assert.Equal(new[] { "G3L1 star 1" }, Player.Objects.Select(o => o.name).Where(n => n.StartsWith("G3L1 star")));
		var star = GameObject.Find("G3L1 star 1");
		// ShowStar rereads the prefs on each message, so the star hides at 0 and shows again at 1.
		PlayerPrefs.SetInt("G3L1", 0);
		star.SendMessage("ShowStar");
		Assert.False(star.activeSelf);
		PlayerPrefs.SetInt("G3L1", 1);
		star.SendMessage("ShowStar");
		Assert.True(star.activeSelf);

		var control = Control();
		// An unknown scene prints an error and leaves GL loaded, while a real one shows WPanel at
		// once and is loaded only on the next frame.
		Assert.Contains("there is no scene G9L9", During(() =>
		{
			control.StartGameLevel("G9L9");
			Player.Frame();
		}));
		Assert.Equal("GL", Application.loadedLevelName);
		control.StartGameLevel("G3L4");
		Assert.True(control.WPanel.activeSelf);
		Player.Frame();
		Assert.Equal("G3L4", Application.loadedLevelName);
	}

	[Fact]
	public void ATouchOnALevelButtonSendsItOnMouseDown()
	{
		Start("GL");
		var button = GameObject.Find("G3L3");
		var receiver = button.AddComponent<Receiver>();
		// A touch one unit off the button still counts as one down, and the later touch and tap
		// add no second one.
		Player.Touch(button.transform.position.x + 1, button.transform.position.y - 1);
		Assert.Equal(1, receiver.downs);
		Player.Touch(0, 30);
		Player.Tap(button.transform.position.x, button.transform.position.y);
		Assert.Equal(1, receiver.downs);
	}

	/// <summary>
	/// Each row gives the saved result, the cup sprite's name, the voice line, and the active stars
	/// and playing effects as digits of their positions; for example, result 1 gives stars "1" but
	/// effects "12".
	/// </summary>
	[Theory]
	[InlineData(0, "no cup", new string[0], "", "")]
	[InlineData(1, "bronze cup", new[] { "BPanel plays \"not bad\"" }, "1", "2")]
	[InlineData(2, "silver cup", new[] { "BPanel plays \"good\"" }, "12", "13")]
	[InlineData(3, "gold cup", new[] { "BPanel plays \"excellent\"" }, "123", "123")]
	public void TheResultsPanelShowsTheCupOfTheSavedResult(int result, string cup, string[] voice, string stars, string effects)
	{
		Start("G3L2");
		Assert.False(GameObject.Find("BPanel"));
		PlayerPrefs.SetInt("G3L2p", result);
		Assert.Equal(voice, During(() => Control().ShowBetweenPanel()));
		Assert.True(GlobalScript.GameStop);
		var kubok = GameObject.Find("BPanel").GetComponent<ShowKubok>();
		Assert.Equal(cup, kubok.KubokImage.sprite.name);
		Assert.Equal(stars, string.Concat(new[] { kubok.S1, kubok.S2, kubok.S3 }.Select((s, i) => s.activeSelf ? (i + 1).ToString() : "")));
		Assert.Equal(effects, string.Concat(new[] { kubok.PS1, kubok.PS2, kubok.PS3 }.Select((p, i) => p.isPlaying ? (i + 1).ToString() : "")));
	}

	[Fact]
	public void TheBackgroundMovesAndComesBackPastItsEdges()
	{
		Start("Start");
		Player.Frame();
		var fon = GameObject.Find("Fon").transform;
		var balloons = Player.Objects.Where(o => o.GetComponent<BallonV>() != null).Select(o => o.transform).ToArray();
		Assert.Equal(15, balloons.Length);
		Assert.All(balloons, b => Assert.Same(fon, b.parent));
		var up = GameObject.Find("MoveUpBalloon").transform;
		var plane = GameObject.Find("Samolet").transform;
		var cloud = GameObject.Find("Oblako").transform;
		// From the origin, one frame shows direction: both balloons rise while the plane and cloud
		// move left.
		balloons[0].position = up.position = plane.position = cloud.position = new Vector3(0, 0, 0);
		Player.Frame();
		Assert.True(balloons[0].position.y > 0 && up.position.y > 0 && plane.position.x < 0 && cloud.position.x < 0);

		// Each object is put just past its edge, so one frame wraps it to the far side: the plane
		// to x 80 and the cloud to x 27.
		balloons[0].position = new Vector3(0, 80, 0);
		up.position = new Vector3(0, 1085, 0);
		plane.position = new Vector3(-39.95f, 10, 0);
		cloud.position = new Vector3(-29.99f, 0, 0);
		Player.Frame();
		Assert.InRange(balloons[0].position.y, -70, -30);
		Assert.InRange(up.position.y, -1068, -1000);
		Assert.Equal(80, plane.position.x);
		Assert.Equal(27, cloud.position.x);

		Start("G3L2");
		// After 25.5 seconds obloko2 drifts left, and past the left edge it is destroyed rather
		// than wrapped, so Unity's null check on it turns false.
		Player.Wait(25.5f);
		var crossing = GameObject.Find("obloko2");
		var x = crossing.transform.position.x;
		Player.Frame();
		Assert.True(crossing.transform.position.x < x);
		crossing.transform.position = new Vector3(-29.99f, 0, 7);
		Player.Frame();
		Assert.False(crossing);
	}
}
