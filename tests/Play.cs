using System;
using System.IO;
using com.unity3d.player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes through its commands, with saved settings of its own, and
// reads what they print.
public abstract class Play
{
	protected StringWriter output = new StringWriter();

	protected Play()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Console.SetOut(output);
		Device.rotation = 0;
		Device.orientation = 1;
	}

	protected static void Start(string scene, params string[] commands) { Start(scene, false, commands); }

	protected static void Start(string scene, bool android, params string[] commands)
	{
		Host.Start(scene, android);
		Run(commands);
	}

	protected static void Run(params string[] commands)
	{
		foreach (var command in commands) Host.Run(command);
	}

	protected static Transform Find(string name) { return GameObject.Find(name).transform; }
}
