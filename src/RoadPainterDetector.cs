/*
 * Tracks a road-painter vehicle over painting hint tiles, paints each tile it enters, counts fully
 * painted hint groups on exit, and reveals the final parking spot once a scene's target count is
 * reached.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class RoadPainterDetector : MonoBehaviour {

    public bool paintColor_Yellow, paintColor_White, twoSidedRoad;
    public bool once;

    public GameObject paintColor_Y, paintColor_W, finalParkingSpot,hint1,hint2;
    public GameObject finalParkingSpot2;


	public int paintedTiles;

	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Each scene's branch reveals its parking objects only when paintedTiles equals that scene's
	/// exact target, and only if the once flag and twoSidedRoad fit that scene.
	/// </summary>
	void FixedUpdate () {
		if (SceneManager.GetActiveScene().name == "Level14" && twoSidedRoad && !once) {
			if (paintedTiles == 37) {
				once = false;
				finalParkingSpot.SetActive (true);
				finalParkingSpot2.SetActive (true);
			}
		}
		else if (SceneManager.GetActiveScene().name == "Level8" && !twoSidedRoad && !once) {
			if (paintedTiles == 21) {
				once = false;
				finalParkingSpot.SetActive (true);
				hint2.SetActive (false);
				hint1.SetActive (false);
			}
		}  
        else if (SceneManager.GetActiveScene().name == "Level10" && !twoSidedRoad && !once)
        {
            if (paintedTiles == 10)
            {
                once = false;
                finalParkingSpot.SetActive(true);
                
            }
        }


    }


    /// <summary>
    /// On single-sided roads the color comes from the preset flags. On two-sided roads it is taken
    /// from the parent's Paint_White or Paint_Yellow tag, and the flags are updated to match.
    /// </summary>
    void OnTriggerEnter(Collider col) {
        if (col.transform.name.Contains("Road Painter Hint") && !twoSidedRoad) {
            if (paintColor_Yellow && !paintColor_White) {
                paintColor_Y.SetActive(true);
                paintColor_W.SetActive(false);
            } else {
                paintColor_Y.SetActive(false);
                paintColor_W.SetActive(true);
            }

            // The sound object is looked up by name on each hit and is only started when it is not
            // already playing, so quick hits on several tiles do not restart it.
            if(!GameObject.Find("Applying Paint Sound").GetComponent<AudioSource>().isPlaying) {
                GameObject.Find("Applying Paint Sound").GetComponent<AudioSource>().Play();
            }

            StartCoroutine(delayed_Road_Painted(col.transform.gameObject));
        }

        if (col.transform.name.Contains("Road Painter Hint") && twoSidedRoad) {
            if (col.transform.parent.tag == "Paint_White") {
                paintColor_Y.SetActive(false);
                paintColor_W.SetActive(true);
                paintColor_Yellow = false;
                paintColor_White = true;
            } else if (col.transform.parent.tag == "Paint_Yellow") {
                paintColor_Y.SetActive(true);
                paintColor_W.SetActive(false);
                paintColor_Yellow = true;
                paintColor_White = false;
            }
            if(!GameObject.Find("Applying Paint Sound").GetComponent<AudioSource>().isPlaying) {
            	GameObject.Find("Applying Paint Sound").GetComponent<AudioSource>().Play();
            }
            StartCoroutine(delayed_Road_Painted(col.transform.gameObject));
        }


    }

    void OnTriggerExit(Collider col) {


        if (!twoSidedRoad) {
            if (col.transform.name.Contains("Part")) {

                paintColor_Y.SetActive(false);
                paintColor_W.SetActive(false);

            }

            // A group counts once: each child renderer is checked, and since delayed_Road_Painted
            // disables a renderer when its tile is entered, the group passes when every tile has
            // been driven over. isHintCompleted then blocks counting it again.
            if (col.transform.parent) {

				if (col.transform.parent.tag=="Paint_White" || col.transform.parent.tag=="Paint_Yellow") {
					Debug.Log ("Enter in paint white");
					bool unpaintedTile = false;
					if (!col.transform.parent.GetComponent<IsRoadPaintingHintPainted> ().isHintCompleted) {
						for (int i = 0; i < col.transform.parent.childCount; i++) {
							if (col.transform.parent.GetChild (i).GetComponent<MeshRenderer> ().enabled) {

								unpaintedTile = true;
							}
						}
						if (unpaintedTile == false) {
							paintedTiles++;
							col.transform.parent.GetComponent<IsRoadPaintingHintPainted> ().isHintCompleted = true;
						}
					}
				}
            }
        } else {
            if (col.transform.name.Contains("Part")) {

                paintColor_Y.SetActive(false);
                paintColor_W.SetActive(false);

            }
            // Same group check as the single-sided branch, with the parent test folded into one
            // condition.
            if (col.transform.parent && (col.transform.parent.tag == "Paint_White" || col.transform.parent.tag == "Paint_Yellow")) {
                bool unpaintedTile = false;
                if (!col.transform.parent.GetComponent<IsRoadPaintingHintPainted>().isHintCompleted) {
                    for (int i = 0; i < col.transform.parent.childCount; i++) {
                        if (col.transform.parent.GetChild(i).GetComponent<MeshRenderer>().enabled) {

                            unpaintedTile = true;
                        }
                    }
                    if (unpaintedTile == false) {
                        paintedTiles++;
                        col.transform.parent.GetComponent<IsRoadPaintingHintPainted>().isHintCompleted = true;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Hides the tile's hint mesh at once and shows the painted child: child 0 for yellow only,
    /// child 1 whenever white is set. With both flags true, only the white child appears.
    /// </summary>
    IEnumerator delayed_Road_Painted(GameObject tile) {

        tile.GetComponent<MeshRenderer>().enabled = false;
        if (paintColor_Yellow && !paintColor_White) {
            tile.transform.GetChild(0).gameObject.SetActive(true);
        }
        if (paintColor_White) {
            tile.transform.GetChild(1).gameObject.SetActive(true);
        }

        // The collider stays enabled for half a second and is then disabled, so the tile cannot
        // trigger painting again.
        yield return new WaitForSeconds(0.5f);

        tile.GetComponent<BoxCollider>().enabled = false;
    }


}
