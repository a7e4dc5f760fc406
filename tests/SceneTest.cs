using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scene, the singletons and PlayerPrefs are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a new demo scene with empty PlayerPrefs.</summary>
public abstract class SceneTest
{
	protected DemoScene scene;

	protected SceneTest()
	{
		PlayerPrefs.DeleteAll();
		scene = new DemoScene();
	}

	/// <summary>What the action wrote through Debug.Log.</summary>
	protected static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
