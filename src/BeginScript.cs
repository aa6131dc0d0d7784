/*
 * Runs the main menu from the camera object. It places menu objects relative to the screen and
 * loads the saved settings, save slots and achievements from PlayerPrefs into static fields that
 * other scenes read. It then turns taps, or the gamepad cursor's simulated clicks, into button
 * actions. A button acts only when press and release both raycast to the same object name; each
 * action then flips a setting, starts a mode or ends the app. Static Back records a return from
 * the game and decides which slide animation plays and whether Load changes scene.
 */
using UnityEngine;

public class BeginScript : MonoBehaviour
{

    /// <summary>
    /// Static settings outlive this scene, so other scripts read the same values after the menu is
    /// gone.
    /// </summary>
    public static bool musicOn;
    public static bool soundOn=false;
    public GameObject musicTextOn;
    public GameObject musicTextOff;
    public static bool Back;
    /// <summary>
    /// Joypad option, kept as 0 or 1; the toggle steps it with (value + 1) % 2.
    /// </summary>
    public static int JoyPosition;
    public GameObject SoundsHolder;
    GameObject MenuSound;
    Material save;
    /// <summary>
    /// Name of the object hit on the last press; the release compares against it and clears it,
    /// so a release with no press of its own does nothing.
    /// </summary>
    string rez = string.Empty;
    public bool NotClickable;
    /// <summary>
    /// Eight achievement counters, stored in PlayerPrefs as eight integers joined with '|'.
    /// </summary>
    public static int[] achievements;
    public static bool[] syncAchivements;
    private float timeClicked;
    public TextMesh novitekst;
    private float scrnCntrY;
    private float aspectRatio;
    public GameObject HolderLogo;

    public static int Survival;

    /// <summary>
    /// Set by the first Escape and never cleared here, so the save-and-exit path runs at most once
    /// per menu instance.
    /// </summary>
    private bool backingUp;

    void Awake()
    {
       
        // Screen.height and Screen.width are ints, so the halves are integer-divided before
        // becoming floats.
        float screenCenterY =
            Screen.height / 2;
        float screenCenterX =
          Screen.width / 2;
        // Pixels per world unit for this orthographic camera: a 1080 px tall screen with
        // orthographic size 5 gives 1080 / 10 = 108.
        float aspectRatio =
            Screen.height / (this.GetComponent<Camera>().orthographicSize * 2);

        // Places moreApps 7.5% in from the left and 12% up from the bottom. On 1920x1080 with 108
        // px per unit, x = (144 - 960) / 108 ≈ -7.56 and y = (129.6 - 540) / 108 ≈ -3.8.
        GameObject.Find("moreApps").transform.position = new Vector3(
            (Screen.width*0.075f -screenCenterX) / aspectRatio,
            (Screen.height*0.12f - screenCenterY) / aspectRatio,
            3.5f
        );
        // Awake runs before Start, so -1 remains the value only when Start finds no saved rate or
        // rate2 key.
        PlayerScript.rate=-1;
        PlayerScript.rate2=-1;
    }

    private static string HexConverter(Color color)
    {
  
        var rgb=color;
        var r = (int) (rgb.r*255);
        var g = (int) (rgb.g*255);
        var b = (int) (rgb.b*255);
        
        var hex = "#" + r.ToString("X2") + g.ToString("X2") + b.ToString("X2");

        return hex;
    }
    void Start()
    {
        var save3 = string.Empty;
        string save1;string save2;
        save3=save1=save2=string.Empty;
        save1=PlayerPrefs.GetString("Save1");
        save2=PlayerPrefs.GetString("Save2");
        save3=PlayerPrefs.GetString("Save3");
        // Survival is enabled only if at least one of the three save slots holds a non-empty
        // string. Otherwise its collider is off, so raycasts miss it, and it is greyed to 40%.
        if (save1 == string.Empty && save2 == string.Empty && save3==string.Empty)
        {
            GameObject.Find("Survival").GetComponent<Collider>().enabled=false;
            GameObject.Find("Survival").GetComponent<Renderer>().material.color=new Color(0.4f,0.4f,0.4f,1f);
        }
        else
        {
            GameObject.Find("Survival").GetComponent<Collider>().enabled=true;
            GameObject.Find("Survival").GetComponent<Renderer>().material.color=Color.white;
        }
        // Time.timeScale is global and survives scene loads, so it is set back to 1 here for menu
        // animations and Time-based movement.
        Time.timeScale=1;
        if (PlayerPrefs.HasKey("rate"))
        {
            PlayerScript.rate = PlayerPrefs.GetInt("rate");
        }
        if (PlayerPrefs.HasKey("rate2"))
        {
            PlayerScript.rate2 = PlayerPrefs.GetInt("rate2");
        }
        Debug.Log(PlayerScript.rate+string.Empty);
        scrnCntrY =
            Screen.height / 2;
        aspectRatio =
            Screen.height / (this.GetComponent<Camera>().orthographicSize * 2);
        // Both arrays are rebuilt on every menu visit and then refilled from PlayerPrefs.
        achievements = new int[8];
        syncAchivements = new bool[10];
        if (PlayerPrefs.HasKey("achievements"))
        {
            // Each '|' field is parsed with int.Parse, so the saved string must hold at most eight
            // integer fields. A non-numeric field throws.
            string[] tempString = PlayerPrefs.GetString("achievements").Split('|');
            int ind = 0;
            foreach (string s in tempString)
            {
                achievements[ind] = int.Parse(s);
                ind++;
            }

            tempString = PlayerPrefs.GetString("syncAchivements").Split('|');
            ind = 0;
            foreach (string s in tempString)
            {
                // Only the exact text "1" counts as synced; any other field reads as false.
                syncAchivements[ind] =  s=="1" ? true : false;
                ind++;
            }
        }
        else
        {

            // A first run writes eight zeros for both keys, so later visits take the parsing
            // branch.
            PlayerPrefs.SetString("achievements", "0|0|0|0|0|0|0|0");

            PlayerPrefs.SetString("syncAchivements", "0|0|0|0|0|0|0|0");
            for (int i = 0; i < achievements.Length; i++)
            {
                achievements[i] = 0;
                syncAchivements[i] = false;
            }
        }

        // ScreenToWorldPoint with z 0 returns a point on the camera plane. The Translate calls
        // push the logo 7 units and the menu group 5 units forward so they sit in front of the
        // camera.
        HolderLogo.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.96f, Screen.height * 0.96f));
        HolderLogo.transform.Translate(0f, 0f, 7f);
        GameObject.Find("All").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.7f, Screen.height * 0.4f));
        GameObject.Find("All").transform.Translate(0f, 0f, 5f);
        // Coming back from the game plays MovLeft backwards from its end, undoing the slide that
        // left the menu. A first entry plays MoveRight and keeps SoundsHolder across scene loads.
        if (Back)
        {
            GetComponent<Animation>()["MovLeft"].time = GetComponent<Animation>()["MovLeft"].length;
            GetComponent<Animation>()["MovLeft"].speed = -1;
            GetComponent<Animation>().Play("MovLeft");
        }
        else
        {

            GetComponent<Animation>().Play("MoveRight");
            DontDestroyOnLoad(SoundsHolder);
        }


        MenuSound = GameObject.Find("MenuSound");


        // Instantiate appends "(Clone)" to the name, so this lookup finds a copy kept from an
        // earlier visit and stops a second one being created.
        if (GameObject.Find("MogaControllerManager(Clone)") == null)
        {
            DontDestroyOnLoad(Instantiate(Resources.Load("MogaControllerManager")));
        }

        if (GameObject.Find("StartUpGameObject(Clone)") == null)
        {
            DontDestroyOnLoad(Instantiate(Resources.Load("StartUpGameObject")));
        }
        // SettingsExpand starts at speed -1, so the first Settings tap flips it to +1 and plays
        // the expand forward.
        GameObject.Find("All").GetComponent<Animation>()["SettingsExpand"].speed = -1;



        // Missing keys default to on (music, sound) or 0 (joypad), and the default is written back
        // at once.
        if (PlayerPrefs.HasKey("musicOn"))
        {
            musicOn = PlayerPrefs.GetInt("musicOn")==0? false:true;


        }
        else
        {
            musicOn = true;
            PlayerPrefs.SetInt("musicOn", musicOn ? 1 : 0);

        }

        if (PlayerPrefs.HasKey("soundOn"))
        {
            soundOn = PlayerPrefs.GetInt("soundOn") == 0 ? false : true;


        }
        else
        {
            soundOn = true;
            PlayerPrefs.SetInt("soundOn", soundOn ? 1 : 0);

        }
       if (PlayerPrefs.HasKey("JoyPosition"))
        {
            JoyPosition = PlayerPrefs.GetInt("JoyPosition");


        }
        else
        {
            JoyPosition = 0;
            PlayerPrefs.SetInt("JoyPosition",  JoyPosition);

        }


        if (musicOn)
        {
            // The texture is assigned to sharedMaterial, so every renderer using that material
            // shows the change.
            GameObject.Find("SettingsMusicText").GetComponent<Renderer>().sharedMaterial.mainTexture =
                musicTextOn.GetComponent<Renderer>().material.mainTexture;
        }
        else
        {
            GameObject.Find("SettingsMusicText").GetComponent<Renderer>().sharedMaterial.mainTexture =
              musicTextOff.GetComponent<Renderer>().material.mainTexture;
        }


        if (soundOn)
        {
            GameObject.Find("SettingsSoundText").GetComponent<Renderer>().sharedMaterial.mainTexture =
                musicTextOn.GetComponent<Renderer>().material.mainTexture;
        }
        else
        {
            GameObject.Find("SettingsSoundText").GetComponent<Renderer>().sharedMaterial.mainTexture =
              musicTextOff.GetComponent<Renderer>().material.mainTexture;
        }


        // Only 0 and 1 pick a texture; any other saved JoyPosition leaves the label as it was.
        if (JoyPosition == 0)
        {
            GameObject.Find("SettingsJoyPadText").GetComponent<Renderer>().sharedMaterial.mainTexture =
              musicTextOff.GetComponent<Renderer>().material.mainTexture;
        }

        if (JoyPosition == 1)
        {

            GameObject.Find("SettingsJoyPadText").GetComponent<Renderer>().sharedMaterial.mainTexture =
              musicTextOn.GetComponent<Renderer>().material.mainTexture;
        }
           
           


            if (musicOn)
        {
            MenuSound.GetComponent<AudioSource>().Play();
        }



    }
    /// <summary>
    /// While Back is set, a call only clears it, so FirstScene is loaded asynchronously on the next
    /// call.
    /// </summary>
    public void Load()
    {
        if (!Back)
        {
            Application.LoadLevelAsync("FirstScene");
        }
        Back = false;

    }

    void Update()
    {

         // Escape, or the gamepad's simulated Escape, first saves the achievements. It then starts
         // FlickerOut while the menu is not clickable, or asks the shared CMS instance to run its
         // Exit action.
         if ((Input.GetKeyUp(KeyCode.Escape))||(MogaCursorScript.simulateEscapeUp))
        {
            
            if (!backingUp)
            {
                backingUp = true;
                var Str = string.Empty;
                // Joins entries 0 to 6 with a trailing '|' each, then appends entry 7 without one:
                // {3,0,0,0,0,0,0,1} becomes "3|0|0|0|0|0|0|1".
                for (var i = 0; i < achievements.Length - 1; i++)
                {
                    Str += achievements[i] + "|";
                }
                Str += achievements[7];
                PlayerPrefs.SetString("achievements", Str);
                if (NotClickable)
                {
                    
                    StartCoroutine("FlickerOut");
                }

                else
                {
                    Debug.Log("ExitCalled");
                    ZenvirixCMS.Instance.StartCMSAction("Exit");
                }
            }
        }

     

        // A press records what was hit and dims it. Input.mousePosition is still passed in, but
        // under the gamepad flags RaycastFunct uses the cursor object instead.
        if ((Input.GetMouseButtonDown(0))||(MogaCursorScript.simulateMouseButtonDown))
        {
            if (!NotClickable)
            {
                rez = RaycastFunct(Input.mousePosition);
                if (rez != string.Empty)
                {
                   AnimateButton(GameObject.Find(rez), 1);

                }

            }
            else
            {

            }


        }
        else if((Input.GetMouseButtonUp(0))|| (MogaCursorScript.simulateMouseButtonUp))
        {
            if (rez != string.Empty)
            {
             
                AnimateButton(GameObject.Find(rez), 2);
                // A second raycast on release means dragging off a button cancels it; only a
                // release on the same object name acts.
                var nowOn = RaycastFunct(Input.mousePosition);
                if (rez == nowOn)
                {
                    if (rez == "Quit")
                    {
                        Debug.Log("ExitCalled");
                        var Str = string.Empty;
                        for (var i = 0; i < achievements.Length - 1; i++)
                        {
                            Str += achievements[i] + "|";
                        }
                        Str += achievements[7];
                        PlayerPrefs.SetString("achievements", Str);
                        ZenvirixCMS.Instance.StartCMSAction("Exit");
                    }
                    if (rez == "Campain" )
                    {
                        // Survival is 0 for the campaign and 1 for survival, for later scenes to
                        // read. Both modes stop the logo loop and glow and play MovLeft forward
                        // from its start.
                        Survival = 0;
                        GameObject.Find("LogoLoopSounds").GetComponent<AudioSource>().Stop();
                        GameObject.Find("triGlow_0").GetComponent<Animation>().Stop();
                        GetComponent<Animation>()["MovLeft"].time = 0;
                        GetComponent<Animation>()["MovLeft"].speed = 1;
                        GetComponent<Animation>().Play("MovLeft");
                    }
                    if (rez == "Survival")
                    {
                        Survival = 1;
                        GameObject.Find("LogoLoopSounds").GetComponent<AudioSource>().Stop();
                        GameObject.Find("triGlow_0").GetComponent<Animation>().Stop();
                        GetComponent<Animation>()["MovLeft"].time = 0;
                        GetComponent<Animation>()["MovLeft"].speed = 1;
                        GetComponent<Animation>().Play("MovLeft");
                    }

                    if (rez == "Settings")
                    {

                        // Negating the speed alternates the clip's direction. Playing forward
                        // starts at time 0, and playing backward starts at the clip's end, so each
                        // tap fully expands or collapses the settings.
                        GameObject.Find("All").GetComponent<Animation>()["SettingsExpand"].speed = -GameObject.Find("All").GetComponent<Animation>()["SettingsExpand"].speed;
                        if (GameObject.Find("All").GetComponent<Animation>()["SettingsExpand"].speed < 0)
                        {
                            GameObject.Find("All").GetComponent<Animation>()["SettingsExpand"].time = GameObject.Find("All").GetComponent<Animation>()["SettingsExpand"].length;
                        }
                        else
                        {
                            GameObject.Find("All").GetComponent<Animation>()["SettingsExpand"].time = 0;
                        }
                        GameObject.Find("All").GetComponent<Animation>().Play();
   
                    }
                    if (rez == "moreApps")
                    {
                        ZenvirixCMS.Instance.StartCMSAction("Level");
                    }
                    if (rez == "SettingsMusic")
                    {
                        musicOn = !musicOn;
                        PlayerPrefs.SetInt("musicOn", musicOn ? 1 : 0);
                        
                       if (musicOn)
                        {
                            GameObject.Find("SettingsMusicText").GetComponent<Renderer>().sharedMaterial.mainTexture =
                                musicTextOn.GetComponent<Renderer>().material.mainTexture;
                            MenuSound.GetComponent<AudioSource>().Play();
                        }
                        else
                        {
                            GameObject.Find("SettingsMusicText").GetComponent<Renderer>().sharedMaterial.mainTexture =
                              musicTextOff.GetComponent<Renderer>().material.mainTexture;
                            MenuSound.GetComponent<AudioSource>().Stop();
                        }
                    }
                    if (rez == "SettingsSound")
                    {
                       soundOn = !soundOn;
                        PlayerPrefs.SetInt("soundOn", soundOn ? 1 : 0);
                        
                        if (soundOn)
                        {
                            GameObject.Find("SettingsSoundText").GetComponent<Renderer>().sharedMaterial.mainTexture =
                                musicTextOn.GetComponent<Renderer>().material.mainTexture;
                        }
                        else
                        {
                            GameObject.Find("SettingsSoundText").GetComponent<Renderer>().sharedMaterial.mainTexture =
                              musicTextOff.GetComponent<Renderer>().material.mainTexture;
                        }

                        if (!soundOn)
                        {
                            GameObject.Find("LogoLoopSounds").GetComponent<AudioSource>().Stop();
                        }
                    }
                    if (rez == "SettingsJoyPad")
                    {
                        // (0 + 1) % 2 = 1 and (1 + 1) % 2 = 0, so the option flips between the two
                        // states.
                        JoyPosition = (JoyPosition + 1) % 2;
                        PlayerPrefs.SetInt("JoyPosition", JoyPosition);

                        if (JoyPosition == 0)
                        {
                            GameObject.Find("SettingsJoyPadText").GetComponent<Renderer>().sharedMaterial.mainTexture =
                          musicTextOff.GetComponent<Renderer>().material.mainTexture;
                        }
                        if (JoyPosition == 1)
                        {

                            GameObject.Find("SettingsJoyPadText").GetComponent<Renderer>().sharedMaterial.mainTexture =
                              musicTextOn.GetComponent<Renderer>().material.mainTexture;
                        }

                    }
                }
                // The click sound plays whenever the press hit something, even if the release
                // landed on a different object.
                if (soundOn)
                {
               
                        GameObject.Find("ClickSounds").GetComponent<AudioSource>().Play();
                    
                }
            }
            rez = string.Empty;
        }



    }

    /// <summary>
    /// On press (Onoff 1) the shared material is kept in save, and the button gets a copy with
    /// alpha 0.6. Any other Onoff destroys that copy and puts save back. The object named
    /// "achivments vlada" is left untouched. save holds one material, so each release must follow
    /// its own press.
    /// </summary>
    void AnimateButton(GameObject btn , int Onoff)
    {
        if (btn.name != "achivments vlada")
        {
            if (Onoff == 1)
            {
                save = btn.GetComponent<Renderer>().sharedMaterial;
                var temp = new Material(btn.GetComponent<Renderer>().sharedMaterial);
                temp.color = new Color(save.color.r, save.color.g, save.color.b, 0.6f);
                btn.GetComponent<Renderer>().sharedMaterial = temp;
            }
            else
            {
                if (btn.GetComponent<Renderer>().sharedMaterial != save)
                {
                    Destroy(btn.GetComponent<Renderer>().sharedMaterial);
                }
                btn.GetComponent<Renderer>().sharedMaterial = save;

            }
        }
    
    }

    /// <summary>
    /// Returns the name of the first collider hit within 30 units, or an empty string on a miss.
    /// Callers then use GameObject.Find on that name, so button names must be unique in the scene.
    /// </summary>
    string RaycastFunct(Vector3 tach)
    {
        var ray =
       Camera.main.ScreenPointToRay(tach + (Vector3.forward * 4.71f));
        // With a simulated gamepad click, the ray starts at the object named "cursor" and points
        // along world +Z, instead of coming from the camera through the screen point.
        if ((MogaCursorScript.simulateMouseButtonUp) || (MogaCursorScript.simulateMouseButtonDown))
        {
            RaycastHit hit2;

            if (Physics.Raycast(
                        GameObject.Find("cursor").transform.position,
                        Vector3.forward,
                        out hit2, 30.0f))
            {
                return hit2.transform.name;
            }


            return string.Empty;
        }
        RaycastHit hit;

        if (Physics.Raycast(
                    ray,
                    out hit, 30.0f))
        {
            return hit.transform.name;
        }


        return string.Empty;
    }

}
