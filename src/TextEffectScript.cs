/*
 * Destroys its own game object 0.35 seconds after waking, using a delayed Invoke.
 */
using UnityEngine;

public class TextEffectScript : MonoBehaviour 
{
	Color c;
	GameObject camera2;
	
	float ypos, ratio, Cypos;
	Vector2 pos;
	GUIText txt;
	
	Material savee, Changee;
	
	void Awake()
	{
		Invoke("Function", 0.35f);
	}
	
	void Function()
	{
		Destroy(gameObject);
	}
	
	void Update()
	{
	}
}
