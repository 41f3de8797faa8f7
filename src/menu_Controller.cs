/*
 * Drives the main menu screen. On load it restores the saved sound setting, high score and gem
 * count; each frame it starts the entry animations once, watches for Escape and refreshes the hoop
 * panel's labels while that panel is open. Button handlers flip the sound state, swap the main and
 * hoop panels, and hide the exit prompt, with the sound choice saved to PlayerPrefs as "on" or
 * "off".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using EaseTools;
using AppAdvisory.social;
public class menu_Controller : MonoBehaviour {

	[SerializeField]
	public GameObject Main_Menu;
	[SerializeField]
	public EaseUI playBtn;
	[SerializeField]
	public EaseUI vol_on;
	[SerializeField]
	public EaseUI vol_off;
	[SerializeField]
	public EaseUI rate;
	[SerializeField]
	public EaseUI share;
	[SerializeField]
	public EaseUI no_ads;
	[SerializeField]
	public EaseUI title;
	[SerializeField]
	public EaseUI select;
	[SerializeField]
	public EaseUI buy;
	[SerializeField]
	public EaseUI back;

	/// <summary>
	/// Set in Start and cleared after the first Update, so the entry animations are started only
	/// once per scene load.
	/// </summary>
	public  bool playUI;

	[SerializeField]
	public GameObject Hoop_Menu;

	[SerializeField]
	public Text hiscore;
	[SerializeField]
	public Text gems;
	[SerializeField]
	public GameObject soundOn;
	[SerializeField]
	public GameObject soundOff;
	[SerializeField]
	public AudioSource audio;

	[SerializeField]
	public AdsManager ads;

	[SerializeField]
	public GameObject ExitMenu;

    // Use this for initialization
    void Start()
    {
        playUI = true;
        Time.timeScale = 1;
       
        ExitMenu.SetActive(false);
        // F0 formats the stored float with no decimal places, so 123.6 shows as 124.
        hiscore.text = PlayerPrefs.GetFloat("hiscore").ToString("F0");
        gems.text = PlayerPrefs.GetInt("totalGems").ToString();

        audio = GetComponent<AudioSource>();
        // When "sounds" was never saved GetString returns an empty string, neither branch runs,
        // and the icons and volume keep their scene state.
        if (PlayerPrefs.GetString("sounds") == "on")
        {
            soundOn.SetActive(true);
            soundOff.SetActive(false);
            audio.mute = false;
            AudioListener.volume = 1;
        }
        else if (PlayerPrefs.GetString("sounds") == "off")
        {

            soundOff.SetActive(true);
            soundOn.SetActive(false);
            audio.mute = true;
            AudioListener.volume = 0;
        }

        Hoop_Menu.SetActive(false);
        Main_Menu.SetActive(true);
    }








    // Update is called once per frame
    void Update () {
		if (playUI) {
			title.MoveIn ();
			playBtn.MoveIn ();
			no_ads.ScaleIn ();
			share.ScaleIn ();
			rate.ScaleIn ();
			if (vol_on.isActiveAndEnabled) {
				vol_on.ScaleIn ();
			}
			if (vol_off.isActiveAndEnabled) {
				vol_off.ScaleIn ();
			}
			playUI = false;
		}

		if (Input.GetKey (KeyCode.Escape)) {
			ExitMenu.SetActive (true);
		}

		if (Input.GetKey(KeyCode.A)) {
		}

		if (Input.GetKey (KeyCode.B)) {
		}

		if (CannonMovment.gameOver){
			CannonMovment.gameOver = false;
		}

		//for hoop menu scene
		if (Hoop_Menu.activeSelf) {
			back.ScaleIn ();
			if (select.isActiveAndEnabled) {
				select.MoveIn ();
			}
			if (buy.isActiveAndEnabled) {
				buy.MoveIn ();
			}
			// Refreshed every frame while the hoop panel is open, so changes to the saved values
			// appear without reopening it.
			hiscore.text = PlayerPrefs.GetFloat("hiscore").ToString("F0");
			gems.text = PlayerPrefs.GetInt("totalGems").ToString();
		}

	}

    /// <summary>
    /// Handler for the icon shown while sound is on: it switches sound off, silences everything via
    /// AudioListener.volume, and saves "off"; OnSoundOff is the mirror.
    /// </summary>
    public void OnSoundOn() 
	{
		soundOff.SetActive (true);
		soundOn.SetActive (false);
		audio.mute = true;
		AudioListener.volume = 0;
        PlayerPrefs.SetString("sounds", "off");
	}

	public void OnSoundOff() 
	{
		soundOn.SetActive (true);
		soundOff.SetActive (false);
        PlayerPrefs.SetString("sounds", "on");
        audio.mute = false;
		AudioListener.volume = 1;
		
	}

	public void Hoop_Selection() 
	{
		Main_Menu.SetActive (false);
		Hoop_Menu.SetActive (true);

	}

	public void OnExit()
	{
		Application.Quit ();
	}

	public void No()
	{
		ExitMenu.SetActive (false);
	}

	public void ShowLeaderBoard(){
		LeaderboardManager.ShowLeaderboardUI ();
	}
}
