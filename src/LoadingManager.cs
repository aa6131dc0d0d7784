/*
 * Runs in the loading scene between level selection and the mission. The static previousLevel and
 * nextLevel carry the route across scene loads, and a completed non-event mission is saved with
 * its unlocks before nextLevel loads.
 */
using UnityEngine;
using System.Collections;

public class LoadingManager : MonoBehaviour {
#region Values
	public static string previousLevel = string.Empty;
	public static string nextLevel = string.Empty;
#endregion
	void Start () {
		Handheld.StartActivityIndicator();
		if(previousLevel == "TestGame"){
			if(TestGameScript.compleatedMission){
				StartCoroutine("saveMission");
			}else{
				// An empty array, not null, tells LevelSelectionScript there is nothing to unlock.
				LevelSelectionScript.levelsToUnlock = new string[0];
				Application.LoadLevel(nextLevel);
			}
		}else{
			Application.LoadLevel(nextLevel);
		}
	}
	
	IEnumerator saveMission(){
		Handheld.StartActivityIndicator();
		if(!TestGameScript.currentMission.IsEvent){
			UniversumManager mng = new UniversumManager(TestGameScript.currentMission.LevelSet);
			yield return StartCoroutine(mng.LoadLevels());

			TestGameScript.currentMission.Passed++;
			int whatLevel = TestGameScript.currentMission.LevelID;
			// UnlocksLevels holds 1-based level numbers split by ':', so "3:4" unlocks levels[2]
			// and levels[3]; a first entry "0" unlocks nothing but is still copied.
			string[] toUnlock = mng.levels[whatLevel-1].UnlocksLevels.Split(':');
			//What levels we unlocked:
			LevelSelectionScript.levelsToUnlock = new string[toUnlock.Length];
			for(int i=0;i<toUnlock.Length;i++){
				LevelSelectionScript.levelsToUnlock[i] = toUnlock[i];
			}

			mng.levels[whatLevel-1].FirstMission = TestGameScript.currentMission;
			if(toUnlock[0]!="0"){
				for(int i=0;i<toUnlock.Length;i++){
					mng.levels[int.Parse(toUnlock[i])-1].Unlocked = true;
				}
			}
			yield return StartCoroutine(mng.SaveLevels());
			Application.LoadLevel(nextLevel);
		}else{
			LevelSelectionScript.levelsToUnlock = new string[0];
			Application.LoadLevel(nextLevel);
		}
	}
	
	void Update () {
	
	}
}
