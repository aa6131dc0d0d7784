/*
 * Loads and saves the levels of one of three universes from planets{n}Info.xml, where the
 * constructor keeps n between 1 and 3. As with the turret file, files come from streaming assets
 * until PlayerPrefs holds "fristReadLevels", which SaveLevels sets, and from the persistent copy
 * after that; saves always go to persistent data. The class is not a MonoBehaviour, so a caller
 * has to run its IEnumerator methods, for example with StartCoroutine. SaveLevels reads the levels
 * array, so LoadLevels must have finished first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Collections;
using System.Linq.Expressions;

using UnityEngine;

public class UniversumManager{

	public LevelInfo[] levels;
	public int unversum;

	public UniversumManager(int val){
		// Out-of-range values fall back to 1: 0, -2 or 4 all become 1, while 2 stays 2.
		if(val <=0  || val >3){
			unversum = 1;
		}
		else{
			unversum = val;
		}
	}

	public IEnumerator LoadLevels (){

		string filePath;

		if(PlayerPrefs.HasKey("fristReadLevels")){
			filePath = Path.Combine (Application.persistentDataPath, "planets"+unversum+"Info.xml");
		}
		else{
			filePath = Path.Combine (Application.streamingAssetsPath, "planets"+unversum+"Info.xml");
		}

		string result;
		
		if(filePath.Contains("://")){
			WWW www = new WWW(filePath);
			yield return www;
			result=www.text;
			www.Dispose();
		}
		else{
			result = File.ReadAllText(filePath);
		}

		XElement xml = XElement.Parse(result);

		IEnumerable<XElement> xmls = xml.Elements();



		int lvlnumber = xmls.Count();

		levels = new LevelInfo[lvlnumber];

		string helpString = string.Empty;


		for(int i= 0 ;i<lvlnumber;i++){
			
			levels[i] = new LevelInfo();
			helpString=string.Empty;

			IEnumerable<XElement> xmls2 = xmls.ElementAt(i).Elements();

			int lvlnumber2 = xmls2.Count();
			// Every child except the last two is a plain value followed by "!".
			for(int j=0;j<lvlnumber2-2;j++){
				helpString+=xmls2.ElementAt(j).Value+"!";
			}

			// The second-to-last child is the first mission; its children's values are joined with
			// "|" and closed with "!".
			IEnumerable<XElement> missionXmls = xmls2.ElementAt(lvlnumber2-2).Elements();
			int innernumber = missionXmls.Count();
			for(int j=0;j<innernumber-1;j++){
				helpString+=missionXmls.ElementAt(j).Value+"|";
			}
			helpString+=missionXmls.ElementAt(innernumber-1).Value+"!";

			// The last child is the active event; it reuses the first mission's child count, so
			// both blocks need the same number of children. A level with values U and E gives
			// "U!E!m1|m2!e1|e2".
			missionXmls=xmls2.ElementAt(lvlnumber2-1).Elements();
			for(int j=0;j<innernumber-1;j++){
				helpString+=missionXmls.ElementAt(j).Value+"|";
			}
			helpString+=missionXmls.ElementAt(innernumber-1).Value;

			levels[i].ParseString(helpString);
		}
		
		yield break;
	}

	public IEnumerator SaveLevels(){
		
		string filePath;
		
		if(PlayerPrefs.HasKey("fristReadLevels")){
			filePath = Path.Combine (Application.persistentDataPath, "planets"+unversum+"Info.xml");
		}
		else{
			filePath = Path.Combine (Application.streamingAssetsPath, "planets"+unversum+"Info.xml");
			PlayerPrefs.SetInt("fristReadLevels",1);
		}

		string result;
		
		if(filePath.Contains("://")){
			WWW www = new WWW(filePath);
			yield return www;
			result=www.text;
			www.Dispose();
		}
		else{
			result = File.ReadAllText(filePath);
		}

		XElement xmlNov = XElement.Parse(result);
		IEnumerable<XElement> xmls = xmlNov.Elements();

		int lvlnumber = xmls.Count();

		for(int i=0;i<levels.Length;i++){
			string helpString=string.Empty;
			// The enemy list is joined with ";" and has no separator after the last entry, so
			// ["a","b"] gives "a;b"; an empty array throws at index -1.
			for(int j=0;j<levels[i].FirstMission.EnemysOnMission.Length-1;j++){
				helpString+= levels[i].FirstMission.EnemysOnMission[j]+";";
			}
			helpString+=levels[i].FirstMission.EnemysOnMission[levels[i].FirstMission.EnemysOnMission.Length-1];


			IEnumerable<XElement> helpXml= xmls.ElementAt(i).Elements();

			// Level children are written by position, with 6 holding the first mission and 7 the
			// active event; child 4 keeps the value it was read with.
			helpXml.ElementAt(0).Value=levels[i].Unlocked.ToString();
			helpXml.ElementAt(1).Value=levels[i].HasActiveEvent.ToString();
			helpXml.ElementAt(2).Value=levels[i].StarNumber.ToString();
			helpXml.ElementAt(3).Value=levels[i].HasActiveEvent.ToString();

			helpXml.ElementAt(5).Value=levels[i].Expires.ToString();

			IEnumerable<XElement> helpXml2= helpXml.ElementAt(6).Elements();

			helpXml2.ElementAt(0).Value=levels[i].FirstMission.Unlocked.ToString();
			helpXml2.ElementAt(1).Value=levels[i].FirstMission.Passed.ToString();
			helpXml2.ElementAt(2).Value=levels[i].FirstMission.Name;
			helpXml2.ElementAt(3).Value=levels[i].FirstMission.CoinReward.ToString();
			helpXml2.ElementAt(4).Value=levels[i].FirstMission.SpecialReward;
			helpXml2.ElementAt(5).Value=levels[i].FirstMission.Description;
			helpXml2.ElementAt(6).Value=helpString;
			helpXml2.ElementAt(7).Value=levels[i].FirstMission.MissionType;
			helpXml2.ElementAt(8).Value=levels[i].FirstMission.Difficulty.ToString();
			helpXml2.ElementAt(9).Value=levels[i].FirstMission.IsEvent.ToString();
			helpXml2.ElementAt(10).Value=levels[i].FirstMission.BonusMissionType.ToString();
			helpXml2.ElementAt(11).Value=levels[i].FirstMission.BonusMissionDescription;
			helpXml2.ElementAt(12).Value=levels[i].FirstMission.BonusRewards;

			// The list is rebuilt the same way for the active event's enemies.
			helpString=string.Empty;
			for(int j=0;j<levels[i].ActiveEvent.EnemysOnMission.Length-1;j++){
				helpString+= levels[i].ActiveEvent.EnemysOnMission[j]+";";
			}
			helpString+=levels[i].ActiveEvent.EnemysOnMission[levels[i].ActiveEvent.EnemysOnMission.Length-1];

			helpXml2= helpXml.ElementAt(7).Elements();
			helpXml2.ElementAt(0).Value=levels[i].ActiveEvent.Unlocked.ToString();
			helpXml2.ElementAt(1).Value=levels[i].ActiveEvent.Passed.ToString();
			helpXml2.ElementAt(2).Value=levels[i].ActiveEvent.Name;
			helpXml2.ElementAt(3).Value=levels[i].ActiveEvent.CoinReward.ToString();
			helpXml2.ElementAt(4).Value=levels[i].ActiveEvent.SpecialReward;
			helpXml2.ElementAt(5).Value=levels[i].ActiveEvent.Description;
			helpXml2.ElementAt(6).Value=helpString;
			helpXml2.ElementAt(7).Value=levels[i].ActiveEvent.MissionType;
			helpXml2.ElementAt(8).Value=levels[i].ActiveEvent.Difficulty.ToString();
			helpXml2.ElementAt(9).Value=levels[i].ActiveEvent.IsEvent.ToString();
			helpXml2.ElementAt(10).Value=levels[i].ActiveEvent.BonusMissionType.ToString();
			helpXml2.ElementAt(11).Value=levels[i].ActiveEvent.BonusMissionDescription;
			helpXml2.ElementAt(12).Value=levels[i].ActiveEvent.BonusRewards;

			helpString=string.Empty;

		}
		
		// The output always goes to persistent data, whichever file was read.
		filePath = Path.Combine (Application.persistentDataPath, "planets"+unversum+"Info.xml");
		xmlNov.Save(filePath);
	}

}
