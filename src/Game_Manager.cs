/*
 * Runs one play session: time stays frozen until the first tap, then score and level points grow
 * with frame time, the high score is tracked, and a threshold kept in PlayerPrefs sets the level
 * shown on the bar. Once the static CannonMovment.gameOver flag is set, Update repeats its
 * game-over work every frame. That work hides gem and line meshes, nudges the hoop by 0.25 in x,
 * runs a draining revive countdown while a Unity ad is ready, and saves the gems. A set
 * unityads.revive flag restores the scene and refreezes time, and UI buttons call OnResume,
 * Close_Watchad and Close_noadsPopup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine.Advertisements;
using TapticPlugin;
using UnityEngine.UI;


public class Game_Manager : MonoBehaviour {
    public Text Start_txt;
    public GameObject hoop,startTxt,lvlComplete,LCNoNet,Noads;
    bool playAudio,replyaudio;
    Vector2 hoop_Pos;
    AdsManager ads;
    GameObject[] parentLines;
    public Image loader;

    GameObject[] gems_renderer;
    GameObject[] lines_renderer;

    public AudioSource audioSource;
    public AudioClip bgMusic;
    public AudioClip hiScoreAudio;
    public AudioClip gameOverAudio;
    public GameObject GameOver_Panel;
    public GameObject scoreText;
    public GameObject lineGen;
    float score;
    public Text _scoreText;
    public Text _gemsText;
    public int totalGems;
    bool disable;
    int savedGems;
    public GameObject resume_btn;
    public GameObject revivalAds;
    GameObject[] go;
    float hiscore;
    bool ishiscore;
    float points;
    int cur_lvl, nxt_lvl, threshold;
    float lvl_pts;
    public Image bar;
    public Text curLvl,nxtLvl;
    
    void Start()
    {
        Start_txt.text = "Tap to Start";
        lvlComplete.SetActive(false);
        LCNoNet.SetActive(false);
        playAudio = true;replyaudio = true;
        ishiscore = false;
        resume_btn.SetActive(false);
        ads = FindObjectOfType<AdsManager>();
        audioSource = GetComponent<AudioSource>();
        audioSource.clip = bgMusic;
        if (PlayerPrefs.GetString("sounds") == "on")
            AudioListener.volume = 1;
        else if (PlayerPrefs.GetString("sounds") == "off")
            AudioListener.volume = 0;
        Noads.SetActive(false);

        // The threshold starts at 10 and grows by 10 per level, so the level is threshold / 10: a
        // saved threshold of 30 gives cur_lvl 3 and nxt_lvl 4.
        threshold = PlayerPrefs.GetInt("threshold", 10);
        points = PlayerPrefs.GetFloat("points");
        cur_lvl = threshold / 10;
        nxt_lvl = cur_lvl + 1;
        curLvl.text = cur_lvl.ToString();
        nxtLvl.text = nxt_lvl.ToString();
        // With timeScale at 0, Time.deltaTime is 0, so nothing accrues until the first input in
        // Update sets it back to 1.
        Time.timeScale = 0f;
        disable = false;
        score = 0;
        hiscore = PlayerPrefs.GetFloat("hiscore");
        PlayerPrefs.GetInt("totalGems");
        PlayerPrefs.GetInt("cur_lvl", 1);
        PlayerPrefs.GetInt("nxt", 2);
        lineGen.SetActive(true);
        GameOver_Panel.SetActive(false);
        revivalAds.SetActive(false);
        audioSource.Play();
    }

    // Update is called once per frame
    void Update()
    {
        // Disabling the start text on the first input makes this one-shot until a revive enables
        // it again with "Tap to Continue".
        if (Start_txt.isActiveAndEnabled) if (Input.anyKey)
            {
                Time.timeScale = 1f;
                Start_txt.enabled = false;
                if (hoop == null)
                {
                    hoop = Object.FindObjectOfType<CannonMovment>().gameObject;
                }
            }

        if (!CannonMovment.gameOver)
        {
            // Criteria for new hiscore
            if (score > hiscore && ishiscore == false)
            {
                PlayerPrefs.SetFloat("hiscore", score);
                audioSource.clip = hiScoreAudio;
                audioSource.Play();
                ishiscore = true;
                Debug.Log("new high score");
            }
            else if (ishiscore && replyaudio)
            {
                replyaudio = false;
                StartCoroutine("replayaudio");

            }
            //if player has revive chances through admob...
            if (GoogleMobileAds.Api.InterstitialAd.revive)
            {
                resume_btn.SetActive(true);
                hoop.SetActive(true);
                // The game stays frozen until OnResume restores timeScale, and clearing the flag
                // keeps this branch from firing again on the next frame.
                Time.timeScale = 0;
                GoogleMobileAds.Api.InterstitialAd.revive = false;
            }
            else if (!GoogleMobileAds.Api.InterstitialAd.revive)
            {
                // These totals stop during any pause, because deltaTime follows timeScale.
                points += Time.deltaTime;
                score += Time.deltaTime;
                lvl_pts += Time.deltaTime;
            }

            curLvl.text = cur_lvl.ToString();
            nxtLvl.text = nxt_lvl.ToString();
            // For example, 5 points against a threshold of 10 fills half the bar.
            bar.fillAmount = points / threshold;
            // Level up: with threshold 10, points passing 10 raise the threshold to 20 and the
            // labels to 2 and 3, then points reset to 0, so each level needs ten more seconds of
            // play.
            if (points > threshold)
            {
                LCNoNet.SetActive(true);
                // When offline, the level-complete panel replaces the other panel and the game
                // pauses until OnResume. closeUP waits in scaled time, so it can only finish after
                // time runs again.
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    LCNoNet.SetActive(false);
                    lvlComplete.SetActive(true);
                    resume_btn.SetActive(true);
                    Time.timeScale = 0f;
                    StartCoroutine(closeUP());
                }
                ads.ShowInterstitial();
                threshold += 10;
                PlayerPrefs.SetInt("threshold", threshold);
                threshold = PlayerPrefs.GetInt("threshold");

                cur_lvl += 1; nxt_lvl += 1;
                PlayerPrefs.SetInt("cur_lvl", cur_lvl);
                PlayerPrefs.SetInt("nxt_lvl", nxt_lvl);

                PlayerPrefs.SetFloat("points", 0);
                points = PlayerPrefs.GetFloat("points");
            }
            _scoreText.text = score.ToString("F0");
            _gemsText.text = totalGems.ToString();
        }

        // This block runs on every frame while gameOver holds; playAudio stops the game-over clip
        // from restarting each frame.
        if (CannonMovment.gameOver)
        {
            audioSource.clip = gameOverAudio;
            if (playAudio)
            {
                audioSource.Play();
                playAudio = false;
            }
            // Disable Gems and Lines from renderering
            gems_renderer = GameObject.FindGameObjectsWithTag("diamond");
            foreach (GameObject gem in gems_renderer)
            {
                gem.GetComponent<MeshRenderer>().enabled = false;
            }

            lines_renderer = GameObject.FindGameObjectsWithTag("line");
            foreach (GameObject line in lines_renderer)
            {
                line.GetComponent<MeshRenderer>().enabled = false;
            }

            // Cleanup for effects and reset Hoop's position
            hoop_Pos.x = hoop.transform.position.x;
            // A stored "cd" of "cd1" moves the hoop 0.25 left and "cd2" moves it 0.25 right;
            // setting the key to "null" applies each shift only once.
            if (PlayerPrefs.GetString("cd") == "cd1")
            {
                hoop_Pos.x = hoop_Pos.x - 0.25f;
                hoop.transform.position = hoop_Pos;
                PlayerPrefs.SetString("cd", "null");
            }
            if (PlayerPrefs.GetString("cd") == "cd2")
            {
                hoop_Pos.x = hoop_Pos.x + 0.25f;
                hoop.transform.position = hoop_Pos;
                PlayerPrefs.SetString("cd", "null");
            }

            // Show revive ad button if Unity ads are Loaded, else Show Game Over Scene
            parentLines = GameObject.FindGameObjectsWithTag("parentline");
            foreach (GameObject line in parentLines)
            { line.GetComponent<LineController>().enabled = false; }
            // The loader drains at 0.25 per second, so a full bar of 1 empties after four seconds
            // of frame time. Pressing the ad button refills it, and reaching 0 unpressed shows an
            // interstitial and reloads scene 0.
            if (Advertisement.IsReady())
            {
                revivalAds.SetActive(true);
                if (!unityads.isPressed)
                {
                    loader.fillAmount -= 0.25f * Time.deltaTime;
                }


                if (unityads.isPressed)
                {
                    loader.fillAmount = 1;
                }
                if (loader.fillAmount == 0 && unityads.isPressed == false)
                {
                    ads.ShowInterstitial();
                    SceneManager.LoadScene(0);
                    PlayerPrefs.SetFloat("points", 0);
                }
            }
            else
            {
                // With no Unity ad ready there is no revive offer, and the game-over panel shows
                // at once.
                GameOver_Panel.SetActive(true);
                PlayerPrefs.SetFloat("points", 0);
            }
            // The leaderboard gets the saved high score cut to an int, so 42.7 is reported as 42.
            if (score > PlayerPrefs.GetFloat("hiscore"))
            {
                PlayerPrefs.SetFloat("hiscore", score);
                AppAdvisory.social.LeaderboardManager.ReportScore((int)PlayerPrefs.GetFloat("hiscore"));
            }
            // This flag adds the run's gems to the saved total once per game over; a revive clears
            // it, and only the gems gathered since the last save are added.
            if (disable != true)
            {
                PlayerPrefs.SetFloat("points", points);
                PlayerPrefs.SetInt("totalGems", PlayerPrefs.GetInt("totalGems") + totalGems - savedGems);
                savedGems = totalGems;
                disable = true;
            }
            scoreText.SetActive(false);
            hoop.SetActive(false);
            lineGen.SetActive(false);
            // Revive: the meshes found this frame are shown again, the objects and line
            // controllers are re-enabled, and the flags are cleared. Time is frozen behind "Tap to
            // Continue" so the start-text branch resumes play.
            if (unityads.revive)
            {
                replyaudio = true;
                audioSource.PlayOneShot(bgMusic);
                GameOver_Panel.SetActive(false);
                foreach (GameObject gem in gems_renderer)
                {
                    gem.GetComponent<MeshRenderer>().enabled = true;
                }
                foreach (GameObject line in lines_renderer)
                {
                    line.GetComponent<MeshRenderer>().enabled = true;
                }
                unityads.isPressed = false;
                CannonMovment.gameOver = false;
                revivalAds.SetActive(false);
                Start_txt.enabled = true;
                Start_txt.text = "Tap to Continue";
                scoreText.SetActive(true);
                hoop.SetActive(true);
                lineGen.SetActive(true);
                unityads.revive = false;
                disable = false;
                Time.timeScale = 0;
                // A key already held on this frame resumes play at once, without waiting for the
                // start-text branch.
                if (Input.anyKey)
                {
                    Time.timeScale = 1f;
                    Start_txt.enabled = false;
                }
                foreach (GameObject g in parentLines)
                {
                    g.GetComponent<LineController>().enabled = true;
                }
            }
        }

    }
    /// <summary>
    /// Puts the background music back one scaled second after the high-score clip starts.
    /// </summary>
    IEnumerator replayaudio()
    {
        // yield on a new YieldInstruction that waits for 1 second.
        yield return new WaitForSeconds(1);
        audioSource.clip = bgMusic;
        audioSource.Play();
    }
    /// <summary>
    /// Ends the run the same way an expired revive countdown does: interstitial, scene 0 reload,
    /// points cleared.
    /// </summary>
    public void Close_Watchad()
    {
        ads.ShowInterstitial();
        SceneManager.LoadScene(0);
        PlayerPrefs.SetFloat("points", 0);
    }


    public void Close_noadsPopup()
    {
        closePopUp(Noads);
    }

    void closePopUp(GameObject go)
    { go.SetActive(false); }

    /// <summary>
    /// Unpauses after a level-complete or admob revive pause and hides those panels along with the
    /// resume button.
    /// </summary>
    public void OnResume()
    {
        Time.timeScale = 1f;
        lvlComplete.SetActive(false);
        LCNoNet.SetActive(false);
        hoop.SetActive(true);
        resume_btn.SetActive(false);
    }
    /// <summary>
    /// Hides the level-complete panel two seconds after it shows; those seconds are scaled time, so
    /// they pass only while the game runs.
    /// </summary>
    IEnumerator closeUP()
    {
        // yield on a new YieldInstruction that waits for 2 seconds.
        yield return new WaitForSeconds(2);
        lvlComplete.SetActive(false);
    }

}
