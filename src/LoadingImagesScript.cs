/*
 * Shows a loading screen by enabling its children one at a time, 0.2 seconds apart, while Start
 * loads scene index 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class LoadingImagesScript : MonoBehaviour
{
	public GameObject loadingScreenObject;

	// Use this for initialization
	void Awake()
	{
		StartCoroutine(loadScreenDisplay());
	}

	void Start()
	{
		SceneManager.LoadScene(2);
	}

	IEnumerator loadScreenDisplay()
	{
		loadingScreenObject.SetActive(true);

		for (int i = 0; i < loadingScreenObject.transform.childCount; i++)
		{
			loadingScreenObject.transform.GetChild(i).gameObject.SetActive(true);

			// With five children, the last one appears after four waits, 0.8 seconds.
			yield return new WaitForSeconds(0.2f);
		}
	}
}
