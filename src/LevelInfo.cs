/*
 * Holds one level (planet) of a universe and reads it from the single line of text that
 * UniversumManager.LoadLevels builds from a level element of a planets file. The line holds the
 * values of the level's first six children, each followed by '!', then the first mission's child
 * values joined with '|', a '!', and the active event's child values joined with '|'. The event
 * contributes as many values as the first mission has children.
 */
using System;

public class LevelInfo{

	public LevelInfo() { }

	public bool Unlocked
	{
		get {return unlocked;}
		set {unlocked = value;}
	}

	public bool HasActiveEvent
	{
		get {return hasActiveEvent;}
		set {hasActiveEvent = value;}
	}

	public int StarNumber
	{
		get {return starNumber;}
		set {starNumber = value;}
	}

	/// <summary>
	/// The 1-based numbers of the levels that completing this level unlocks, joined with ':', such
	/// as "2:3"; "0" unlocks nothing. It is never saved, so it stays as the file has it.
	/// </summary>
	public string UnlocksLevels
	{
		get {return unlocksLevels;}
		set {unlocksLevels = value;}
	}

	public int Expires
	{
		get {return expires;}
		set {expires = value;}
	}

	public MissionInfo FirstMission
	{
		get {return firstMission;}
		set {firstMission = value;}
	}

	public MissionInfo ActiveEvent
	{
		get {return activeEvent;}
		set {activeEvent = value;}
	}

	/// <summary>
	/// Needs eight '!'-separated parts in the order of the level element's children: unlocked,
	/// hasActiveEvent, starNumber, a fourth child, unlocksLevels, expires, the first mission and
	/// the active event. SaveLevels writes HasActiveEvent into both the second and the fourth
	/// child, so the fourth is a copy and is not read. A text value containing '!' shifts every
	/// later part.
	/// </summary>
	public void ParseString(string pars)
	{
		string[] split = pars.Split('!');
		unlocked = Convert.ToBoolean(split[0]);
		hasActiveEvent = Convert.ToBoolean(split[1]);
		starNumber = Convert.ToInt32(split[2]);
		unlocksLevels = split[4];
		expires = Convert.ToInt32(split[5]);
		firstMission = new MissionInfo();
		firstMission.ParseString(split[6]);
		activeEvent = new MissionInfo();
		activeEvent.ParseString(split[7]);
	}

	private bool unlocked;

	private bool hasActiveEvent;

	private int starNumber;

	private string unlocksLevels;

	private int expires;

	private MissionInfo firstMission;

	private MissionInfo activeEvent;
}
