/*
 * Serializable value type holding a name, a count and a flag, all set by its constructor.
 */
using UnityEngine;
using System;

[System.Serializable]
public struct achievementData
{
	public string name; // achievement_name
	public int times;
	public bool poop;
	
	// constructor
	public achievementData(string name, int times, bool poop)
	{
		this.name = name;
		this.times = times;
		this.poop = poop;
	}
	
	
}
