using UnityEngine;

/// <summary>
/// On the car: while UserPrefs.Record is on, each physics step stores the car's place in a ring of 100 states
/// that the HUD plays back as a rewind.
/// </summary>
public class Record : MonoBehaviour
{
    public static GameObject[] CarsState;
    // The next slot to fill; once the ring has wrapped it is also the oldest.
    public static int Counter;
    public static bool Circular;

    void Start()
    {
        CarsState = new GameObject[100];
        for (int i = 0; i < CarsState.Length; i++)
        {
            CarsState[i] = new GameObject("CarState" + i);
        }
        Counter = 0;
        Circular = false;
    }

    void FixedUpdate()
    {
        if (UserPrefs.Record)
        {
            CarsState[Counter].transform.position = transform.position;
            CarsState[Counter].transform.rotation = transform.rotation;
            Counter++;
            if (Counter == CarsState.Length)
            {
                Counter = 0;
                Circular = true;
            }
        }
    }
}
