/*
 * Keeps a persistent object that loads turret stats from turretsInfo.xml into the turrets array
 * and writes them back. Until the PlayerPrefs key "fristReadTurrets" exists, files are read from
 * the bundled streaming-assets copy, and after that from the persistent-data copy. SaveTurrets
 * sets the key on its first run and always writes to persistent data, so once a save has run,
 * later loads read the saved file. Loading flattens each turret element into a delimited string
 * for TurretInfo.ParseString, and saving writes fields back by child position, so the XML child
 * order must stay fixed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Collections;
using System.Linq.Expressions;

using UnityEngine;

public class TurretManager : MonoBehaviour {

	public TurretInfo[] turrets;
	/// <summary>
	/// Static flag other scripts can poll; it is cleared when a load starts and set only after
	/// every turret is parsed, so an exception while parsing leaves it false.
	/// </summary>
	public static bool loadedTurrets=false;

	void Awake(){
		transform.name = "TurretManager";
		// Survives scene loads, so the turrets array stays available across scenes.
		DontDestroyOnLoad(gameObject);
		StartCoroutine(LoadTurrets());
	}

	public IEnumerator LoadTurrets(){

		loadedTurrets = false;
		string filePath;

		if(PlayerPrefs.HasKey("fristReadTurrets")){
			 filePath = Path.Combine (Application.persistentDataPath, "turretsInfo.xml");
		}
		else{
			filePath = Path.Combine (Application.streamingAssetsPath, "turretsInfo.xml");
		}
		
		string result;
		
		// Paths containing "://", such as streaming assets inside an Android package, cannot be
		// read with File and are fetched through WWW instead; plain paths are read directly.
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

		int numberOfTurrets = xmls.Count();
		turrets = new TurretInfo[numberOfTurrets];

		string helpString = String.Empty;
		string anotherHelpString = String.Empty;
		int innerForNumber = 0;
		int anotherInnerForNumber = 0;
		int lastInerForNumber = 0;

		for(int i=0;i<numberOfTurrets;i++){

			turrets[i]=new TurretInfo();
			// helpString gathers each plain child's value followed by "!", and anotherHelpString
			// gathers the upgradeInfo block; both are reset for every turret.
			anotherHelpString=helpString=String.Empty;

			IEnumerable<XElement> helpXmls = xmls.ElementAt(i).Elements();

			innerForNumber = helpXmls.Count();
			for(int j=0;j<innerForNumber;j++){
				// An upgradeInfo child becomes name;value pairs, with pairs in one level joined by
				// "|" and levels joined by "#"; two levels holding a and b give "a;1|b;2#a;3|b;4".
				if(helpXmls.ElementAt(j).Name.ToString().Contains("upgradeInfo")){
					IEnumerable<XElement> anotherHelpXmls =  helpXmls.ElementAt(j).Elements();
					anotherInnerForNumber = anotherHelpXmls.Count();
					// The loop stops one short so the last level is appended without a trailing
					// "#"; an empty upgradeInfo or level makes ElementAt(-1) throw.
					for(int k=0;k<anotherInnerForNumber-1;k++){
						IEnumerable<XElement> lastHelpXmls =  anotherHelpXmls.ElementAt(k).Elements();
						lastInerForNumber = lastHelpXmls.Count();
						for(int l=0;l<lastInerForNumber-1;l++){
							anotherHelpString+=lastHelpXmls.ElementAt(l).Name.ToString();
							anotherHelpString=anotherHelpString+";"+lastHelpXmls.ElementAt(l).Value+"|";
						}
						anotherHelpString+=lastHelpXmls.ElementAt(lastInerForNumber-1).Name.ToString();
						anotherHelpString=anotherHelpString+";"+lastHelpXmls.ElementAt(lastInerForNumber-1).Value+"#";
					}
					IEnumerable<XElement> lastHelpXmls2 =  anotherHelpXmls.ElementAt(anotherInnerForNumber-1).Elements();
					lastInerForNumber = lastHelpXmls2.Count();
					for(int l=0;l<lastInerForNumber-1;l++){
						anotherHelpString+=lastHelpXmls2.ElementAt(l).Name.ToString();
						anotherHelpString=anotherHelpString+";"+lastHelpXmls2.ElementAt(l).Value+"|";
					}
					anotherHelpString+=lastHelpXmls2.ElementAt(lastInerForNumber-1).Name.ToString();
					anotherHelpString=anotherHelpString+";"+lastHelpXmls2.ElementAt(lastInerForNumber-1).Value;
				}
				else{
					helpString+=helpXmls.ElementAt(j).Value+"!";
				}
			}
			// Plain values come first and the upgrade block last, for example "10!0!...!a;1|b;2";
			// plain field names are dropped, so only their order carries meaning.
			turrets[i].ParseString(helpString+anotherHelpString);

		}

		loadedTurrets = true;
		yield break;
	}

	public IEnumerator SaveTurrets(){

		string filePath;
		// The first save reads the bundled file and sets the key, so from then on both loading and
		// saving use the persistent copy.
		if(PlayerPrefs.HasKey("fristReadTurrets")){
			filePath = Path.Combine (Application.persistentDataPath, "turretsInfo.xml");
		}
		else{
			filePath = Path.Combine (Application.streamingAssetsPath, "turretsInfo.xml");
			PlayerPrefs.SetInt("fristReadTurrets",1);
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
		
		for(int i=0;i<turrets.Length;i++){

			// Turret i is matched with the i-th root child, and its children 0 to 18 are
			// overwritten by position; the file needs at least as many turret elements as the
			// array.
			IEnumerable<XElement> helpXml= xmls.ElementAt(i).Elements();

			helpXml.ElementAt(0).Value=turrets[i].BonusMoney.ToString();
			helpXml.ElementAt(1).Value=turrets[i].Bought.ToString();
			helpXml.ElementAt(2).Value=turrets[i].CriticalChance.ToString();
			helpXml.ElementAt(3).Value=turrets[i].CriticalMultiplier.ToString();
			helpXml.ElementAt(4).Value=turrets[i].Damage.ToString();
			helpXml.ElementAt(5).Value=turrets[i].FireRate.ToString();
			helpXml.ElementAt(6).Value=turrets[i].Homing.ToString();
			helpXml.ElementAt(7).Value=turrets[i].Level.ToString();
			helpXml.ElementAt(8).Value=turrets[i].MaxHealth.ToString();
			helpXml.ElementAt(9).Value=turrets[i].Name.ToString();
			helpXml.ElementAt(10).Value=turrets[i].OverTimeDamage.ToString();
			helpXml.ElementAt(11).Value=turrets[i].OverTimeDuration.ToString();
			helpXml.ElementAt(12).Value=turrets[i].ScatterTip.ToString();
			helpXml.ElementAt(13).Value=turrets[i].ScatterCount.ToString();
			helpXml.ElementAt(14).Value=turrets[i].SplashRadius.ToString();
			helpXml.ElementAt(15).Value=turrets[i].SplashRadius.ToString();
			helpXml.ElementAt(16).Value=turrets[i].StunChance.ToString();
			helpXml.ElementAt(17).Value=turrets[i].StunDuration.ToString();
			helpXml.ElementAt(18).Value=turrets[i].Unlocked.ToString();


		}

		// The output always goes to persistent data, whichever file was read.
		filePath = Path.Combine (Application.persistentDataPath, "turretsInfo.xml");
		xmlNov.Save(filePath);
	}
}
