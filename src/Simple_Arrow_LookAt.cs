/*
 * Declares a behaviour with no fields or methods, adding nothing at runtime.
 */
using UnityEngine;

public class Simple_Arrow_LookAt : MonoBehaviour {
}
