/*
 * A scene singleton that holds the level data, the driver and hands objects and the camera
 * controller.
 */
using UnityEngine;

public class GameplayScript : SingeltonGameplay<GameplayScript>
{
    public LevelData levelData;
    public GameObject Driver, Hands;
    public EVP.VehicleCameraController vehicleCameraController;
}
