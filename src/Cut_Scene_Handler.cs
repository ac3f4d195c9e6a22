using System.Collections;
using UnityEngine;

/// <summary>
/// Plays Level1's opening cut-scene, then shows the contract that
/// Gameplay_Script_Handler.Ok_Contract_Pressed closes.
/// </summary>
public class Cut_Scene_Handler : MonoBehaviour {

	public GameObject cutSceneLevel1;
	public GameObject contract_image;
	public float cutSceneLength = 10f;

	public void initalizeCutScene_Level1(){
		StartCoroutine (playCutScene_Level1 ());
	}

	IEnumerator playCutScene_Level1(){
		cutSceneLevel1.SetActive (true);
		yield return new WaitForSeconds (cutSceneLength);
		contract_image.SetActive (true);
	}
}
