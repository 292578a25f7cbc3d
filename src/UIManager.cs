/*
 * Drives the menus and game modes. Each mode button sets four PlayerPrefs strings with one
 * "Selected", which LevelManager and Update read; timed mode also sets a 60 s timer. OnRestart
 * stores "isRestart" and reloads the scene, so Start skips the mode screen and goes straight into
 * play. Update polls isGameOver and TutorialComplete to open end windows, handles Escape and
 * refreshes the score text. CAN_SWIPE is turned off whenever a window covers play and back on when
 * play resumes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class UIManager : tk2dUIBaseDemoController {
    
    public Transform UI_Home;
    public Transform UI_Mode;
    public Transform UI_GameComplete;
    public Transform UI_Pause;
    public Transform UI_Play;
    public GameObject TimeBar;
    public bool True;
    public Text TimeValue;
    public Text BallLeftText;
    public Text BallScoreShow;
    public GameObject Tute_Window;
    public static bool TutorialComplete = false;
    public Transform RealPlayer;
    private static int Count;
    private string chartBoostAppId = "YOUR_CHARTBOOST_APP_ID";
    private string chartBoostAppSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";

    void Awake() {
    }

    void Start () {
       
            TutorialComplete = false;
            Tute_Window.SetActive(false);
            // Swiping stays off until a mode is chosen or a restart resumes play.
            Global.CAN_SWIPE = false;
            GameObject.Find("tk2dCamera0").GetComponent<AudioController>().playMainSound();
            // The restart path restores play directly and clears the key so that later loads show
            // the mode screen.
            if (PlayerPrefs.GetString("isRestart") == "True")
            {
                BasketBallPlayer2.isGameOver = false;
                ShowWindow(UI_Play);
                HideWindow(UI_Home);
                PlayerPrefs.SetString("isRestart", "false");
                Global.CAN_SWIPE = true;
                if (PlayerPrefs.GetString("UnderMin") == "Selected")
                {
                    // A restart in timed mode begins a fresh 60 s countdown.
                    LevelManager.timer = 60;
                    LevelManager.startTime = Time.time;
                }
                if (RealPlayer.gameObject.CompareTag("BasketBallPlayer2"))
                {
                    StartCoroutine(playerIdle());
                }
            }
            else
            {
                HideWindow(UI_Home);
                ShowWindow(UI_Mode);
            }

            // OnStart clears the mode keys only while Global.flag is true; the flag survives scene
            // loads and is set true again only by OnMenu, so a restart keeps the chosen mode.
            Global.OnStart();
    }

    IEnumerator playerIdle()
    {
        // The idle flag is set 0.2 s after the scene starts.
        yield return new WaitForSeconds(0.2f);
        RealPlayer.GetComponent<Animator>().SetBool("isIdle", true);
    }
    void Update () {

        if (PlayerPrefs.GetString("UnderMin") == "Selected")
        {
            TimeBar.SetActive(true);
        }
        else
        {
            TimeBar.SetActive(false);
        }
        
        TimeValue.text = LevelManager.getTimeValue.ToString();


        if (BasketBallPlayer2.isGameOver == true)
        {
            // isGameOver is cleared at once, so this block runs a single time per game over.
            BasketBallPlayer2.isGameOver = false;
            ConsoliAds.Instance.ShowInterstitial(1);
            ConsoliAds.Instance.initialize(True);
            Debug.Log("gameover" + BasketBallPlayer2.isGameOver);
            GameObject.Find("tk2dCamera0").GetComponent<AudioController>().StopMainSound();
            HideWindow(UI_Play);
            HideWindow(UI_Pause);
            ShowWindow(UI_GameComplete);
            Global.CAN_SWIPE = false;
        }

        if (TutorialComplete)
        {
            // When "Remove_Adds" is 1 the flag is not cleared, so this block repeats every frame
            // while it stays set.
            if (PlayerPrefs.GetInt("Remove_Adds") != 1)
            {
                TutorialComplete = false;
                // Count is static, survives scene loads, and cycles through 0..3.
                Count++;
                if (Count == 4)
                {
                    Count = 0;
                }
            }

            GameObject.Find("tk2dCamera0").GetComponent<AudioController>().StopMainSound();
            HideWindow(UI_Play);
            HideWindow(UI_Pause);
            Tute_Window.SetActive(true);
            Global.CAN_SWIPE = false;
        }

        // GetKeyDown is true only in the frame the key goes down, so holding Escape pauses once.
        if ((Input.GetKeyDown(KeyCode.Escape)) && (!(UI_Home.gameObject.activeSelf)) && (!(UI_Mode.gameObject.activeSelf)))
        {
            OnPause();
        }
        // Lives mode shows balls left; every other mode shows the score.
        if (PlayerPrefs.GetString("LivesRemain") == "Selected")
        {
            BallLeftText.text = BallScript.BallLeft.ToString();
        }
        else
        {
            BallScoreShow.text = BallScript.scoreCount.ToString();
        }
    }

    void OnPlay() {
        
    }
    public void OnTutorial()
    {
        GetComponent<AudioSource>().Play();
        GameObject.Find("tk2dCamera0").GetComponent<AudioController>().playMainSound();
        // Each mode button writes all four keys so that exactly one reads "Selected".
        PlayerPrefs.SetString("LivesRemain", "NotSelected");
        PlayerPrefs.SetString("UnderMin", "NotSelected");
        PlayerPrefs.SetString("UmissUloose", "NotSelected");
        PlayerPrefs.SetString("Tutorial", "Selected");
        RealPlayer.GetComponent<Animator>().SetBool("isIdle", true);
        HideWindow(UI_Mode);
        ShowWindow(UI_Play);
        Global.CAN_SWIPE = true;
    }
    public void OnUmissUloose()
    {
        GameObject.Find("tk2dCamera0").GetComponent<AudioController>().playMainSound();
        PlayerPrefs.SetString("LivesRemain", "NotSelected");
        PlayerPrefs.SetString("UnderMin", "NotSelected");
        PlayerPrefs.SetString("UmissUloose", "Selected");
        PlayerPrefs.SetString("Tutorial", "NotSelected");
        
        RealPlayer.GetComponent<Animator>().SetBool("isIdle", true);

        HideWindow(UI_Mode);
        ShowWindow(UI_Play);
        Global.CAN_SWIPE = true;
    }

    public void OnUnderMin()
    {
        GetComponent<AudioSource>().Play();
        GameObject.Find("tk2dCamera0").GetComponent<AudioController>().playMainSound();
        PlayerPrefs.SetString("LivesRemain", "NotSelected");
        PlayerPrefs.SetString("UnderMin", "Selected");
        PlayerPrefs.SetString("UmissUloose", "NotSelected");
        PlayerPrefs.SetString("Tutorial", "NotSelected");

        RealPlayer.GetComponent<Animator>().SetBool("isIdle", true);

        HideWindow(UI_Mode);
        ShowWindow(UI_Play);
        Global.CAN_SWIPE = true;

        // LevelManager counts down from startTime; TimeValue shows its last computed value until
        // the next Update.
        LevelManager.timer = 60;
        LevelManager.startTime = Time.time;
        Debug.Log(LevelManager.startTime);
        TimeValue.text = LevelManager.getTimeValue.ToString();
    }

    public void OnLivesRemain()
    {
        GetComponent<AudioSource>().Play();
        GameObject.Find("tk2dCamera0").GetComponent<AudioController>().playMainSound();
        PlayerPrefs.SetString("LivesRemain", "Selected");
        PlayerPrefs.SetString("UnderMin", "NotSelected");
        PlayerPrefs.SetString("UmissUloose", "NotSelected");
        PlayerPrefs.SetString("Tutorial", "NotSelected");

        RealPlayer.GetComponent<Animator>().SetBool("isIdle", true);

        HideWindow(UI_Mode);
        ShowWindow(UI_Play);
        Global.CAN_SWIPE = true;
    }
    void OnBack(){
        GetComponent<AudioSource>().Play();
        GameObject.Find("tk2dCamera0").GetComponent<AudioController>().StopMainSound();
        ConsoliAds.Instance.initialize(True);
        ConsoliAds.Instance.LoadRewarded(0);
        // Loads scene index 0 of the build.
        Application.LoadLevel (0);
    }

    public void OnPause(){
        Debug.Log("on pasuue");
        ConsoliAds.Instance.initialize(True);
        ConsoliAds.Instance.ShowInterstitial(1);
        GetComponent<AudioSource>().Play();
        // Time.time then runs at a thousandth of normal speed, so the timed countdown almost stops
        // while paused.
        Time.timeScale = 0.0010f;
        ShowWindow(UI_Pause);
        HideWindow(UI_Play);
        Global.CAN_SWIPE = false;
    }


    public void OnRestart(){
        GetComponent<AudioSource>().Play();
        Time.timeScale = 1f;
        Global.CAN_SWIPE = true;
        // These statics survive the reload, so they are reset here before loading.
        BallScript.BallLeft = 5;
        BasketBallPlayer2.isGameOver = false;
        BallScript.scoreCount = 0;
        ConsoliAds.Instance.initialize(True);
        ConsoliAds.Instance.ShowInterstitial(0);

        // Read by Start in the reloaded scene.
        PlayerPrefs.SetString("isRestart", "True");
        Application.LoadLevel("BasketBallNew");
    }
    public void OnContinue()
    {
        GetComponent<AudioSource>().Play();
        Time.timeScale = 1f;
        Global.CAN_SWIPE = true;
        ShowWindow(UI_Play);
        HideWindow(UI_Pause);
    }
    public void OnMenu(){
        GetComponent<AudioSource>().Play();
        Global.CAN_SWIPE = true;
        // Setting flag makes Global.OnStart clear the mode keys on the next Start.
        Global.flag = true;
        Time.timeScale = 1f;
        BallScript.BallLeft = 5;
        BasketBallPlayer2.isGameOver = false;
        BallScript.scoreCount = 0;
        Application.LoadLevel (0);
    }
}
