// Stand-in for the EVP vehicle physics: plain. Speed, RPM and gear are what physics would compute: public values
// that the host sets; the rest keeps the state it was given.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public float throttleInput, brakeInput, steerInput, speed;
        public Transform EmptyBody;
        public bool sportsMode;

        public void SportsModeStatus(bool status)
        {
            sportsMode = status;
        }
    }

    public class VehicleAudio : MonoBehaviour
    {
        public int simulatedGear;
        public bool muted;

        public void MuteSound(bool mute)
        {
            muted = mute;
        }
    }

    public class VehicleVisuals : MonoBehaviour
    {
        public float rpm;
        public bool wipers, hazards, headLights, leftIndicator, rightIndicator;
        public int headLightsPosition;

        public float getRPM()
        {
            return rpm;
        }

        public void EnableWipers(bool enable)
        {
            wipers = enable;
        }

        public void SetHazardIndicators(bool on)
        {
            hazards = on;
        }

        public void EnableHeadLights(bool enable, int position)
        {
            headLights = enable;
            headLightsPosition = position;
        }

        public void SetLeftIndicator(bool on)
        {
            leftIndicator = on;
        }

        public void SetRightIndicator(bool on)
        {
            rightIndicator = on;
        }
    }

    public class VehicleManager : MonoBehaviour
    {
        public VehicleController[] vehicles;
        public int current;

        public void SelectNextVehicle()
        {
            vehicles[current].gameObject.SetActive(false);
            current = (current + 1) % vehicles.Length;
            vehicles[current].gameObject.SetActive(true);
        }
    }

    public class VehicleCameraController : MonoBehaviour
    {
        public enum Mode
        {
            SmoothFollow
        }

        public class FollowSettings
        {
            public float distance, height;
        }

        public Mode mode;
        public FollowSettings smoothFollow = new FollowSettings();
    }
}
