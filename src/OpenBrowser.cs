/*
 * Opens the given URL with Unity's Application.OpenURL.
 */
using UnityEngine;

public class OpenBrowser : MonoBehaviour {

	public void OpenHTML(string url){

		Application.OpenURL (url);
	}
}
