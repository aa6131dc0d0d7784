// Stand-in for the publisher's cross-promotion and ads SDK: each action prints one line, and
// "Exit" quits the game.
using UnityEngine;

public class ZenvirixCMS
{
    static ZenvirixCMS instance;

    public static ZenvirixCMS Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ZenvirixCMS();
            }
            return instance;
        }
    }

    public void StartCMSAction(string action)
    {
        Debug.Log("ZenvirixCMS.StartCMSAction(" + action + ")");
        if (action == "Exit")
        {
            Application.Quit();
        }
    }
}
