/*
 * Holds one weapon upgrade's stats and converts them to and from a single line of text. toString
 * joins the fields with '|' in a fixed order that parseString reads back by position, so the two
 * must change together.
 */
using UnityEngine;
using System;

public class Upgrade{

	public Upgrade(string nam, float dm, int hp, float stu, float scat, float crit, float fir, int gunN, bool unlock)
	{
		name = nam;
		fireRate = fir;
		damage = dm;
		health = hp;
		stun = stu;
		scater = scat;
		critical = crit;
		gunNum = gunN;
		unlocked = unlock;
	}
	
	/// <summary>
	/// Copies every field, so later changes to either object leave the other unaffected.
	/// </summary>
	public Upgrade(Upgrade nov)
	{
		name = nov.name;
		fireRate = nov.FireRate;
		damage = nov.Damage;
		health = nov.Health;
		stun = nov.Stun;
		scater = nov.Scater;
		critical = nov.Critical;
		gunNum = nov.GunNum;
		unlocked = nov.Unlocked;
	}
		
	
	public Upgrade() { }
	
	public bool Unlocked
	{
		get {return unlocked;}
		set {unlocked = value;}
	}
	
	public string Name
	{
		get {return name;}
		set {name = value;}
	}
	
	public float Damage
	{
		get {return damage;}
		set { damage = value;}
	}
	
	public int Health
	{
		get {return health;}
		set {health = value;}
	}
	
	public int GunNum
	{
		get {return gunNum;}
		set {gunNum = value;}
	}
	
	public float Stun
	{
		get {return stun;}
		set {stun = value;}
	}
	
	public float FireRate
	{
		get {return fireRate;}
		set {fireRate = value;}
	}
	
	public float Critical
	{
		get {return critical;}
		set {critical = value;}
	}
	
	public float Scater
	{
		get {return scater;}
		set {scater = value;}
	}
	
	public string toString ()
	{
		// Field order is name, health, damage, stun, critical, fireRate, scater, gunNum, unlocked,
		// which differs from the constructor's argument order.
		return name + "|" + health + "|" + damage + "|" + stun + "|" + critical + "|" + fireRate + "|" + scater + "|" + gunNum + "|" + unlocked;
	}
	
	/// <summary>
	/// Needs at least nine '|'-separated fields, because fewer makes the index lookups throw, and a
	/// name containing '|' shifts every later field. The True or False text written by toString is
	/// what Convert.ToBoolean reads back.
	/// </summary>
	public void parseString(string pars)
	{
		string[] split = pars.Split('|');
		name = split[0];
		health = Convert.ToInt32(split[1]);
		damage = (float)Convert.ToDouble(split[2]);
		stun = (float)Convert.ToDouble(split[3]);
		critical = (float)Convert.ToDouble(split[4]);
		fireRate = (float)Convert.ToDouble(split[5]);
		scater = (float)Convert.ToDouble(split[6]);
		gunNum = Convert.ToInt32(split[7]);
		unlocked = Convert.ToBoolean(split[8]);
	}
	
	private bool unlocked;
	
	private float damage;
	
	private int health;
	
	private int gunNum;
	
	private float stun;
	
	private float fireRate;
	
	private float critical;
	
	private float scater;
	
	/// <summary>
	/// A record made with the empty constructor keeps this name until Name is set.
	/// </summary>
	private string name = "Default";
}
