/*
 * Drives the loading screen. Start places the "text" object near the top-left corner of the screen
 * and plays the "Mask" glow animation at double speed. It also runs two coroutines: one chooses
 * and starts loading the next scene, and the other plays assault1 to assault5 and then Bam, 0.4 s
 * apart. Every tap, or MogaCursorScript.simulateMouseButtonDown, either swaps in a random joke
 * message and animates it, or hides the text. Objects are found by name on each use, so the scene
 * must contain all of them.
 */
using UnityEngine;
using System.Collections;


public class Loading : MonoBehaviour {
    // Use this for initialization
    AsyncOperation async;
	void Start () {
        StartCoroutine("Loadd");
        StartCoroutine("Loadd2");
        // The point is 1% in from the left and 1% down from the top of the screen, one unit in
        // front of the camera.
        GameObject.Find("text").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.01f, Screen.height * 0.99f, 1));
        GameObject.Find("Mask").GetComponent<Animation>()["LoadingGlowLogo"].speed = 2;
        GameObject.Find("Mask").GetComponent<Animation>().Play("LoadingGlowLogo");
	
	}
	
    void Update()
    {
        if (Input.GetMouseButtonDown(0) || MogaCursorScript.simulateMouseButtonDown)
        {
            GameObject.Find("text").GetComponent<Animation>().Stop();
            // The integer Range excludes its upper bound, giving 0 to 15. Each of the five
            // messages has a 2 in 16 chance, and the remaining 6 in 16 hide the text.
            int pick = Random.Range(0, 16);
            if (pick < 2)
            {
                GameObject.Find("text").GetComponent<TextMesh>().text = "Stop Clicking!!\nIm working!!!";
                StartCoroutine("animText");
            }
            else if (pick < 4)
            {
                GameObject.Find("text").GetComponent<TextMesh>().text = "Leave me Alone!!!";
                StartCoroutine("animText");
            }
            else if (pick < 6)
            {
                GameObject.Find("text").GetComponent<TextMesh>().text = "I wont load any faster\nno matter how much you click!";
                StartCoroutine("animText");
            }
            else if (pick < 8)
            {
                GameObject.Find("text").GetComponent<TextMesh>().text = "I don't think we're\nin kansas anymore!";
                StartCoroutine("animText");
            }
            else if (pick < 10)
            {
                GameObject.Find("text").GetComponent<TextMesh>().text = "These aren't the\ndroids you're looking for!";
                StartCoroutine("animText");
            }
            else
            {
                GameObject.Find("text").GetComponent<TextMesh>().GetComponent<Renderer>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Shows the text again, which an earlier tap may have hidden. Then every second frame, copies
    /// the renderer's material colour into the TextMesh colour, so changes to the material colour
    /// show on the text. It stops once alpha is exactly 0.
    /// </summary>
    IEnumerator animText()
    {
        GameObject.Find("text").GetComponent<Animation>().Play();
        TextMesh t = GameObject.Find("text").GetComponent<TextMesh>();
        t.GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds(0.01f);
        while (true)
        {
            t.color = t.transform.GetComponent<Renderer>().material.color;

            yield return null;
            yield return null;
            if (t.color.a == 0)
                break;
            
        }
    }

    IEnumerator Loadd2()
    {
        GameObject.Find("assault1").GetComponent<Animation>().Play();
        yield return new WaitForSeconds(0.4f);
        GameObject.Find("assault2").GetComponent<Animation>().Play();
        yield return new WaitForSeconds(0.4f);
        GameObject.Find("assault3").GetComponent<Animation>().Play();
        yield return new WaitForSeconds(0.4f);
        GameObject.Find("assault4").GetComponent<Animation>().Play();
        yield return new WaitForSeconds(0.4f);
        GameObject.Find("assault5").GetComponent<Animation>().Play();
        yield return new WaitForSeconds(0.4f);
        GameObject.Find("Bam").GetComponent<Animation>().Play();
    }

    /// <summary>
    /// Chooses the scene: PlayScene when BeginScript.Survival is 1. Otherwise, StoryScene until the
    /// Tutorial key exists, and after that StartScene when PauseScript.restart is set, else
    /// PlayScene.
    /// </summary>
    IEnumerator Loadd()
    {
        // Waits one frame, so the load begins after Start has finished.
        yield return null;
        if (BeginScript.Survival != 1)
        {
            if (PlayerPrefs.HasKey("Tutorial"))
            {
                if (PauseScript.restart)
                {
                    // Cleared here, so a later pass through this screen goes to PlayScene unless
                    // restart is set again.
                    PauseScript.restart = false;
                    async = Application.LoadLevelAsync("StartScene");
                }
                else
                {
                    PauseScript.restart = false;
                    async = Application.LoadLevelAsync("PlayScene");
                }
            }
            else
            {
                async = Application.LoadLevelAsync("StoryScene");
            }
        }
        else
        {
            async = Application.LoadLevelAsync("PlayScene");
        }
        yield return new WaitForSeconds(0.3f);
    }

}
