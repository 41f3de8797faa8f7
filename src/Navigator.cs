using UnityEngine;
using UnityEngine.SceneManagement;

public class Navigator : MonoBehaviour {

	[SerializeField]
	public AudioClip audio;
	private AudioSource source;
	public string androidPath = string.Empty; //link to current android app
	public string iOsPath = string.Empty;//link to current iOS app

	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource> ();
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// gameOver is static and survives the scene reload, so it is cleared before reloading.
	/// </summary>
	public void OnRestart(){
		CannonMovment.gameOver = false;
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}

	public void OnQuit()
	{
		Application.Quit ();
	}

	public void OnMain()
	{
		SceneManager.LoadScene ("main");
	}

	public void OnPlay() {
		source.PlayOneShot (audio);
		SceneManager.LoadScene (1);
	}

	public void PlayBtnClickAudio()
	{
		source.PlayOneShot (audio);
	}

	public void Rate()
	{
		source.PlayOneShot (audio);
		// iPhone uses iOsPath; every other platform, including the editor, opens androidPath.
		Application.OpenURL (Application.platform == RuntimePlatform.IPhonePlayer ? iOsPath : androidPath);
	}
}
