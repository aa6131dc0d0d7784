/*
 * Holds one turret's stats and reads them from the single line of text that
 * TurretManager.LoadTurrets builds from a turret element of turretsInfo.xml. Every child except
 * the upgradeInfo one adds its value and a '!', in document order. The upgradeInfo child is
 * appended after them: its upgrades are joined with '#', the fields of one upgrade with '|', and
 * each field is written as its element name, ';' and its value.
 */
using System;

public class TurretInfo{

	public TurretInfo() { }

	public int BonusMoney
	{
		get {return bonusMoney;}
		set {bonusMoney = value;}
	}

	public bool Bought
	{
		get {return bought;}
		set {bought = value;}
	}

	public float CriticalChance
	{
		get {return criticalChance;}
		set {criticalChance = value;}
	}

	public float CriticalMultiplier
	{
		get {return criticalMultiplier;}
		set {criticalMultiplier = value;}
	}

	public float Damage
	{
		get {return damage;}
		set {damage = value;}
	}

	public float FireRate
	{
		get {return fireRate;}
		set {fireRate = value;}
	}

	public bool Homing
	{
		get {return homing;}
		set {homing = value;}
	}

	public int Level
	{
		get {return level;}
		set {level = value;}
	}

	public int MaxHealth
	{
		get {return maxHealth;}
		set {maxHealth = value;}
	}

	public string Name
	{
		get {return name;}
		set {name = value;}
	}

	public float OverTimeDamage
	{
		get {return overTimeDamage;}
		set {overTimeDamage = value;}
	}

	public float OverTimeDuration
	{
		get {return overTimeDuration;}
		set {overTimeDuration = value;}
	}

	/// <summary>
	/// Saved as the enum name, such as RowSimultaneous, and read back from it.
	/// </summary>
	public ScatterTypes ScatterTip
	{
		get {return scatterTip;}
		set {scatterTip = value;}
	}

	public int ScatterCount
	{
		get {return scatterCount;}
		set {scatterCount = value;}
	}

	public float SplashRadius
	{
		get {return splashRadius;}
		set {splashRadius = value;}
	}

	public float StunChance
	{
		get {return stunChance;}
		set {stunChance = value;}
	}

	public float StunDuration
	{
		get {return stunDuration;}
		set {stunDuration = value;}
	}

	public bool Unlocked
	{
		get {return unlocked;}
		set {unlocked = value;}
	}

	/// <summary>
	/// Needs at least nineteen '!'-separated stat values in the order SaveTurrets writes them:
	/// bonusMoney, bought, criticalChance, criticalMultiplier, damage, fireRate, homing, level,
	/// maxHealth, name, overTimeDamage, overTimeDuration, scatterTip, scatterCount, splashRadius,
	/// a sixteenth value, stunChance, stunDuration, unlocked. SaveTurrets writes SplashRadius into
	/// both the fifteenth and the sixteenth child, so the sixteenth is a copy and is not read. The
	/// part after the last '!' holds the upgrades, which SaveTurrets does not write back, so they
	/// are not kept. Numbers are read with
	/// the same culture ToString wrote them in, and a value containing '!', '#' or '|' shifts the
	/// later fields.
	/// </summary>
	public void ParseString(string pars)
	{
		string[] split = pars.Split('!');
		bonusMoney = Convert.ToInt32(split[0]);
		bought = Convert.ToBoolean(split[1]);
		criticalChance = (float)Convert.ToDouble(split[2]);
		criticalMultiplier = (float)Convert.ToDouble(split[3]);
		damage = (float)Convert.ToDouble(split[4]);
		fireRate = (float)Convert.ToDouble(split[5]);
		homing = Convert.ToBoolean(split[6]);
		level = Convert.ToInt32(split[7]);
		maxHealth = Convert.ToInt32(split[8]);
		name = split[9];
		overTimeDamage = (float)Convert.ToDouble(split[10]);
		overTimeDuration = (float)Convert.ToDouble(split[11]);
		scatterTip = (ScatterTypes)Enum.Parse(typeof(ScatterTypes), split[12]);
		scatterCount = Convert.ToInt32(split[13]);
		splashRadius = (float)Convert.ToDouble(split[14]);
		stunChance = (float)Convert.ToDouble(split[16]);
		stunDuration = (float)Convert.ToDouble(split[17]);
		unlocked = Convert.ToBoolean(split[18]);
	}

	private int bonusMoney;

	private bool bought;

	private float criticalChance;

	private float criticalMultiplier;

	private float damage;

	private float fireRate;

	private bool homing;

	private int level;

	private int maxHealth;

	private string name;

	private float overTimeDamage;

	private float overTimeDuration;

	private ScatterTypes scatterTip;

	private int scatterCount;

	private float splashRadius;

	private float stunChance;

	private float stunDuration;

	private bool unlocked;

}
