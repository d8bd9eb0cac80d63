/*
 * Sets up one level's scene and returns the HUD listener that Program drives. It makes a sound
 * manager with four named clips, five level objects from which the gameplay singleton takes the
 * one that UserPrefs.currentLevel picks, and a car with the RCC or the EVP components as the rcc
 * flag chooses. It also makes a vehicle manager. The HUD object stays inactive while its fields
 * are filled, by reflection for single GameObject and widget fields and by hand for the rest, and
 * is switched on last. Every object gets a name, and Program looks objects up by that name.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the level's scene as Unity would load it, wired as the inspector would.
/// </summary>
public static class Level
{
    public static HUDMenuEventListner Build(bool rcc)
    {
        GameObject soundManager = new GameObject("SoundManager");
        soundManager.AddComponent<AudioSource>();
        SoundManager sounds = soundManager.AddComponent<SoundManager>();
        sounds.hornClip = new AudioClip { name = "horn" };
        sounds.wiperClip = new AudioClip { name = "wiper" };
        sounds.vehicleStartClip = new AudioClip { name = "vehicleStart" };
        sounds.buttonClickClip = new AudioClip { name = "buttonClick" };

        LevelSpawning spawning = new GameObject("LevelSpawning").AddComponent<LevelSpawning>();
        // Five levels, Level1 to Level5. Odd indexes are reverse-park levels, so Level2 and Level4
        // have reversePark true, and every level allows 3 hits.
        spawning.Levels = new GameObject[5];
        for (int i = 0; i < spawning.Levels.Length; i++)
        {
            spawning.Levels[i] = new GameObject("Level" + (i + 1));
            LevelData data = spawning.Levels[i].AddComponent<LevelData>();
            data.levelProperties.reversePark = i % 2 == 1;
            data.levelProperties.numberOfHits = 3;
        }
        GameplayScript gameplay = new GameObject("GameplayScript").AddComponent<GameplayScript>();
        // currentLevel counts from 1, so the default of 1 picks Levels[0]. It must be between 1
        // and 5 when Build runs, or the index throws.
        gameplay.levelData = spawning.Levels[UserPrefs.currentLevel - 1].GetComponent<LevelData>();
        gameplay.Driver = new GameObject("Driver");
        gameplay.Hands = new GameObject("Hands");
        gameplay.vehicleCameraController = new GameObject("Camera").AddComponent<EVP.VehicleCameraController>();

        GameObject car = new GameObject("Car");
        Transform emptyBody = new GameObject("EmptyBody").transform;
        // The car starts kinematic, and WheelControllerGenericNew.addPhysics later makes it
        // dynamic.
        car.AddComponent<Rigidbody>().isKinematic = true;
        GameObject hud = new GameObject("HUD");
        // Kept inactive until the end so that its components get no OnEnable before their fields
        // are set. Awake still runs at AddComponent in this engine.
        hud.SetActive(false);
        HUDMenuEventListner listner = hud.AddComponent<HUDMenuEventListner>();
        // With rcc, only targetNew is set and listner.target stays null. Otherwise only target is
        // set, with EVP audio and visuals beside it.
        if (rcc)
        {
            listner.targetNew = car.AddComponent<RCC_CarControllerV3>();
            car.AddComponent<testscript>().EmptyBody = emptyBody;
        }
        else
        {
            listner.target = car.AddComponent<EVP.VehicleController>();
            listner.target.EmptyBody = emptyBody;
            car.AddComponent<EVP.VehicleAudio>();
            car.AddComponent<EVP.VehicleVisuals>();
        }
        // Both kinds of car get the shared control state and the recorder.
        car.AddComponent<WheelControllerGenericNew>();
        car.AddComponent<Record>();
        new GameObject("Shadow").AddComponent<RCC_ShadowRotConst>().root = car.transform;

        listner.vm = new GameObject("VehicleManager").AddComponent<EVP.VehicleManager>();
        // A second, inactive EVP car for the manager to switch to. With rcc the list holds only
        // this car, so SelectNextVehicle from index 0 turns it off and then on again. Without rcc,
        // index 0 is the player's car, and one switch hides it and shows this one.
        EVP.VehicleController otherCar = new GameObject("OtherCar").AddComponent<EVP.VehicleController>();
        otherCar.gameObject.SetActive(false);
        listner.vm.vehicles = rcc ? new[] { otherCar } : new[] { listner.target, otherCar };

        // Every widget and button the HUD uses, each on an object named after its field.
        foreach (FieldInfo field in typeof(HUDMenuEventListner).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Player and CarEmptyBody are left null. Every other public GameObject field gets a
            // new object with the field's name.
            if (field.FieldType == typeof(GameObject) && field.Name != "Player" && field.Name != "CarEmptyBody")
            {
                field.SetValue(listner, new GameObject(field.Name));
            }
            else if (field.FieldType == typeof(UILabel))
            {
                field.SetValue(listner, Widget<UILabel>(field.Name));
            }
            else if (field.FieldType == typeof(UISprite))
            {
                field.SetValue(listner, Widget<UISprite>(field.Name));
            }
            else if (field.FieldType == typeof(UIWidget))
            {
                field.SetValue(listner, Widget<UIWidget>(field.Name));
            }
        }
        // The loop skips fields of other types, arrays among them, so these are set here by hand.
        listner.levelSpawningHUD = spawning;
        listner.lights = new GameObject[3];
        listner.TutorialLabels = new UILabel[3];
        listner.ObjectivesLabels = new UILabel[3];
        for (int i = 0; i < 3; i++)
        {
            listner.lights[i] = new GameObject("lights" + i);
            listner.TutorialLabels[i] = Widget<UILabel>("TutorialLabels" + i);
            // Only the first tutorial label starts visible.
            listner.TutorialLabels[i].gameObject.SetActive(i == 0);
            listner.ObjectivesLabels[i] = Widget<UILabel>("ObjectivesLabels" + i);
        }
        listner.ObjectivesLabels[1].gameObject.AddComponent<TweenScale>();
        // These buttons are made by the reflection loop, so their pulse components can only be
        // added after it.
        listner.btnseatBeltOff.AddComponent<TweenScale>();
        listner.btnleftIndiOff.AddComponent<TweenScale>();
        listner.btnrightIndiOff.AddComponent<TweenScale>();
        listner.btnengineOff.AddComponent<TweenScale>();
        // The tutorial container, the objectives container, the close button and the rewind bar
        // all start hidden.
        listner.TutorialContainer.gameObject.SetActive(false);
        listner.LevelObjectivesContainer.gameObject.SetActive(false);
        listner.CloseTutorialButton.SetActive(false);
        listner.RewindBar.gameObject.SetActive(false);
        listner.steeringWheel = new GameObject("SteeringWheel").AddComponent<SteeringWheel>();
        // Activating the HUD now sends OnEnable to each enabled behaviour on it, with every field
        // above already set. Start follows on the first EngineLoop.Step.
        hud.SetActive(true);
        return listner;
    }

    static T Widget<T>(string name) where T : Component, new()
    {
        // The object takes the given name so it can be found by it later. The component added to
        // it takes the same name.
        return new GameObject(name).AddComponent<T>();
    }
}
