using UnityEngine;

public class LineController : MonoBehaviour {

	public float speed = 10f;
	private Transform hoop;
	private LineGenerator lineGen;
	private bool passed;

	// Use this for initialization
	void Start () {
		Game_Manager gm = FindObjectOfType<Game_Manager> ();
		hoop = gm.hoop.transform;
		lineGen = gm.lineGen.GetComponent<LineGenerator> ();
	}

	// Update is called once per frame
	void Update () {
		transform.position = transform.position + Vector3.back * speed * Time.deltaTime;
		// Once past the hoop, the next line is asked for; out of sight behind it, this one goes.
		if (!passed && transform.position.z < hoop.position.z) {
			passed = true;
			lineGen.Generate_Prefab ();
		}
		if (transform.position.z < hoop.position.z - 10) {
			Destroy (gameObject);
		}
	}
}
