/*
 * Slides the hoop along x with the arrow keys at speed units per second, clamped to plus or minus
 * trackHalfWidth, and shows only the skin child named by the saved selected pref, which defaults
 * to Tiger. Touching a line sets the static gameOver; touching a diamond adds one gem to
 * Game_Manager and hides the diamond.
 */
using UnityEngine;

public class CannonMovment : MonoBehaviour {

	public static bool gameOver;
	public float speed = 5f;
	public float trackHalfWidth = 2f;
	private Game_Manager gm;

	// Use this for initialization
	void Start () {
		gm = FindObjectOfType<Game_Manager> ();
		string selected = PlayerPrefs.GetString ("selected", "Tiger");
		foreach (Transform skin in transform) {
			skin.gameObject.SetActive (skin.name == selected);
		}
	}

	// Update is called once per frame
	void Update () {
		Vector3 pos = transform.position;
		if (Input.GetKey (KeyCode.LeftArrow)) {
			pos.x -= speed * Time.deltaTime;
		}
		if (Input.GetKey (KeyCode.RightArrow)) {
			pos.x += speed * Time.deltaTime;
		}
		pos.x = Mathf.Clamp (pos.x, -trackHalfWidth, trackHalfWidth);
		transform.position = pos;
	}

	void OnTriggerEnter (Collider other) {
		if (other.tag == "line") {
			gameOver = true;
		} else if (other.tag == "diamond") {
			gm.totalGems += 1;
			other.gameObject.SetActive (false);
		}
	}
}
