/*
 * Each frame, maps the x position of this object's RectTransform to one of four character names,
 * enlarges the matching hoop and shows either the select or the unlock button from a PlayerPrefs
 * flag. Button handlers then act on the current name: UnlockCharacter forwards it to hp, and
 * SelectCharacter stores a capitalized name under "selected". hoops needs at least four entries,
 * ordered tiger, zebra, snake, giraffe.
 */
using UnityEngine;

public class Position : MonoBehaviour {

	[SerializeField]
	public RectTransform[] hoops;
	private RectTransform rect;
	private string selected;
	[SerializeField]
	private Hoop_Selection hp;
	[SerializeField]
	public GameObject selectBtn;
	[SerializeField]
	public GameObject unlockBtn;

	void Start() {
		// Replaces any Inspector value with a Hoop_Selection found in the scene.
		hp = FindObjectOfType<Hoop_Selection> ();
		selected = "tiger";
		rect = GetComponent<RectTransform> ();
	}

	// Update is called once per frame
	void Update () {
		// Ranges leave no gap: x >= 412 tiger, 165 < x < 412 zebra, -100 < x <= 165 snake, x <=
		// -100 giraffe; x = 200 picks zebra, scales hoops[1] to 1.15 and resets the others to 1.
		if (rect.localPosition.x >= 412) {
			selected = "tiger";
			CharacterStatus (selected);
			hoops [0].localScale = new Vector3 (1.15f, 1.15f, 1.15f);
		} else {
			hoops [0].localScale = new Vector3 (1, 1, 1);
		}
		if (rect.localPosition.x > 165 && rect.localPosition.x < 412) {
			selected = "zebra";
			CharacterStatus (selected);
			hoops [1].localScale = new Vector3 (1.15f, 1.15f, 1.15f);
		} else {
			hoops [1].localScale = new Vector3 (1, 1, 1);
		}
		if (rect.localPosition.x > -100 && rect.localPosition.x <= 165) {
			selected = "snake";
			CharacterStatus (selected);
			hoops [2].localScale = new Vector3 (1.15f, 1.15f, 1.15f);
		} else {
			hoops [2].localScale = new Vector3 (1, 1, 1);
		}
		if (rect.localPosition.x <= -100) {
			selected = "giraffe";
			CharacterStatus (selected);
			hoops [3].localScale = new Vector3 (1.15f, 1.15f, 1.15f);
		} else {
			hoops [3].localScale = new Vector3 (1, 1, 1);
		}
	}

	public void UnlockCharacter() {
		switch (selected) {
		case "zebra":
			hp.SelectZebraHoop ();
			break;
		case "snake":
			hp.SelectSnakeHoop ();
			break;
		case "giraffe":
			hp.SelectGiraffeHoop ();
			break;
		case "tiger":
			hp.SelectTigerHoop ();
			break;
		default:
			break;
		}
	}

	void CharacterStatus(string name) {
		// Only the exact value "unlocked" shows the select button; any other or missing value
		// shows the unlock button.
		if (PlayerPrefs.GetString (name) == "unlocked") {
			selectBtn.SetActive (true);
			unlockBtn.SetActive (false);
		} else {
			unlockBtn.SetActive (true);
			selectBtn.SetActive (false);
		}
	}

	public void SelectCharacter () {
		switch (selected) {
		case "zebra":
			PlayerPrefs.SetString ("selected", "Zebra");
			break;
		case "snake":
			PlayerPrefs.SetString ("selected", "Snake");
			break;
		case "giraffe":
			PlayerPrefs.SetString ("selected", "Giraffe");
			break;
		case "tiger":
			PlayerPrefs.SetString ("selected", "Tiger");
			break;
		// Any name other than the four leaves the stored selection unchanged.
		default:
			break;
		}
	}
}
