/*
 * Runs an endless coroutine on the required GradationUI. Each round picks one of its first three
 * colors and fades it to a random opaque color over five seconds, calling UpdateColors after every
 * step.
 */
using UnityEngine;
using uCPf;
using System.Collections;

[RequireComponent(typeof(GradationUI))]
public class BackGroundEffect : MonoBehaviour {

    private GradationUI gradationUI;
	
    void Start () {
        gradationUI = GetComponent<GradationUI>();
        StartCoroutine( ColorChanger() );
    }

    IEnumerator ColorChanger()
    {
        while(true)
        {
            int vertex = Random.Range(0, 3);
            Color fromColor = gradationUI.colors[vertex];
            Color toColor = new Color( Random.value, Random.value, Random.value) ;
            float lerpTime = 0f;
            // Lerp clamps its factor at 1, so once five seconds have passed the color equals
            // toColor and the loop ends.
            while ( gradationUI.colors[vertex] != toColor )
            {
                gradationUI.colors[vertex] = Color.Lerp( fromColor, toColor, lerpTime / 5f );
                lerpTime += Time.deltaTime;
                gradationUI.UpdateColors();
                yield return null;
            }
            yield return null;
        }
    }
}
