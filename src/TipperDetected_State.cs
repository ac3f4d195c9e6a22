/*
 * Declares a behaviour with no fields or methods, adding nothing at runtime.
 */
using UnityEngine;

public class TipperDetected_State : MonoBehaviour {
}
