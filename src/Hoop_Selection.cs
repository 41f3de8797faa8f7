/*
 * Buys a hoop with gems: Unlock takes the price from the saved totalGems and marks the hoop's key
 * unlocked, or only logs a message when there are too few gems; the tiger hoop costs nothing.
 */
using UnityEngine;

public class Hoop_Selection : MonoBehaviour {

	public void SelectTigerHoop () {
		Unlock ("tiger", 0);
	}

	public void SelectZebraHoop () {
		Unlock ("zebra", 100);
	}

	public void SelectSnakeHoop () {
		Unlock ("snake", 200);
	}

	public void SelectGiraffeHoop () {
		Unlock ("giraffe", 300);
	}

	void Unlock (string hoop, int price) {
		int gems = PlayerPrefs.GetInt ("totalGems");
		if (gems < price) {
			Debug.Log ("Not enough gems to unlock " + hoop + ": " + gems + " of " + price);
			return;
		}
		PlayerPrefs.SetInt ("totalGems", gems - price);
		PlayerPrefs.SetString (hoop, "unlocked");
	}
}
