/*
 * Shows Unity ads and turns a finished rewarded video into a reward chosen by scene: 20 gems added
 * to "totalGems" in build index 0, or the static revive flag set in build index 1. Start resets
 * both static flags, hides Ana in scene 0, and initializes advertising with the platform's game
 * ID, in test mode for debug builds.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class unityads : MonoBehaviour
{
    string androidGameID = "ANDROID_GAME_ID_PLACEHOLDER";
    string iosGameID = "IOS_GAME_ID_PLACEHOLDER";

    Scene currentScene;

    public GameObject Ana;

    public static bool revive;
    public static bool isPressed;





    // Use this for initialization
    void Start () {

        if(SceneManager.GetActiveScene().buildIndex == 0)
        {
            Ana.SetActive(false);
        }
        
        revive = false;
        isPressed = false;

        currentScene = SceneManager.GetActiveScene();

        if(Advertisement.isSupported)
        {
            Advertisement.Initialize(Application.platform == RuntimePlatform.IPhonePlayer ? iosGameID : androidGameID, Debug.isDebugBuild);
        }
    }

        public void UnityAds()
        {
        if (Advertisement.IsReady())
        {
            Advertisement.Show ();
        }
        }



        public void RewardAd()
        {

        isPressed = true;

        // If no rewarded video is ready, scene 0 shows Ana instead and nothing is rewarded;
        // isPressed is set either way.
        if(Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                Ana.SetActive(true);
            }
            Debug.Log("Rewarded Video not available");
        }

        }
	

        void HandleShowResult(ShowResult result)
        {
        // Only a finished view rewards; in a scene other than build index 0 or 1 a finished view
        // changes nothing.
        if(result == ShowResult.Finished)
        {
            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                PlayerPrefs.SetInt("totalGems", (PlayerPrefs.GetInt("totalGems") + 20));
                Debug.Log("Reward Ad Shown in Main Menu ");
            }
           else if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                revive = true;
                Debug.Log("Reward Ad Shown");
                
            }
           
           
        }
        else if(result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }
        else if(result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }

        }



}
