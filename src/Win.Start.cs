/*
 * Builds the end-of-level screen once, when the object starts. It places corner widgets from
 * screen fractions and fills twenty-one achievement slots from the shared BeginScript.achievements
 * counters, switching earned slots to the Maton material and their earned wording. It then resets
 * the PlayerScript score values, calls Save, loads fonts, caches text meshes and writes money and
 * energy. After a won level it may unlock one inventory item tied to that level number, play the
 * notice animations and start the upgrade tutorial; only then does it raise LevelManager.Level and
 * clear Gameover. Last, it tints the inventory menu and resets it to match the unlocked and
 * equipped items.
 */
using UnityEngine;

public partial class Win : MonoBehaviour
{
    /// <summary>
    /// All the work happens in this one Unity Start call, in a fixed order. Every read of
    /// LevelManager.Level and PlayerScript.Gameover comes before the increment and reset near the
    /// end, so the level text and the unlock checks both see the level just played. Every
    /// GameObject.Find name must exist in the scene. If one is missing, the next GetComponent or
    /// transform access throws and the rest of Start is skipped.
    /// </summary>
    void Start()
    {
        // The integer division happens before the float conversion, so an odd size is rounded
        // down: a height of 1081 gives 540, not 540.5.
        float halfHeight = Screen.height / 2;
        // Same rounding as halfHeight: a width of 1921 gives 960.
        float halfWidth = Screen.width / 2;

        // Pixels per world unit for this object's orthographic camera, because orthographicSize is
        // half the visible height. For example, a height of 1080 and a size of 5 give 1080 / 10 =
        // 108. Dividing a pixel offset by this value gives world units.
        aspectRatio = Screen.height / (GetComponent<Camera>().orthographicSize * 2);

        greenish = new Color(0.40784313725f, 1, 0);
        // Colour components lie in the 0 to 1 range, which is why the percentage-style values are
        // divided by 100: 87.45.../100 is about 0.8745.
        cyanish = new Color(0, 1, 87.45098039216f / 100);
        redish = new Color(1, 50.58823529412f / 100, 0);

        // Converts a screen fraction to world coordinates by subtracting half the screen and
        // dividing by pixels per unit, which treats the world origin as the screen centre. On a
        // 1920 x 1080 screen at 108 px per unit, x = (1776 - 960) / 108 ≈ 7.56 and y = (129.6 -
        // 540) / 108 ≈ -3.8. The widget lines up with the screen only while the camera looks at
        // the origin.
        GameObject.Find("moreApps").transform.position = new Vector3((Screen.width * 0.925f - halfWidth) / aspectRatio, (Screen.height * 0.12f - halfHeight) / aspectRatio, 3.5f);

        // Each counter feeds three tiers. The shown value is clamped to the tier's target so it
        // never reads past completion: a counter of 450 shows 200/200, 400/400 and 450/600. A
        // negative counter shows as 0.
        GameObject.Find("progress0").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[0], 0, 200)).ToString() + "/200";
        GameObject.Find("progress1").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[0], 0, 400)).ToString() + "/400";
        GameObject.Find("progress2").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[0], 0, 600)).ToString() + "/600";

        // Counter 1 has tiers 25, 100 and 500, so a counter of 60 shows 25/25, 60/100 and 60/500.
        GameObject.Find("progress3").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[1], 0, 25)).ToString() + "/25";
        GameObject.Find("progress4").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[1], 0, 100)).ToString() + "/100";
        GameObject.Find("progress5").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[1], 0, 500)).ToString() + "/500";

        GameObject.Find("progress6").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[2], 0, 50)).ToString() + "/50";
        GameObject.Find("progress7").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[2], 0, 100)).ToString() + "/100";
        GameObject.Find("progress8").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[2], 0, 250)).ToString() + "/250";

        GameObject.Find("progress9").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[3], 0, 10)).ToString() + "/10";
        GameObject.Find("progress10").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[3], 0, 50)).ToString() + "/50";
        GameObject.Find("progress11").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[3], 0, 100)).ToString() + "/100";

        // Counter 4 tops out at 999, so any higher count still shows 999/999.
        GameObject.Find("progress12").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[4], 0, 250)).ToString() + "/250";
        GameObject.Find("progress13").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[4], 0, 500)).ToString() + "/500";
        GameObject.Find("progress14").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[4], 0, 999)).ToString() + "/999";

        GameObject.Find("progress15").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[5], 0, 100)).ToString() + "/100";
        GameObject.Find("progress16").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[5], 0, 250)).ToString() + "/250";
        GameObject.Find("progress17").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[5], 0, 500)).ToString() + "/500";

        // Slots 18 to 20 read counter 7. Counter 6 has no progress text and drives only AchIcon21
        // below, so slot numbers do not follow counter order.
        GameObject.Find("progress18").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[7], 0, 50)).ToString() + "/50";
        GameObject.Find("progress19").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[7], 0, 250)).ToString() + "/250";
        GameObject.Find("progress20").GetComponent<TextMesh>().text = (Mathf.Clamp(BeginScript.achievements[7], 0, 500)).ToString() + "/500";


        aspectRatio = Screen.height / (GetComponent<Camera>().orthographicSize * 2);

        // Each threshold equals the clamp cap of the matching progress text, so a tier becomes
        // earned exactly when its text would read full. The checks are independent ifs, so one
        // visit can mark all three tiers of a counter. The progress text is hidden so only the
        // earned wording shows.
        if (BeginScript.achievements[0] >= 200)
        {
            GameObject.Find("AchIcon0").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text0").GetComponent<TextMesh>().text = "You have killed\n200 enemies\nwith Blast";

            GameObject.Find("progress0").GetComponent<Renderer>().enabled = false;
        }
        if (BeginScript.achievements[0] >= 400)
        {
            GameObject.Find("AchIcon1").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text1").GetComponent<TextMesh>().text = "You have killed\n400 enemies\nwith Blast";

            GameObject.Find("progress1").GetComponent<Renderer>().enabled = false;
        }
        if (BeginScript.achievements[0] >= 600)
        {
            GameObject.Find("AchIcon2").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text2").GetComponent<TextMesh>().text = "You have killed\n600 enemies\nwith Blast";

            GameObject.Find("progress2").GetComponent<Renderer>().enabled = false;
        }
        // Reaching 100 on counter 1 also meets 25, so slots 3 and 4 both become earned in the same
        // pass.
        if (BeginScript.achievements[1] >= 25)
        {
            GameObject.Find("AchIcon3").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text3").GetComponent<TextMesh>().text = "You have increased\ncombo multiplier\nto 25";

            GameObject.Find("progress3").GetComponent<Renderer>().enabled = false;
        }
        if (BeginScript.achievements[1] >= 100)
        {
            GameObject.Find("AchIcon4").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text4").GetComponent<TextMesh>().text = "You have increased\ncombo multiplier\nto 100";

            GameObject.Find("progress4").GetComponent<Renderer>().enabled = false;
        }
        if (BeginScript.achievements[1] >= 500)
        {
            GameObject.Find("AchIcon5").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text5").GetComponent<TextMesh>().text = "You have increased\ncombo multiplier\nto 500";

            GameObject.Find("progress5").GetComponent<Renderer>().enabled = false;
        }
        if (BeginScript.achievements[2] >= 50)
        {
            GameObject.Find("AchIcon6").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text6").GetComponent<TextMesh>().text = "You have stunned\n50 enemies\nwith your turret";

            GameObject.Find("progress6").GetComponent<Renderer>().enabled = false;
        }
        if (BeginScript.achievements[2] >= 100)
        {
            GameObject.Find("AchIcon7").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text7").GetComponent<TextMesh>().text = "You have stunned\n100 enemies\nwith your turret";

            GameObject.Find("progress7").GetComponent<Renderer>().enabled = false;
        }
        if (BeginScript.achievements[2] >= 250)
        {
            GameObject.Find("AchIcon8").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text8").GetComponent<TextMesh>().text = "You have stunned\n250 enemies\nwith your turret";

            GameObject.Find("progress8").GetComponent<Renderer>().enabled = false;
        }
        if (BeginScript.achievements[3] >= 10)
        {
            GameObject.Find("AchIcon9").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text9").GetComponent<TextMesh>().text = "You have finished\n10 levels\nwith rank A";

            GameObject.Find("progress9").GetComponent<Renderer>().enabled = false;
        }
        if (BeginScript.achievements[3] >= 50)
        {
            GameObject.Find("AchIcon10").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text10").GetComponent<TextMesh>().text = "You have finished\n50 levels\nwith rank A";

            GameObject.Find("progress10").GetComponent<Renderer>().enabled = false;
        }
        if (BeginScript.achievements[3] >= 100)
        {
            GameObject.Find("AchIcon11").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text11").GetComponent<TextMesh>().text = "You have finished\n100 levels\nwith rank A";

            GameObject.Find("progress11").GetComponent<Renderer>().enabled = false;
        }
        if (BeginScript.achievements[4] >= 250)
        {
            GameObject.Find("AchIcon12").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text12").GetComponent<TextMesh>().text = "You have killed\n250 enemies\nwith Mayhem";

            GameObject.Find("progress12").GetComponent<Renderer>().enabled = false;
        }
        if (BeginScript.achievements[4] >= 500)
        {
            GameObject.Find("AchIcon13").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text13").GetComponent<TextMesh>().text = "You have killed\n500 enemies\nwith Mayhem";

            GameObject.Find("progress13").GetComponent<Renderer>().enabled = false;
        }
        if (BeginScript.achievements[4] >= 999)
        {
            GameObject.Find("AchIcon14").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text14").GetComponent<TextMesh>().text = "You have killed\n999 enemies\nwith Mayhem";

            GameObject.Find("progress14").GetComponent<Renderer>().enabled = false;
        }
        if (BeginScript.achievements[5] >= 100)
        {
            GameObject.Find("AchIcon15").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text15").GetComponent<TextMesh>().text = "You have killed\n100 enemies\nwith Salvo";

            GameObject.Find("progress15").GetComponent<Renderer>().enabled = false;
        }
        if (BeginScript.achievements[5] >= 250)
        {
            GameObject.Find("AchIcon16").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text16").GetComponent<TextMesh>().text = "You have killed\n250 enemies\nwith Salvo";

            GameObject.Find("progress16").GetComponent<Renderer>().enabled = false;
        }
        if (BeginScript.achievements[5] >= 500)
        {
            GameObject.Find("AchIcon17").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text17").GetComponent<TextMesh>().text = "You have killed\n500 enemies\nwith Salvo";

            GameObject.Find("progress17").GetComponent<Renderer>().enabled = false;
        }
        // The rank counter has a single tier and no progress text to hide. Its icon is AchIcon21
        // even though it is checked before slots 18 to 20.
        if (BeginScript.achievements[6] >= 11111)
        {
            GameObject.Find("AchIcon21").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text21").GetComponent<TextMesh>().text = "You have gotten\nevery possible\nrank";
        }
        // Counter 7 thresholds of 50, 250 and 500 feed slots 18 to 20 and match their progress
        // caps above.
        if (BeginScript.achievements[7] >= 50)
        {
            GameObject.Find("AchIcon18").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text18").GetComponent<TextMesh>().text = "You have\nlanded 50\ncritical strikes";

            GameObject.Find("progress18").GetComponent<Renderer>().enabled = false;
        }
        if (BeginScript.achievements[7] >= 250)
        {
            GameObject.Find("AchIcon19").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text19").GetComponent<TextMesh>().text = "You have\nlanded 250\ncritical strikes";

            GameObject.Find("progress19").GetComponent<Renderer>().enabled = false;
        }
        if (BeginScript.achievements[7] >= 500)
        {
            GameObject.Find("AchIcon20").GetComponent<Renderer>().material = Maton;
            GameObject.Find("text20").GetComponent<TextMesh>().text = "You have\nlanded 500\ncritical strikes";

            GameObject.Find("progress20").GetComponent<Renderer>().enabled = false;
        }
        // On screens narrower than 1.4:1 the achievement panel is shrunk by dividing its scale by
        // the aspect ratio. At 4:3 (about 1.33) each axis becomes about 0.75 of its value, while
        // 16:9 (about 1.78) is left unchanged.
        if (Camera.main.aspect < 1.4f)
            GameObject.Find("achivments valranex").transform.localScale = GameObject.Find("achivments valranex").transform.localScale / Camera.main.aspect;

        // Written before the increment at the end of Start, so it shows the level just finished.
        GameObject.Find("LeveNumber").GetComponent<TextMesh>().text = LevelManager.Level.ToString();
        // Records when this screen opened, in seconds since the game started.
        startTime = Time.time;

        // Uses the same screen-fraction conversion as moreApps: MoneyHolder goes near the
        // top-left, AchIcon near the bottom-left and Invertory near the top-right, all at depth
        // 3.5.
        GameObject.Find("MoneyHolder").transform.position = new Vector3((Screen.width * 0.01f - halfWidth) / aspectRatio, (Screen.height * 0.9f - halfHeight) / aspectRatio, 3.5f);
        GameObject.Find("AchIcon").transform.position = new Vector3((Screen.width * 0.014f - halfWidth) / aspectRatio, (Screen.height * 0.118f - halfHeight) / aspectRatio, 3.5f);
        GameObject.Find("Invertory").transform.position = new Vector3((Screen.width * 0.88f - halfWidth) / aspectRatio, (Screen.height * 0.85f - halfHeight) / aspectRatio, 3.5f);


        // Plays a clip on this object's own Animation component, which must hold a clip named
        // MovLeft1.
        GetComponent<Animation>().Play("MovLeft1");
        // Clears the score, multiplier and streak values of the finished level so the next level
        // starts from 0 points and multiplier 1. This happens before Save, so anything Save reads
        // from these values sees the reset ones.
        PlayerScript.gainedPoints = 0;
        PlayerScript.maxmultiplier = 1;
        PlayerScript.multiplier = 1;
        PlayerScript.maxenemysInaRow = 0;

        // The menu starts closed, with show off and hide on. The same pair is set again further
        // down with the same values.
        showInvertory = false;
        hideInvertory = true;

        // Save runs here, before the inventory unlocks and the level increment further down, so
        // those later changes are not part of the state this call sees.
        Save();

        // Resources.Load returns null when no asset exists at the path, and the as-cast also gives
        // null for an asset that is not a Font. A wrong path therefore shows up only when the font
        // is used.
        Red = Resources.Load("Fonts/Red") as Font;
        Level1 = Resources.Load("Fonts/level1") as Font;
        Level2 = Resources.Load("Fonts/level2") as Font;
        RedCost = Resources.Load("Fonts/RedCost") as Font;
        RedCost2 = Resources.Load("Fonts/RedCost2") as Font;
        Upgrade = Resources.Load("Fonts/UpgradeNeki 3") as Font;

        // Green2 is loaded from the asset named Normal2, so the field name and the asset name
        // differ.
        Green = Resources.Load("Fonts/Green") as Font;
        Green2 = Resources.Load("Fonts/Normal2") as Font;
        Normal = Resources.Load("Fonts/Normal") as Font;
        Description = Resources.Load("Fonts/Description") as Font;

        // Caches TextMesh references for the inventory panel. Find returns null for a missing
        // name, so the GetComponent call throws here rather than later.
        CategoryText = GameObject.Find("CategoryText").GetComponent<TextMesh>();
        costText = GameObject.Find("CostText").GetComponent<TextMesh>();
        MoneyText = GameObject.Find("MoneyText").GetComponent<TextMesh>();
        EnergyText = GameObject.Find("EnergyText").GetComponent<TextMesh>();

        // The line texts and the unlocked label are looked up once here, so later code can reuse
        // the references instead of searching the scene again.
        Line1Text = GameObject.Find("Line1Text").GetComponent<TextMesh>();
        Line2Text = GameObject.Find("Line2Text").GetComponent<TextMesh>();
        Line11Text = GameObject.Find("Line11Text").GetComponent<TextMesh>();
        Line22Text = GameObject.Find("Line22Text").GetComponent<TextMesh>();
        UnlockedText = GameObject.Find("UnlockedText").GetComponent<TextMesh>();

        DescriptionText = GameObject.Find("DescriptionText").GetComponent<TextMesh>();

        loading = false;
        // F0 formats with no decimal places, so a value of 1234.6 would show as 1235.
        MoneyText.text = PlayerScript.money.ToString("F0");
        EnergyText.text = PlayerScript.energyPoints.ToString("F0");

        showInvertory = false;
        hideInvertory = true;

        // Called after money, energy and fonts are set up, and before the level-specific unlocks
        // and the level increment. It therefore still sees the number of the level just finished.
        UnlockStuff();

        // Unlocks are granted only for a level that ended without a game over. Each branch tests
        // one exact level and one inventory slot: level 5 gives slot 4, 10 gives slot 1, 15 gives
        // slot 5, 20 gives slot 2, 25 gives slot 6 and 30 gives slot 3. Level has a single value,
        // so at most one branch runs per call. The Unlocked test keeps a replayed level from
        // showing the notice again.
        if (!PlayerScript.Gameover)
        {
            // Level 10 unlocks slot 1 and shows the first speed icon.
            if (LevelManager.Level == 10 && !PlayerScript.Invertory[1].Unlocked)
            {
                // Legacy Animation.Play stops only clips on the same layer. Giving each clip its
                // own layer lets the intro clip and the follow-up clip on one object run together
                // instead of cutting each other off.
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>()["New Animation"].layer = 1;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>()["New Animation 12"].layer = 2;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].layer = 3;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>()["New Animation 12"].layer = 4;

                // Half speed makes the intro clip last twice its authored length. The rotators
                // below run at quarter speed, so their clips last four times as long.
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>()["New Animation"].speed = 0.5f;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>().Play("New Animation");

                // Both text clips start together, and their separate layers keep the second Play
                // from stopping the first.
                GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationTextEnters"].layer = 5;
                GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationText"].layer = 6;
                GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationText");
                GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationTextEnters");

                // NotificationRotate3 gets no layer setting here, so its clip stays on whatever
                // layer it already had.
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].speed = 0.25f;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>().Play("New Animation 1");
                GameObject.Find("Notification").transform.FindChild("NotificationRotate3").GetComponent<Animation>()["New Animation 2"].speed = 0.25f;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate3").GetComponent<Animation>().Play("New Animation 2");

                // Starts the backing panel's entrance clip together with the rotating parts.
                GameObject.Find("UnlockedBack").GetComponent<Animation>().Play("AnimBackIn");
                // Vector3.forward * -3.399379f is (0, 0, -3.399379), so the notice moves to the
                // world origin at that depth.
                GameObject.Find("Notification").transform.position = Vector3.forward * -3.399379f;
                // The sound plays only when BeginScript.soundOn is set; the visuals run either
                // way.
                if (BeginScript.soundOn)
                    GameObject.Find("NotificationSound").GetComponent<AudioSource>().Play();

                // The flag is set while the notice plays, so every later read in this Start,
                // including the inventory tint at the end, already treats the item as unlocked.
                PlayerScript.Invertory[1].Unlocked = true;
                // The icon texture matches the slot being unlocked. A missing path gives null and
                // leaves the icon with no texture.
                Texture Tex = Resources.Load("turrets/turretSpeedInventory0") as Texture;
                GameObject.Find("NotificationIcon").GetComponent<Renderer>().material.mainTexture = Tex;
                // Reading material rather than sharedMaterial on the line above gives this
                // renderer its own material copy, so the texture change does not spread to other
                // objects. Play with no name plays the default clip.
                GameObject.Find("NotificationIcon").GetComponent<Animation>().Play();
                // Starts the second clips on both rotators. Because they sit on layers 2 and 4,
                // the intro clips on layers 1 and 3 keep playing.
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>().Play("New Animation 12");
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>().Play("New Animation 12");
                GameObject.Find("Notification").transform.FindChild("NotificationIcon").GetComponent<Animation>().Play();
                // Set only on the paths that opened a notice during this visit.
                NeedToHideNotification = true;
            }
            // Level 5 runs the same notice sequence as level 10, unlocking slot 4 with the first
            // damage icon.
            if (LevelManager.Level == 5 && !PlayerScript.Invertory[4].Unlocked)
            {
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>()["New Animation"].layer = 1;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>()["New Animation 12"].layer = 2;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].layer = 3;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>()["New Animation 12"].layer = 4;

                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>()["New Animation"].speed = 0.5f;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>().Play("New Animation");

                GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationTextEnters"].layer = 5;
                GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationText"].layer = 6;
                GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationText");
                GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationTextEnters");

                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].speed = 0.25f;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>().Play("New Animation 1");
                GameObject.Find("Notification").transform.FindChild("NotificationRotate3").GetComponent<Animation>()["New Animation 2"].speed = 0.25f;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate3").GetComponent<Animation>().Play("New Animation 2");

                GameObject.Find("UnlockedBack").GetComponent<Animation>().Play("AnimBackIn");
                GameObject.Find("Notification").transform.position = Vector3.forward * -3.399379f;
                if (BeginScript.soundOn)
                    GameObject.Find("NotificationSound").GetComponent<AudioSource>().Play();

                PlayerScript.Invertory[4].Unlocked = true;
                Texture Tex = Resources.Load("turrets/turretDamageInventory0") as Texture;
                GameObject.Find("NotificationIcon").GetComponent<Renderer>().material.mainTexture = Tex;
                GameObject.Find("NotificationIcon").GetComponent<Animation>().Play();
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>().Play("New Animation 12");
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>().Play("New Animation 12");
                GameObject.Find("Notification").transform.FindChild("NotificationIcon").GetComponent<Animation>().Play();
                NeedToHideNotification = true;
            }
            // Level 20 unlocks slot 2 with the second speed icon, using the same sequence.
            if (LevelManager.Level == 20 && !PlayerScript.Invertory[2].Unlocked)
            {
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>()["New Animation"].layer = 1;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>()["New Animation 12"].layer = 2;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].layer = 3;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>()["New Animation 12"].layer = 4;

                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>()["New Animation"].speed = 0.5f;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>().Play("New Animation");

                GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationTextEnters"].layer = 5;
                GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationText"].layer = 6;
                GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationText");
                GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationTextEnters");

                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].speed = 0.25f;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>().Play("New Animation 1");
                GameObject.Find("Notification").transform.FindChild("NotificationRotate3").GetComponent<Animation>()["New Animation 2"].speed = 0.25f;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate3").GetComponent<Animation>().Play("New Animation 2");

                GameObject.Find("UnlockedBack").GetComponent<Animation>().Play("AnimBackIn");
                GameObject.Find("Notification").transform.position = Vector3.forward * -3.399379f;
                if (BeginScript.soundOn)
                    GameObject.Find("NotificationSound").GetComponent<AudioSource>().Play();

                PlayerScript.Invertory[2].Unlocked = true;
                Texture Tex = Resources.Load("turrets/turretSpeedInventory1") as Texture;
                GameObject.Find("NotificationIcon").GetComponent<Renderer>().material.mainTexture = Tex;
                GameObject.Find("NotificationIcon").GetComponent<Animation>().Play();
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>().Play("New Animation 12");
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>().Play("New Animation 12");
                GameObject.Find("Notification").transform.FindChild("NotificationIcon").GetComponent<Animation>().Play();
                NeedToHideNotification = true;
            }
            // Level 15 unlocks slot 5 with the second damage icon.
            if (LevelManager.Level == 15 && !PlayerScript.Invertory[5].Unlocked)
            {
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>()["New Animation"].layer = 1;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>()["New Animation 12"].layer = 2;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].layer = 3;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>()["New Animation 12"].layer = 4;

                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>()["New Animation"].speed = 0.5f;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>().Play("New Animation");

                GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationTextEnters"].layer = 5;
                GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationText"].layer = 6;
                GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationText");
                GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationTextEnters");

                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].speed = 0.25f;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>().Play("New Animation 1");
                GameObject.Find("Notification").transform.FindChild("NotificationRotate3").GetComponent<Animation>()["New Animation 2"].speed = 0.25f;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate3").GetComponent<Animation>().Play("New Animation 2");

                GameObject.Find("UnlockedBack").GetComponent<Animation>().Play("AnimBackIn");
                GameObject.Find("Notification").transform.position = Vector3.forward * -3.399379f;
                if (BeginScript.soundOn)
                    GameObject.Find("NotificationSound").GetComponent<AudioSource>().Play();

                PlayerScript.Invertory[5].Unlocked = true;
                Texture Tex = Resources.Load("turrets/turretDamageInventory1") as Texture;
                GameObject.Find("NotificationIcon").GetComponent<Renderer>().material.mainTexture = Tex;
                GameObject.Find("NotificationIcon").GetComponent<Animation>().Play();
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>().Play("New Animation 12");
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>().Play("New Animation 12");
                GameObject.Find("Notification").transform.FindChild("NotificationIcon").GetComponent<Animation>().Play();
                NeedToHideNotification = true;
            }
            // Level 30 unlocks slot 3 with the third speed icon.
            if (LevelManager.Level == 30 && !PlayerScript.Invertory[3].Unlocked)
            {
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>()["New Animation"].layer = 1;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>()["New Animation 12"].layer = 2;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].layer = 3;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>()["New Animation 12"].layer = 4;

                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>()["New Animation"].speed = 0.5f;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>().Play("New Animation");

                GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationTextEnters"].layer = 5;
                GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationText"].layer = 6;
                GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationText");
                GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationTextEnters");

                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].speed = 0.25f;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>().Play("New Animation 1");
                GameObject.Find("Notification").transform.FindChild("NotificationRotate3").GetComponent<Animation>()["New Animation 2"].speed = 0.25f;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate3").GetComponent<Animation>().Play("New Animation 2");

                GameObject.Find("UnlockedBack").GetComponent<Animation>().Play("AnimBackIn");
                GameObject.Find("Notification").transform.position = Vector3.forward * -3.399379f;
                if (BeginScript.soundOn)
                    GameObject.Find("NotificationSound").GetComponent<AudioSource>().Play();

                PlayerScript.Invertory[3].Unlocked = true;
                Texture Tex = Resources.Load("turrets/turretSpeedInventory2") as Texture;
                GameObject.Find("NotificationIcon").GetComponent<Renderer>().material.mainTexture = Tex;
                GameObject.Find("NotificationIcon").GetComponent<Animation>().Play();
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>().Play("New Animation 12");
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>().Play("New Animation 12");
                GameObject.Find("Notification").transform.FindChild("NotificationIcon").GetComponent<Animation>().Play();
                NeedToHideNotification = true;
            }
            // Level 25 unlocks slot 6 with the third damage icon.
            if (LevelManager.Level == 25 && !PlayerScript.Invertory[6].Unlocked)
            {
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>()["New Animation"].layer = 1;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>()["New Animation 12"].layer = 2;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].layer = 3;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>()["New Animation 12"].layer = 4;

                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>()["New Animation"].speed = 0.5f;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>().Play("New Animation");

                GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationTextEnters"].layer = 5;
                GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationText"].layer = 6;
                GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationText");
                GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationTextEnters");

                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].speed = 0.25f;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>().Play("New Animation 1");
                GameObject.Find("Notification").transform.FindChild("NotificationRotate3").GetComponent<Animation>()["New Animation 2"].speed = 0.25f;
                GameObject.Find("Notification").transform.FindChild("NotificationRotate3").GetComponent<Animation>().Play("New Animation 2");

                GameObject.Find("UnlockedBack").GetComponent<Animation>().Play("AnimBackIn");
                GameObject.Find("Notification").transform.position = Vector3.forward * -3.399379f;
                if (BeginScript.soundOn)
                    GameObject.Find("NotificationSound").GetComponent<AudioSource>().Play();

                PlayerScript.Invertory[6].Unlocked = true;
                Texture Tex = Resources.Load("turrets/turretDamageInventory2") as Texture;
                GameObject.Find("NotificationIcon").GetComponent<Renderer>().material.mainTexture = Tex;
                GameObject.Find("NotificationIcon").GetComponent<Animation>().Play();
                GameObject.Find("Notification").transform.FindChild("NotificationRotate").GetComponent<Animation>().Play("New Animation 12");
                GameObject.Find("Notification").transform.FindChild("NotificationRotate2").GetComponent<Animation>().Play("New Animation 12");
                GameObject.Find("Notification").transform.FindChild("NotificationIcon").GetComponent<Animation>().Play();
                NeedToHideNotification = true;
            }
            // The tutorial coroutine starts only after a won level and only while PlayerPrefs has
            // no Tutorial2 key. It is started by name, so the string must exactly match a
            // coroutine method of this class.
            if (!PlayerPrefs.HasKey("Tutorial2"))
            {
                StartCoroutine("UpgradeTutorail");
            }
        }
        // The level advances only after a win, and only after every read of the finished level
        // above. Finishing level 10 shows 10, unlocks slot 1 and leaves Level at 11. Losing on
        // level 10 shows 10, unlocks nothing and keeps Level at 10.
        if (!PlayerScript.Gameover)
            LevelManager.Level += 1;
        // Cleared every time, so the next visit to this screen counts as a win unless Gameover is
        // set again.
        PlayerScript.Gameover = false;

        // sharedMaterial changes the material asset itself, so every renderer that uses that
        // material turns white too. In the Editor the change stays in the asset after play stops.
        GameObject.Find("Invertory").transform.GetComponent<Renderer>().sharedMaterial.color = Color.white;
        GameObject.Find("Skills").transform.GetComponent<Renderer>().sharedMaterial.color = Color.white;

        // InvertoryMenu

        for (int i = 0; i < 7; i++)
        {
            // Slot i maps to the child Item(i+1), so Invertory needs at least seven entries and
            // the menu needs children Item1 to Item7.
            if (PlayerScript.Invertory[i].Unlocked)
            {
                // Writes sharedMaterial, so each item needs its own material for the white and
                // grey tints to differ between items.
                GameObject.Find("InvertoryMenu").transform.FindChild("Item" + (i + 1)).GetComponent<Renderer>().sharedMaterial.color = Color.white;
            }
            else
            {
                // Locked items get the Grayish tint.
                GameObject.Find("InvertoryMenu").transform.FindChild("Item" + (i + 1)).GetComponent<Renderer>().sharedMaterial.color = Grayish;
            }
        }
        // GetComponentsInChildren includes the InvertoryMenu root and, by default, only active
        // objects. The name match is case-sensitive and matches any substring, so every renderer
        // with Sel anywhere in its name is hidden.
        foreach (Renderer rend in GameObject.Find("InvertoryMenu").GetComponentsInChildren<Renderer>())
        {
            if (rend.name.Contains("Sel"))
            {
                rend.enabled = false;
            }
        }

        // Equep
        foreach (Renderer rend in GameObject.Find("InvertoryMenu").GetComponentsInChildren<Renderer>())
        {
            // All Equip markers are hidden first, so the line below leaves at most one of them
            // visible.
            if (rend.name.Contains("Equip"))
            {
                rend.enabled = false;
            }
        }
        // A value of -1 means nothing is equipped. Otherwise an equipped index n shows
        // Item(n+1)Equip, so 2 shows Item3Equip. That child must exist, or FindChild returns null
        // and the call throws.
        if (PlayerScript.equipped > -1)
            GameObject.Find("InvertoryMenu").transform.FindChild("Item" + (PlayerScript.equipped + 1) + "Equip").GetComponent<Renderer>().enabled = true;
    }
}
