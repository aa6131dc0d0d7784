/*
 * Reads event records from eventsInfo.xml into an array of MissionInfo when the object wakes, and
 * can write that array back into the file. Once the PlayerPrefs key fristReadEvents exists, the
 * copy in persistent data is read. Until then, the copy shipped in streaming assets is read.
 * SaveMissionEvents sets that key and always writes to persistent data, so every load after the
 * first save reads the player's copy. Loading joins each event's child values with '|' for
 * MissionInfo.ParseString, and saving writes the fields back by child position. Saving needs
 * events filled by a load, with the same element order in both.
 */
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using System.IO;

public class EventManager : MonoBehaviour {

    private MissionInfo[] events;
	// Use this for initialization
	void Awake () {
        // Started by name, so the string must match the coroutine's method name exactly.
        StartCoroutine("LoadMissionEvents");
	}

    void Start()
    {
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator LoadMissionEvents()
    {
        string filePath;
        if (PlayerPrefs.HasKey("fristReadEvents"))
        {
            filePath = Path.Combine(Application.persistentDataPath, "eventsInfo.xml");
        }
        else
        {
            filePath = Path.Combine(Application.streamingAssetsPath, "eventsInfo.xml");
        }
        Debug.Log(filePath);
        string result;
        // A path with a scheme, such as a streaming assets path inside a packed build, cannot be
        // read with File. It is fetched through WWW and awaited, while a plain path is read at
        // once.
        if (filePath.Contains("://"))
        {
            var www = new WWW(filePath);
            yield return www;
            result = www.text;
            www.Dispose();
        }
        else
        {
            result = System.IO.File.ReadAllText(filePath);
        }

        XElement xmlNov = XElement.Parse(result);
        var xmls = xmlNov.Elements();
        int numberOfEvents = xmls.Count();
        events = new MissionInfo[numberOfEvents];
        string helpString = string.Empty;
        int number = 0;
        for (int i = 0; i < numberOfEvents; i++)
        {
            events[i] = new MissionInfo();
            helpString = string.Empty;
            var helpxmls = xmls.ElementAt(i).Elements();
            number = helpxmls.Count();
            // Joins child values in document order, so children "True", "False" and "Raid" become
            // "True|False|Raid", with no separator after the last one.
            for (int j = 0; j < number - 1; j++)
            {
                helpString += helpxmls.ElementAt(j).Value + "|";
            }
            helpString += helpxmls.ElementAt(number - 1).Value;
            events[i].ParseString(helpString);
        }
    }

    IEnumerator SaveMissionEvents()
    {
        string filePath;
        if (PlayerPrefs.HasKey("fristReadEvents"))
        {
            filePath = Path.Combine(Application.persistentDataPath, "eventsInfo.xml");
        }
        else
        {
            filePath = Path.Combine(Application.streamingAssetsPath, "eventsInfo.xml");
            // Set before the write, so the next load switches to the persistent copy this method
            // saves.
            PlayerPrefs.SetInt("fristReadEvents", 1);
        }

        string result;
        if (filePath.Contains("://"))
        {
            var www = new WWW(filePath);
            yield return www;
            result = www.text;
            www.Dispose();
        }
        else
        {
            result = System.IO.File.ReadAllText(filePath);
        }

        XElement xmlNov = XElement.Parse(result);
        var xmls = xmlNov.Elements();
        int numberOfEvents = xmls.Count();
        string helpString = string.Empty;
        int number = 0;
        for (int i = 0; i < numberOfEvents; i++)
        {
            helpString = string.Empty;
            // Enemy names are joined with ';', so {"a","b","c"} becomes "a;b;c". This keeps them
            // distinct from the '|' used between fields.
            for (int j = 0; j < events[i].EnemysOnMission.Length - 1; j++)
            {
                helpString += events[i].EnemysOnMission[j] + ";";
            }
            helpString += events[i].EnemysOnMission[events[i].EnemysOnMission.Length - 1];
            var helpxmls = xmls.ElementAt(i).Elements();
            // Children 0 to 12 are overwritten by position, so each event element must keep at
            // least thirteen children in this fixed order.
            helpxmls.ElementAt(0).Value = events[i].Unlocked.ToString();
            helpxmls.ElementAt(1).Value = events[i].Passed.ToString();
            helpxmls.ElementAt(2).Value = events[i].Name;
            helpxmls.ElementAt(3).Value = events[i].CoinReward.ToString();
            helpxmls.ElementAt(4).Value = events[i].SpecialReward;
            helpxmls.ElementAt(5).Value = events[i].Description;
            helpxmls.ElementAt(6).Value = helpString;
            helpxmls.ElementAt(7).Value = events[i].MissionType;
            helpxmls.ElementAt(8).Value = events[i].Difficulty.ToString();
            helpxmls.ElementAt(9).Value = events[i].IsEvent.ToString();
            helpxmls.ElementAt(10).Value = events[i].BonusMissionType;
            helpxmls.ElementAt(11).Value = events[i].BonusMissionDescription;
            helpxmls.ElementAt(12).Value = events[i].BonusRewards;

        }

        // The file is parsed from wherever it was read, but always saved to persistent data.
        filePath = Path.Combine(Application.persistentDataPath, "eventsInfo.xml");
        xmlNov.Save(filePath);
                
    }
}
