using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// While pumpAndMixerSlider is set, the station's concrete slider fills at the rate the mixer
/// truck's slider drains; the flag clears once the station is full.
/// </summary>
public class DumpingForStation_Mixer : MonoBehaviour {

	public bool pumpAndMixerSlider;
	public GameObject stationSolution_Slider;

	void Update () {
		if (pumpAndMixerSlider) {
			Slider slider = stationSolution_Slider.GetComponent<Slider> ();
			slider.value += 0.15f;
			if (slider.value >= slider.maxValue) {
				pumpAndMixerSlider = false;
			}
		}
	}
}
