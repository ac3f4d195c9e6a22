// Stand-in for the uCPf gradation UI effect (a UI renderer): holds the four corner colours;
// nothing is drawn.
using UnityEngine;

namespace uCPf
{
    public class GradationUI : MonoBehaviour
    {
        public Color[] colors = new Color[4];

        public void UpdateColors() { }
    }
}
