/*
 * Holds the EmptyBody transform that Level.Build assigns on the RCC car.
 */
using UnityEngine;

public class testscript : MonoBehaviour
{
    public Transform EmptyBody;
}
