/*
 * Runs one timed parking level. On enable it switches on the chosen car. On start it places the
 * tagged Player at the level's spawn point, freezes time behind that level's instruction panel and
 * sets its countdown. Ok closes the instructions and starts the clock, and Update counts down and
 * schedules the failure panel once the timer or slider1 runs out. Failed_Panel, Complete_Panel and
 * Pause freeze time, mute audio and show a panel, while Resume, Restart, Next and Home resume play
 * or load a scene. Ad calls run only while the "removeads" preference is 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GamePlay : MonoBehaviour {
    public GameObject[] playerPosition;
    public GameObject Level_Complete;
    public GameObject Level_Failed;
    public GameObject Level_Pause;
    /// <summary>
    /// Set to the running instance in Start, so code that reads it before then gets null or an
    /// instance from an earlier scene.
    /// </summary>
    public static GamePlay ins;
    public Slider slider1;
    public Text text;
    public float timer = 100;
    /// <summary>
    /// True lets Update count the timer down; Start clears it for levels 1 to 10 until Ok sets it
    /// again.
    /// </summary>
    public bool timestop;
    public Text scorefinal;
    public List<GameObject> CarsToEnable;
    public static bool isnext;
    public GameObject[] Civ;
    public GameObject[] TargetParking;
    public GameObject[] Instructions_Text;
    public GameObject GamePlay_Button;

    void OnEnable()
    {
        // A CarSelected of 0 enables no car and boolcar1 forces slot 0; otherwise the number is
        // one-based, so CarSelected 3 enables CarsToEnable[2].
        if (MainMenu.CarSelected != 0)
        {
            if (MainMenu.boolcar1)
            {
                CarsToEnable[0].SetActive(true);
            }
            else {
                CarsToEnable[MainMenu.CarSelected - 1].SetActive(true);
            }
        }
    }
    void Start()
    {
        if (PlayerPrefs.GetInt("removeads") == 0)
        {
            AdsManager.Instance.Nativealargedestroy();
            AdsManager.Instance.HideBanner();
        }
        // For Default in Memeory-------------------
        timestop = true;
        ins = this;
        isnext = false;
        Time.timeScale = 1;
        // Spawn points are indexed by level minus one, so level 4 uses playerPosition[3]; an
        // object tagged Player must exist in the scene.
        GameObject.FindGameObjectWithTag("Player").transform.position = playerPosition[MainMenu.Level - 1].transform.position;
        GameObject.FindGameObjectWithTag("Player").transform.rotation = playerPosition[MainMenu.Level - 1].transform.rotation;
        //-------------Instructions--------------------
        GamePlay_Button.SetActive(false);
        // Panel 0 is shown for every level, while panels 1 to 10 are indexed directly by the level
        // number.
        Instructions_Text[0].SetActive(true);
        // Audio stays paused until Ok, Resume or Restart reads the music preference.
        AudioListener.pause = true;
        // Each level from 1 to 10 freezes time, halts the countdown and picks its own limit in
        // seconds. Any other level keeps timestop true and the inspector timer, so play starts at
        // once.
        if (MainMenu.Level == 1)
        {
            Time.timeScale = 0;
            timestop = false;
            Instructions_Text[1].SetActive(true);
            timer = 25;

        }
        else if (MainMenu.Level == 2)
        {
            Time.timeScale = 0;
            timestop = false;
            Instructions_Text[2].SetActive(true);
            timer = 30;
            // Only level 2 reveals the skinned renderer on the object tagged Civ-1.
            GameObject.FindGameObjectWithTag("Civ-1").GetComponent<SkinnedMeshRenderer>().enabled = true;
        }
        else if (MainMenu.Level == 3)
        {
            Time.timeScale = 0;
            timestop = false;
            Instructions_Text[3].SetActive(true);
            timer = 30;

        }
        else if (MainMenu.Level == 4)
        {
            Time.timeScale = 0;
            timestop = false;
            Instructions_Text[4].SetActive(true);
            timer = 35;

        }
        else if (MainMenu.Level == 5)
        {
            Time.timeScale = 0;
            timestop = false;
            Instructions_Text[5].SetActive(true);
            timer = 35;

        }
        else if (MainMenu.Level == 6)
        {
            Time.timeScale = 0;
            timestop = false;
            Instructions_Text[6].SetActive(true);
            timer = 30;

        }
        else if (MainMenu.Level == 7)
        {
            Time.timeScale = 0;
            timestop = false;
            Instructions_Text[7].SetActive(true);
            timer = 30;

        }
        else if (MainMenu.Level == 8)
        {
            Time.timeScale = 0;
            timestop = false;
            Instructions_Text[8].SetActive(true);
            timer = 25;
            GameObject.FindGameObjectWithTag("Civ-7").GetComponent<MeshRenderer>().enabled = true;

        }
        else if (MainMenu.Level == 9)
        {
            Time.timeScale = 0;
            timestop = false;
            Instructions_Text[9].SetActive(true);
            timer = 20;

        }
        else if (MainMenu.Level == 10)
        {
            Time.timeScale = 0;
            timestop = false;
            Instructions_Text[10].SetActive(true);
            timer = 20;
        }
    }
    void Update()
    {
        // The timer drops only while timestop is true, and the text rounds to whole seconds, so
        // 24.6 shows as 25.
        if (timer >= 0 && timestop == true)
        {
            timer -= Time.deltaTime;
            text.text = timer.ToString("F0");
        }
        // The level fails when time runs out or slider1 drops to zero; the panel appears 0.95
        // scaled seconds after the condition is met.
        if (timer <= 0 || slider1.value <= 0)
        {
            Invoke("Failed_Panel", 0.95f);
        }
    }
    public void Failed_Panel()
    {
        print("LevelFailed");
        if (MainMenu.CarSelected != 0)
        {
            // Switches off the same slot that OnEnable turned on.
            CarsToEnable[MainMenu.boolcar1 ? 0 : (MainMenu.CarSelected - 1)].SetActive(false);
        }
        Time.timeScale = 0;
        Level_Failed.SetActive(true);
        AudioListener.pause = true;
        if (PlayerPrefs.GetInt("removeads") == 0)
        {
            AdsManager.Instance.ShowBannerAtTop();
            AdsManager.Instance.nativeaddLarge();
            AdsManager.Instance.LevelCompleteee();
        }
    }
    public void Complete_Panel()
    {
        Time.timeScale = 0;
        if (MainMenu.CarSelected != 0)
        {
            CarsToEnable[MainMenu.boolcar1 ? 0 : (MainMenu.CarSelected - 1)].SetActive(false);
        }
        Level_Complete.SetActive(true);
        AudioListener.pause = true;
        // A missing "levels" key reads as 0, so the highest completed level is kept and replaying
        // an earlier level never lowers it.
        if (MainMenu.Level >= PlayerPrefs.GetInt("levels"))
        {
            PlayerPrefs.SetInt("levels", MainMenu.Level);
        }
        if (PlayerPrefs.GetInt("removeads") == 0)
        {
            AdsManager.Instance.ShowBannerAtTop();
            AdsManager.Instance.nativeaddLarge();
            AdsManager.Instance.LevelCompleteee();
        }
    }
    public void Next()
    {
        // Time scale is global and outlives scene loads, so play is unfrozen before switching
        // scenes.
        Time.timeScale = 1;
        // As a static field, isnext keeps its value across the scene load.
        isnext = true;
        // Loads the scene one build index below the current one.
        Application.LoadLevel(Application.loadedLevel - 1);

    }
    public void Pause()
    {
        Time.timeScale = 0;
        Level_Pause.SetActive(true);
        AudioListener.pause = true;
        if (PlayerPrefs.GetInt("removeads") == 0)
        {
            AdsManager.Instance.ShowBannerAtTop();
            AdsManager.Instance.nativeaddLarge();
            AdsManager.Instance.LevelCompleteee();
        }
    }
    public void Resume()
    {
        Time.timeScale = 1;
        Level_Pause.SetActive(false);
        // A music value of 0 unpauses audio; any other value keeps it silent.
        if (PlayerPrefs.GetInt("music") == 0)
        {
            AudioListener.pause = false;
        }
        else {
            AudioListener.pause = true;
        }
        if (PlayerPrefs.GetInt("removeads") == 0)
        {
            AdsManager.Instance.HideBanner();
            AdsManager.Instance.Nativealargedestroy();
        }
    }
    public void Home()
    {
        // The scene switch does not interrupt this method, so the ad calls below still run.
        Application.LoadLevel(0);
        if (PlayerPrefs.GetInt("removeads") == 0)
        {
            AdsManager.Instance.Nativealargedestroy();
            AdsManager.Instance.nativeaddLargeLeft();
        }
    }
    public void Restart()
    {
        // Time scale outlives the reload, so it is set back to 1 here.
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("music") == 0)
        {
            AudioListener.pause = false;
        }
        else {
            AudioListener.pause = true;
        }
        // Reloading the scene runs Start again, so the level's instructions and countdown begin
        // anew.
        Application.LoadLevel(Application.loadedLevel);
        if (PlayerPrefs.GetInt("removeads") == 0)
        {
            AdsManager.Instance.HideBanner();
            AdsManager.Instance.Nativealargedestroy();
            
        }
        
        
    }
   public void Ok()
    {
       if (PlayerPrefs.GetInt("music") == 0)
       {
           AudioListener.pause = false;
       }
       else {
           AudioListener.pause = true;
       }
        print("Instructions_Ok");
        // Starts the clock that Start froze, and reveals the gameplay button only after the
        // instructions close.
        Time.timeScale = 1;
        timestop = true;
        GamePlay_Button.SetActive(true);
        Instructions_Text[0].SetActive(false);

        // Hides every level panel rather than only the current one, so the array needs at least 11
        // entries.
        Instructions_Text[1].SetActive(false);
        Instructions_Text[2].SetActive(false);
        Instructions_Text[3].SetActive(false);
        Instructions_Text[4].SetActive(false);
        Instructions_Text[5].SetActive(false);
        Instructions_Text[6].SetActive(false);
        Instructions_Text[7].SetActive(false);
        Instructions_Text[8].SetActive(false);
        Instructions_Text[9].SetActive(false);
        Instructions_Text[10].SetActive(false);

        
    }
  
   
}
