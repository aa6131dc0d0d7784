/*
 * Component whose Start and RotateRays are both empty, so it does nothing.
 */
using UnityEngine;

public class Rays : MonoBehaviour 
{
	void Start () 
	{
	}

	public void RotateRays()
	{
	}
}
