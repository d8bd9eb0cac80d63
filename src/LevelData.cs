/*
 * Per-level data. levelProperties is created inline, so it is never null when read.
 */
using UnityEngine;

public class LevelData : MonoBehaviour
{
    public LevelProperties levelProperties = new LevelProperties();
}

[System.Serializable]
public class LevelProperties
{
    public bool reversePark;
    public int numberOfHits;
}
