// Stand-in for the CnControls joystick asset: only the two members that GoalKeeperControls uses.
using UnityEngine;

namespace CnControls
{
    public class SimpleJoystick : MonoBehaviour
    {
        public static SimpleJoystick JoystickScript;

        /// <summary>True while both keeper touch areas are held.</summary>
        public bool BothTouched;

        void Awake()
        {
            JoystickScript = this;
        }
    }
}
