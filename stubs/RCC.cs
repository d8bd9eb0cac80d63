// Stand-in for the RCC vehicle physics: plain. Speed, RPM and gear are what physics would compute: public values
// that the host sets.
using System.Collections;
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool semiAutomaticGear;
    public float gasInput, brakeInput, steerInput, speed, engineRPM;
    public int currentGear;

    IEnumerator ChangingGear(int gear)
    {
        currentGear = gear;
        yield break;
    }
}
