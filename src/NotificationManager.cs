/*
 * Keeps one persistent object named NotificationManager and forwards notification requests to Java
 * methods on the current Android activity through UnityPlayer.
 */
using UnityEngine;

public class NotificationManager : MonoBehaviour {


	// Use this for initialization
	void Awake () {
		transform.name = "NotificationManager";
		DontDestroyOnLoad(gameObject);
	}
	
	public static void CancelNotification (int notificationCode){
		using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				currentActivity.Call("CancelNotification", notificationCode.ToString());
			}
		}
	}
	
	public static void SendNotification(string notificationText, float seconds, int notificationCode){
		using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// The delay travels as a string and the code as an int here, while cancelling
				// passes the code as a string.
				currentActivity.Call("SendNotification",notificationText,seconds.ToString(),notificationCode);
			}
		}
	}
}
