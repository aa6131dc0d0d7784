/*
 * Shows a mission screen with three buttons named "1", "2" and "3". Pressing one dims it, and
 * releasing on the same button returns to level selection through the loading scene. The mission
 * is marked completed only when the button matches currentMission.MissionType "Classic1" to
 * "Classic3".
 */
using UnityEngine;

public class TestGameScript : MonoBehaviour {

	public static MissionInfo currentMission;
	Material save;
	Vector3 scaleSave;

	public static bool compleatedMission;
	string clickedOn = string.Empty;

	/// <summary>
	/// Returns the name of the object hit within 500 units from "Main Camera", or an empty string
	/// when nothing is hit.
	/// </summary>
	string RaycastFunct(Vector3 v){
		Ray ray = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenPointToRay(v + Vector3.forward * 10);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 500)) {
			return hit.transform.name;
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Same press effect as in level selection: 80% scale and a darkened material copy, undone on
	/// release.
	/// </summary>
	void AnimateButton(GameObject btn, int Onoff){
		if(btn.name != "PlayerName"){
			if(Onoff==1){
				scaleSave = btn.transform.localScale;
				btn.transform.localScale = scaleSave*0.8f;
				save = btn.GetComponent<Renderer>().sharedMaterial;
				Material newMat = new Material(btn.GetComponent<Renderer>().sharedMaterial);
				newMat.color = new Color(save.color.r-0.2f,save.color.g-0.2f,save.color.b-0.2f,save.color.a);
				btn.GetComponent<Renderer>().sharedMaterial = newMat;
			}else{
				btn.transform.localScale = scaleSave;
				if(btn.GetComponent<Renderer>().sharedMaterial != save){
					Destroy(btn.GetComponent<Renderer>().sharedMaterial);
				}
				btn.GetComponent<Renderer>().sharedMaterial = save;
			}
		}
	}
	
	

	void Start () {
		// The flag is static and outlives scene loads, so it is reset for every new mission.
		compleatedMission = false;
		LoadingManager.previousLevel = Application.loadedLevelName;
	}
	
	
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			clickedOn = RaycastFunct(Input.mousePosition);
			if(clickedOn != string.Empty){
				// GameObject.Find looks the button up again by the hit name.
				AnimateButton(GameObject.Find(clickedOn),1);
			}
		}
		if(Input.GetMouseButtonUp(0)){
			if(clickedOn != string.Empty){
				AnimateButton(GameObject.Find(clickedOn),2);
			}
			string nowOn = RaycastFunct(Input.mousePosition);
			
			if(nowOn==clickedOn){
				if(nowOn == "1"){
					if(currentMission.MissionType == "Classic1"){
						LoadingManager.nextLevel = "LevelSelectScene";
						Application.LoadLevel("NewLoadingScene");
						// Application.LoadLevel switches scenes at the end of the frame, so
						// setting the flag afterwards still reaches LoadingManager.
						compleatedMission = true;
					}else{
						LoadingManager.nextLevel = "LevelSelectScene";
						Application.LoadLevel("NewLoadingScene");
					}
				}else if(nowOn == "2"){
					if(currentMission.MissionType == "Classic2"){
						LoadingManager.nextLevel = "LevelSelectScene";
						Application.LoadLevel("NewLoadingScene");
						compleatedMission = true;
					}else{
						LoadingManager.nextLevel = "LevelSelectScene";
						Application.LoadLevel("NewLoadingScene");
					}
				}else if(nowOn == "3"){
					if(currentMission.MissionType == "Classic3"){
						LoadingManager.nextLevel = "LevelSelectScene";
						Application.LoadLevel("NewLoadingScene");
						compleatedMission = true;
					}else{
						LoadingManager.nextLevel = "LevelSelectScene";
						Application.LoadLevel("NewLoadingScene");
					}
				}
			}
		}
	}
}
