/*
 * Shows a floating "+amount" text once TheStart enables it. Each frame it rises one world unit per
 * second and loses one unit of alpha per second, and the same colour is copied to its child and
 * grandchild renderers.
 */
using UnityEngine;

public class MoneyMove : MonoBehaviour {

	public void TheStart(float vall){
		// "F0" rounds to no decimals, so 12.6 shows as "+13".
		transform.GetComponent<TextMesh>().text="+"+vall.ToString("F0");
		transform.GetComponent<Renderer>().enabled = true;
		transform.GetChild (0).GetComponent<Renderer> ().enabled = true;
	}
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.up * Time.deltaTime, Space.World);
		// An opaque start fades out fully in one second; the alpha keeps falling below zero
		// afterwards.
		transform.GetComponent<Renderer>().material.color = new Color(transform.GetComponent<Renderer>().material.color.r,transform.GetComponent<Renderer>().material.color.g,transform.GetComponent<Renderer>().material.color.b
		                                                                    ,transform.GetComponent<Renderer>().material.color.a-1*Time.deltaTime);
		
		transform.GetChild (0).GetComponent<Renderer> ().material.color = transform.GetComponent<Renderer> ().material.color;
		transform.GetChild (0).GetChild (0).GetComponent<Renderer> ().material.color = transform.GetComponent<Renderer> ().material.color;
	}
}
