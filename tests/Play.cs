using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// runs typed commands through the start, as a player would, and reads what the game holds
static class Play
{
	/// <summary>
	/// Console.Out is process-wide and shared, so the commands' printed output is captured here.
	/// The finally block restores the old writer even when a command throws.
	/// </summary>
	public static string Run(params string[] lines)
	{
		StringWriter output = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(output);
		try { foreach (string line in lines) Host.Run(line); }
		finally { Console.SetOut(old); }
		return output.ToString();
	}

	// a race scene past its countdown, the ship selected as at a fresh start
	public static string Race(params string[] lines)
	{
		// shipSelected is static and outlives a scene, so it is reset here before the 200-frame
		// countdown.
		ShipSelectButton.shipSelected = RacerCategory.MONKEY;
		return Run("scene race", "frames 200") + Run(lines);
	}

	public static T Get<T>(string obj, string path) { return (T)Host.Get(GameObject.Find(obj), path); }
}
