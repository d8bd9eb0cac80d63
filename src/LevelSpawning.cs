using UnityEngine;

public class LevelSpawning : MonoBehaviour
{
    // One object a level, in order.
    public GameObject[] Levels;
}
