/*
 * Carries one public flag, isHintCompleted, with no logic of its own.
 */
using UnityEngine;

public class IsRoadPaintingHintPainted : MonoBehaviour {
    public bool isHintCompleted;
    
}
