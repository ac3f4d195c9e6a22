// Stand-in for the Edy's Vehicle Physics plug-in (EVP): no vehicle physics, only the input
// buttons' state and which vehicle's view the camera is set to.
using UnityEngine;

namespace EVP
{
    public class VehicleStandardInput : MonoBehaviour
    {
        public bool accelerator, reverse, brake, leftTurn, rightTurn;

        public void accelerator_up() { accelerator = false; }
        public void reverse_up() { reverse = false; }
        public void brake_up() { brake = false; }
        public void brake_down() { brake = true; }
        public void leftTurn_up() { leftTurn = false; }
        public void rightTurn_up() { rightTurn = false; }
    }

    public class VehicleCameraController : MonoBehaviour
    {
        public string view;

        public void camera_for_dumperTruck() { view = "dumperTruck"; }
        public void camera_for_Escavator() { view = "Escavator"; }
        public void camera_for_RoadRoller() { view = "RoadRoller"; }
        public void camera_for_MixerTruck() { view = "MixerTruck"; }
        public void camera_for_Bus() { view = "Bus"; }
        public void camera_for_RoadPainter() { view = "RoadPainter"; }
    }
}
