using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the host's scenes on a fresh engine with no saved prefs, and reads what the stand-ins print.
public abstract class Play
{
	readonly StringWriter output = new StringWriter();

	protected Play()
	{
		Console.SetOut(output);
		Player.Reset(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs"));
		Scenes.Register();
	}

	protected string[] Printed
	{
		get { return output.ToString().Split(Environment.NewLine); }
	}

	protected void Start(string scene)
	{
		Player.Load(scene);
		Player.Frame();
	}
}
