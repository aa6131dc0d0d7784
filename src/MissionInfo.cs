/*
 * Holds one mission, either a level's first mission or an event, and reads it from the single line
 * of text that UniversumManager and EventManager build from a mission element of the XML files.
 * The line holds the element's child values in document order joined with '|', and the enemy
 * names inside one field are joined with ';'. ParseString reads the fields by position in the
 * order the managers write them back, so the XML children, this reader and the savers must change
 * together.
 */
using System;

public class MissionInfo{

	public MissionInfo() { }

	public bool Unlocked
	{
		get {return unlocked;}
		set {unlocked = value;}
	}

	/// <summary>
	/// How many times the mission was completed; LoadingManager adds one per completion.
	/// </summary>
	public int Passed
	{
		get {return passed;}
		set {passed = value;}
	}

	public string Name
	{
		get {return name;}
		set {name = value;}
	}

	public int CoinReward
	{
		get {return coinReward;}
		set {coinReward = value;}
	}

	public string SpecialReward
	{
		get {return specialReward;}
		set {specialReward = value;}
	}

	public string Description
	{
		get {return description;}
		set {description = value;}
	}

	/// <summary>
	/// Never empty after ParseString: an empty field gives one empty name, which the savers need,
	/// because they index the last entry.
	/// </summary>
	public string[] EnemysOnMission
	{
		get {return enemysOnMission;}
		set {enemysOnMission = value;}
	}

	/// <summary>
	/// TestGameScript compares it with "Classic1", "Classic2" and "Classic3".
	/// </summary>
	public string MissionType
	{
		get {return missionType;}
		set {missionType = value;}
	}

	public int Difficulty
	{
		get {return difficulty;}
		set {difficulty = value;}
	}

	/// <summary>
	/// LoadingManager saves a completed mission into its level only when this is false.
	/// </summary>
	public bool IsEvent
	{
		get {return isEvent;}
		set {isEvent = value;}
	}

	public string BonusMissionType
	{
		get {return bonusMissionType;}
		set {bonusMissionType = value;}
	}

	public string BonusMissionDescription
	{
		get {return bonusMissionDescription;}
		set {bonusMissionDescription = value;}
	}

	public string BonusRewards
	{
		get {return bonusRewards;}
		set {bonusRewards = value;}
	}

	/// <summary>
	/// The universe the mission belongs to, 1 to 3, which picks the planets file LoadingManager
	/// loads and saves.
	/// </summary>
	public int LevelSet
	{
		get {return levelSet;}
		set {levelSet = value;}
	}

	/// <summary>
	/// The 1-based number of the mission's level inside its universe, so 1 means levels[0].
	/// </summary>
	public int LevelID
	{
		get {return levelID;}
		set {levelID = value;}
	}

	/// <summary>
	/// Needs at least fifteen '|'-separated fields in this order: unlocked, passed, name,
	/// coinReward, specialReward, description, enemysOnMission, missionType, difficulty, isEvent,
	/// bonusMissionType, bonusMissionDescription, bonusRewards, levelSet, levelID. The savers write
	/// back the first thirteen by position and leave levelSet and levelID as they are in the file.
	/// A text field containing '|' shifts every later field. The True or False text written by
	/// ToString is what Convert.ToBoolean reads back.
	/// </summary>
	public void ParseString(string pars)
	{
		string[] split = pars.Split('|');
		unlocked = Convert.ToBoolean(split[0]);
		passed = Convert.ToInt32(split[1]);
		name = split[2];
		coinReward = Convert.ToInt32(split[3]);
		specialReward = split[4];
		description = split[5];
		enemysOnMission = split[6].Split(';');
		missionType = split[7];
		difficulty = Convert.ToInt32(split[8]);
		isEvent = Convert.ToBoolean(split[9]);
		bonusMissionType = split[10];
		bonusMissionDescription = split[11];
		bonusRewards = split[12];
		levelSet = Convert.ToInt32(split[13]);
		levelID = Convert.ToInt32(split[14]);
	}

	private bool unlocked;

	private int passed;

	private string name;

	private int coinReward;

	private string specialReward;

	private string description;

	private string[] enemysOnMission;

	private string missionType;

	private int difficulty;

	private bool isEvent;

	private string bonusMissionType;

	private string bonusMissionDescription;

	private string bonusRewards;

	private int levelSet;

	private int levelID;
}
