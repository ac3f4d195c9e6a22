/*
 * Turns the object about its local x axis by rotation degrees every duration seconds, linearly and
 * forever.
 */
using UnityEngine;
using DG.Tweening;
public class RotationHelper : MonoBehaviour {

	public float duration;
	public int rotation;
	// Use this for initialization
	void Start () {

		transform.DORotate(new Vector3(rotation, 0f, 0f), duration, RotateMode.LocalAxisAdd)
		.SetEase(Ease.Linear)
		.SetLoops(-1);
	}
}
