/*
 * Spawns one randomly chosen level piece per Generate_Prefab call. The pool of candidates depends
 * on the level number saved under "cur_lvl" in PlayerPrefs. That number selects exactly one of
 * five tiers (up to 5, 6–10, 11–15, 16–20, above 20). Within the tier, an integer from
 * Random.Range indexes a switch whose cases each load a named prefab from Resources and
 * instantiate it at the same fixed spot.
 */
using UnityEngine;

public class LineGenerator : MonoBehaviour {

    /// <summary>
    /// Last random case index drawn; every call overwrites it before reading it, so its value
    /// between calls carries no meaning.
    /// </summary>
    int rand_prefab;
    /// <summary>
    /// Copy of the saved level, re-read at the start of every Generate_Prefab call rather than kept
    /// across calls.
    /// </summary>
    int curlevel;

    // Use this for initialization
    void Start () {
        rand_prefab = 0;
    }

   public void Generate_Prefab()
    {
        // PlayerPrefs.GetInt returns 0 when the key has never been saved, and 0 falls into the
        // first tier, so that case spawns only "d" or "di".
        curlevel = PlayerPrefs.GetInt("cur_lvl");
        // The integer overload of Random.Range excludes its upper bound, so this yields 0 or 1;
        // only the first tier uses this draw, and every later tier redraws with its own range.
        rand_prefab = Random.Range(0, 2);
        GameObject prefab;
  
       
        // The tiers cover disjoint level ranges, so exactly one block runs and one object is
        // spawned per call; zero and negative levels also land here.
        if (curlevel <= 5)
        {
            switch (rand_prefab)
            {
                case 0:
                    // The string is an asset name under a Resources folder; if no such asset
                    // exists the load yields null and the Instantiate call below throws.
                    prefab = Resources.Load("d") as GameObject;
                    // Every piece spawns at x 0, y 0, z 41.962 with a yaw of -90 degrees; each
                    // case repeats the same position and rotation, so moving the spawn spot means
                    // editing all of them.
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;

                case 1:
                    prefab = Resources.Load("di") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;
            }


        }

        // Levels 6 to 10 add "a", so each of the three pieces is picked with probability one in
        // three.
        if(curlevel <= 10 && curlevel > 5)
        {
            rand_prefab = Random.Range(0, 3);
            switch (rand_prefab)
            {
                case 0:
                    prefab = Resources.Load("d") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;

                case 1:
                    prefab = Resources.Load("di") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;

                case 2:
                    prefab = Resources.Load("a") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;
            }
        }

        // Levels 11 to 15 widen the pool to six pieces at one in six each; "di" moves from case 1
        // to case 3 here, so a case number does not name the same piece across tiers.
        if (curlevel <= 15 && curlevel > 10)
        {
            rand_prefab = Random.Range(0, 6);
            switch (rand_prefab)
            {
                case 0:
                    prefab = Resources.Load("d") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;

                case 1:
                    prefab = Resources.Load("b") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;

                case 2:
                    prefab = Resources.Load("a") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;
                case 3:
                    prefab = Resources.Load("di") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;
                case 4:
                    prefab = Resources.Load("bi") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;
                case 5:
                    prefab = Resources.Load("ai") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;
            }
        }



        // Levels 16 to 20 replace "d", "b", "a" and "di" with "c", "ci", "e" and "ei", keeping
        // "bi" and "ai", so neither first-tier piece can appear.
        if (curlevel <= 20 && curlevel > 15)
        {
            rand_prefab = Random.Range(0, 6);
            switch (rand_prefab)
            {
                case 0:
                    prefab = Resources.Load("c") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;

                case 1:
                    prefab = Resources.Load("ci") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;

                case 2:
                    prefab = Resources.Load("e") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;
                case 3:
                    prefab = Resources.Load("ei") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;
                case 4:
                    prefab = Resources.Load("bi") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;
                case 5:
                    prefab = Resources.Load("ai") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;
            }
        }


        // This tier has no upper bound, so every level above 20 uses the same ten-piece pool,
        // which is exactly the union of the two previous tiers' pools.
        if (curlevel > 20)
        {
            // Range(0, 10) gives 0 through 9, matching cases 0 to 9, so each piece has a one in
            // ten chance; a range wider than the case count would let some draws spawn nothing.
            rand_prefab = Random.Range(0, 10);
            switch (rand_prefab)
            {
                case 0:
                    prefab = Resources.Load("d") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;

                case 1:
                    prefab = Resources.Load("b") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;

                case 2:
                    prefab = Resources.Load("a") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;
                case 3:
                    prefab = Resources.Load("di") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;
                case 4:
                    prefab = Resources.Load("bi") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;
                case 5:
                    prefab = Resources.Load("ai") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;
                case 6:
                    prefab = Resources.Load("e") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;
                case 7:
                    prefab = Resources.Load("ei") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;
                case 8:
                    prefab = Resources.Load("c") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;
                case 9:
                    prefab = Resources.Load("ci") as GameObject;
                    prefab = Instantiate(prefab, new Vector3(0, 0, 41.962f), Quaternion.Euler(transform.rotation.x, -90, transform.rotation.z));
                    break;
            }
        }

    }



    // Update is called once per frame
    void Update () {
	
	}
}
