// Stand-in for the CnControls touch joystick (a touch input device): the host sets the axis values
// and the press state as a touch would.
using UnityEngine;

namespace CnControls
{
    public class VirtualAxis
    {
        public string Name;
        public VirtualAxis(string name) { Name = name; }
    }

    public class SimpleJoystick : MonoBehaviour
    {
        public float HorizintalAxis_Value, VerticalAxis_Value;
        public bool joystickPress_state;
        public VirtualAxis HorizintalAxis = new VirtualAxis("Horizontal");
        public VirtualAxis VerticalAxis = new VirtualAxis("Vertical");
    }
}
