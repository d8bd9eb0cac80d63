/*
 * Drives the on-screen HUD of a parking level and turns its button, tilt or steering-wheel input
 * into steering, throttle and brake for the player's car. Each call works against target when it
 * is set and otherwise against targetNew. Start resets the shared static flags, sets up the
 * buttons and opens the tutorial or objectives popup, and OnClickOk starts the level timer.
 * FixedUpdate reads the static input flags written by the press and release handlers and pushes
 * the result into the controller. LateUpdate then refreshes speed, rpm and gear. The remaining
 * handlers toggle car features, show gain or loss messages, and run the rewind, which copies
 * recorded car states into arrays that FixedUpdate plays back.
 */
using UnityEngine;
using System.Collections;

public class HUDMenuEventListner : MonoBehaviour
{

public LevelSpawning levelSpawningHUD;
public LevelData levelDataHUD;
/// <summary>
/// Static and set by the two drive buttons: the reverse one sets it true and the forward one false,
/// each even when it returns early because the game is not in GAMEPLAY.
/// </summary>
public static bool ReverseLights=false;

/// <summary>
/// While true, LateUpdate pulses the rewind bar's alpha between 0.2 and 0.95.
/// </summary>
public bool TurnOnFlashBarEffect=false;


public float LastRewindTime=0;
public float RewindThreshold=0f;
public bool SavedRecordIndex;
public int SavedRecordIndexValue;
public UILabel Reverselbl;


/// <summary>
/// Input ramp step added or removed each fixed step. At 0.025, a held steer button reaches full
/// lock (±1) after 40 steps.
/// </summary>
private float factor = 0.025f;
private GameObject car;

public bool CounterZeroed;

/// <summary>
/// The two controller fields are alternatives. Nearly every branch tests target first and falls
/// back to targetNew without checking that one for null.
/// </summary>
public EVP.VehicleController target;
public RCC_CarControllerV3 targetNew;
/// <summary>
/// Read by LateUpdate for targetNew: 1 shows the gear as "R". Set to 1 by onClickFwdDrive and -1 by
/// onClickRwdDrive.
/// </summary>
public int gearDirection;
public EVP.VehicleManager vm;
private DeviceOrientation orientation;

public SteeringWheel steeringWheel;

    /// <summary>
    /// One-based index into lights; the entry at lightsposition - 1 is the one that is shown.
    /// </summary>
    private int lightsposition = 1;
    private int gearposition = 1;
    /// <summary>
    /// One-based camera preset counter, stepped by onClickCameraButton.
    /// </summary>
    private int cameraView = 1;
    /// <summary>
    /// Count of tutorial labels reached so far; the label at index currentTutorialLabelNo - 1 is
    /// the visible one.
    /// </summary>
    private int currentTutorialLabelNo = 1;

    /// <summary>
    /// Factor from controller speed to the displayed speed, e.g. a speed of 10 shows "26".
    /// </summary>
    public static float SpeedMultiplier = 2.6f;
    private AudioSource soundManagerAudio;

    private Vector3 org;
    public GameObject Player, timeSprite, hitsSprite;
    public GameObject FunModeHUD;
    public static string msg = string.Empty;

    /// <summary>
    /// Static input flags written by the press and release handlers and read every fixed step.
    /// </summary>
    public static bool isTutorialShown, isReverse, isAccel, isLeft, isRight, isBrakePressed;
    public static bool seatbelt, leftindi, rightindi, isReset;
    private bool isTutorialPresent, isBackDrive, soundChanged, hazardon, lefton, righton, invalidindi;
    bool levelInformationShown = false;

    public bool BarGoingup;
    public UISprite RewindBar;

    /// <summary>
    /// steerPressedTime is the steering input in -1..1. Values outside that range are not written
    /// to the controller.
    /// </summary>
    public static float steerPressedTime, accelPressedTime, reversePressedTime, brakePressedTime;
    public float time;
    public GameObject CarEmptyBody;
    public GameObject Side_Mirror;
    public static TweenScale seatbeltTween, leftindiTween, rightindiTween, engineTween;

    public UIWidget msgPanel;
    public UISprite rpmSprite;
    public UILabel timerLabel, speedLabel, gearLabel, rpmLabel, numberOfHits, MinusXPLbl, PlusXPLbl;
    public GameObject leftSteerBtn, rightSteerBtn;
    public GameObject btnFwdDrive, btnRwdDrive;
    public GameObject btnleftIndiOn, btnleftIndiOff, btnrightIndiOn, btnrightIndiOff, btnseatBeltOn, btnseatBeltOff, sportsModeOnBtn, sportsModeOffBtn;
    public GameObject btnengineOn, btnengineOff, horn;
    public GameObject[] lights;
    public GameObject btnwiperOn, btnwiperOff, btnhazardOn, btnhazardOff;
    public GameObject speedometer;
    public bool rewindTime;
    public GameObject beltOn, beltOff;
    public UIWidget TutorialContainer;
    UILabel currentTutorialLabel;
    public UILabel[] TutorialLabels;
    public GameObject ShowTutorialButtons, CloseTutorialButton;
    public static bool CameraReleased, CanChangeCamera;
    public UIWidget LevelObjectivesContainer;
    public UILabel[] ObjectivesLabels;
    public GameObject CloseObjectiveButton;
    public GameObject DriveReverse;

    /// <summary>
    /// Filled by OnReverseCarrPress in oldest-to-newest order. RewindArrawyLength is the count of
    /// valid frames, and it clamps the playback index.
    /// </summary>
    public Vector3[] CarRewindPositions;
    public Quaternion[] CarRewindRotations;
    public int RewindArrawyLength;
    public int RewindArrayIndex;



    void OnEnable()
    {
        // Shows the steering controls for the current input mode, so a change made while the HUD
        // was hidden takes effect when it returns.
        changecontrols();
        if (target)
        {
            target.GetComponent<EVP.VehicleAudio>().MuteSound(false);
        }
        CameraReleased = true;
    }

    void OnDisable()
    {
        changecontrols();
        if (target)
        {
            target.GetComponent<EVP.VehicleAudio>().MuteSound(true);
        }
    }

    void Start()
    {
     // Levels is indexed from zero and currentLevel from one, so level 1 reads Levels[0].
     levelDataHUD = levelSpawningHUD.Levels[UserPrefs.currentLevel - 1].gameObject.GetComponent<LevelData>();


     if (Constants.GameMode == Constants.GAME_MODE.FUN)
     {
         FunModeHUD.SetActive(false);
     }

        // Rewind recording is switched on and marked unused for the new level. OnReverseCarrPress
        // sets Record back to false.
        UserPrefs.Record = true;
            UserPrefs.RecordUsed = false;

        ReverseLights = false;
        LastRewindTime = 0;
        RewindThreshold = 0.001f;

        SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "LevelStart", "Mode" + Constants.GameMode.ToString(), "Level" + UserPrefs.currentLevel, 0);
        orientation = Input.deviceOrientation;
        isBrakePressed = false;
        isReverse = false;
        isAccel = false;
        isLeft = false;
        isRight = false;
        levelInformationShown = false;
        steerPressedTime = 0f;
        accelPressedTime = 0f;
        brakePressedTime = 0f;
        isReset = false;
        
        
        rpmSprite.fillAmount = 0f;
        // The object must exist by name in the scene. Otherwise Find returns null and the next
        // line throws.
        soundManagerAudio = GameObject.Find("SoundManager").GetComponent<AudioSource>();
        // Halves the music for the level. OnDestroy doubles it back, and undoes the accelerator's
        // quartering too if it is still on.
        soundManagerAudio.volume = soundManagerAudio.volume/2;

        SubMenusManager.Instance.SetHud(this.gameObject);

        changecontrols();
        UserPrefs.FirstTime = true;

        // These tweens are static so the coroutines and click handlers can reach them. They must
        // be fetched before ini_bttns, which disables them.
        seatbeltTween = btnseatBeltOff.GetComponent<TweenScale>();
        leftindiTween = btnleftIndiOff.GetComponent<TweenScale>();
        rightindiTween = btnrightIndiOff.GetComponent<TweenScale>();
        engineTween = btnengineOff.GetComponent<TweenScale>();

        // ini_Status clears leftindi and rightindi first, and ini_bttns then sets the indicator
        // buttons from those values.
        ini_Status();
        ini_bttns();

        if (Constants.GameMode != Constants.GAME_MODE.FUN)
        {
            StartCoroutine(seatBelt_tutorial());
        }

        if (Constants.GameMode == Constants.GAME_MODE.NINJA)
        {
            // Ninja mode counts down from the episode and level entry of the time table, with both
            // indices one-based. Easy mode starts time at 0 and counts up.
            time = Constants.timePerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1];
        }
        else if (Constants.GameMode == Constants.GAME_MODE.FUN)
        {
            timeSprite.SetActive(false);
            hitsSprite.SetActive(false);
        }

        if (Constants.GameMode != Constants.GAME_MODE.FUN)
        {
            // The signal tutorial runs only when the unlock value stored for this episode is
            // exactly 4.
            if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] == 4)
            {
                StartCoroutine(signal_Tutorial());
            }
        }

        // A first run in episode 1 opens the tutorial, whose close path opens the objectives. If
        // the tutorial was already seen, the objectives open at once. The timer only runs after
        // OnClickOk on that popup.
        if (!UserPrefs.isTutorialShown)
        {
            if (Constants.GameMode != Constants.GAME_MODE.FUN)
            {
                if (UserPrefs.currentEpisode == 1)
                {
                    TutorialContainer.gameObject.SetActive(true);
                }
            }
        }

        if (targetNew)
        {
            targetNew.semiAutomaticGear = true;
        }

        if (UserPrefs.isTutorialShown)
        {
            LevelObjectivesPopup();
        }
    }

    private void OnDestroy()
    {
        if (soundManagerAudio)
        {
            // Undoes the halving in Start. If the accelerator's quartering is still on, it is
            // undone as well: ×8 is ×2 for the halving times ×4 for the quarter.
            soundManagerAudio.volume = soundManagerAudio.volume * (soundChanged ? 8 : 2);
        }
    }

    public void Rewind_Front_Bar_Dragged(UISlider Bar)
    {

        // Dragging shows the bar at full alpha. The flashing flag set by OnReverseCarrPress is not
        // cleared here.
        RewindBar.alpha = 1;
        RewindBar.gameObject.SetActive(true);

    }

    public void Rewind_Front_Bar_Released()
    {
        if (!UserPrefs.NoVideo)
        {
            SubMenusManager.Instance.EnableHud();
        }

        RewindBar.gameObject.SetActive(false);
        // Ends playback. RecordUsed marks that the rewind was spent, and physics is handed back to
        // the car.
        UserPrefs.RecordUsed = true;
        rewindTime = false;

        if (target) 
        {
            target.gameObject.GetComponent<WheelControllerGenericNew>().addPhysics();
        }
        else
        {
            // The other controller gets its Rigidbody made non-kinematic rather than addPhysics.
            targetNew.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        }
       

    }


    void FixedUpdate()
    { 
        if (levelDataHUD == null)
        {
        // Filled here as well, in case Start has not run yet or the reference was lost.
        levelDataHUD = levelSpawningHUD.Levels[UserPrefs.currentLevel - 1].gameObject.GetComponent<LevelData>();
        }
          if (rewindTime == true)
            {
              
                // The bar's fill (0 to 1) picks a recorded frame by percent: a fill of 0.37 gives
                // index 37, held at the last recorded frame. While the fill is below 1 the index runs
                // 0 to 99, so both rewind arrays need at least 100 entries. At a full bar the car is
                // left where it is.
                int j = (int)(RewindBar.fillAmount * 100);
                if (j >= RewindArrawyLength)
                {
                    j = RewindArrawyLength - 1;
                }

                if (RewindBar.fillAmount < 1)
                    {
                        // Frames after the first are chased quickly at 20% of the gap per step.
                        // Frame 0 is approached much more slowly, by 0.2 × deltaTime per step
                        // (0.004 with a 0.02 s fixed step), so a bar near empty drifts toward the
                        // oldest state instead of snapping to it.
                        if (j>0)
                        {
                            Player.transform.position = Vector3.Lerp(Player.transform.position, CarRewindPositions[j], 0.2f);
                            Player.transform.rotation = Quaternion.Lerp(Player.transform.rotation, CarRewindRotations[j], 0.2f);
                        }
                        else
                        {
                            Player.transform.position = Vector3.Lerp(Player.transform.position, CarRewindPositions[0], Time.deltaTime * 0.2f);
                            Player.transform.rotation = Quaternion.Lerp(Player.transform.rotation, CarRewindRotations[0], Time.deltaTime * 0.2f);
                        }

                    }
            }

        // The rest of the step needs a controller, so nothing below runs until one is assigned.
        if ((target == null) && (targetNew == null))
        {
            return;
        }



        // Player and CarEmptyBody are taken from whichever controller is present, on the first
        // step that finds them empty.
        if (Player == null)
        {
            if (target)
            {
                Player = target.gameObject;
            }
            else
            {
                Player = targetNew.gameObject;

            }
        }

        if (CarEmptyBody == null)
        {
            if (target)
            {
                CarEmptyBody = target.EmptyBody.gameObject;
            }
            else
            {
                CarEmptyBody = targetNew.GetComponent<testscript>().EmptyBody.gameObject;
            }
        }

        if (UserPrefs.ShowReverseError)
        {
            Reverselbl.gameObject.SetActive(true);
        }
        else if (!UserPrefs.ShowReverseError)
        {
            Reverselbl.gameObject.SetActive(false);
        }
        // The timer stays frozen until the objectives popup is confirmed. In Ninja the label stops
        // updating once time reaches 0, so it keeps the last positive value. Example: time 125
        // gives "2 : 05".
        if (levelInformationShown)
        {
            if (Constants.GameMode == Constants.GAME_MODE.NINJA)
                {
                    time -= Time.deltaTime;
                    if (time > 0)
                    {
                        timerLabel.text = string.Format("{0:0} : {1:00}", Mathf.Floor(time / 60), (time % 60));
                    }
                }
                else if (Constants.GameMode == Constants.GAME_MODE.EASY)
                {
                    time += Time.deltaTime;
                    timerLabel.text = string.Format("{0:0} : {1:00}", Mathf.Floor(time / 60), (time % 60));
                }

        }

        // A negative hit count hides nothing; the label simply keeps its last text.
        if (SingeltonGameplay<GameplayScript>.Instance.levelData.levelProperties.numberOfHits >= 0)
        {
            if (Constants.GameMode != Constants.GAME_MODE.FUN)
            {
                numberOfHits.text = (SingeltonGameplay<GameplayScript>.Instance.levelData.levelProperties.numberOfHits).ToString();
            }
        }

        // Button steering ramps 0.025 per step toward the held side, with left winning if both are
        // held. After release it returns to center at 0.1 per step and snaps to 0 within ±0.1. For
        // example, 0.35 goes to 0.25, then 0.15, then 0.05, then 0.
        if (UserPrefs.accelerometerFactor == 2)
        {
            if (isLeft == true && steerPressedTime > -1f)
            {
                steerPressedTime -= factor;
            }
            else if (isRight == true && steerPressedTime < 1f)
            {
                steerPressedTime += factor;
            }

            else if (isLeft == false && isRight == false)
            {
                if (steerPressedTime < -0.1f)
                {
                    steerPressedTime += factor * 4;
                }
                else if (steerPressedTime > 0.1f)
                {
                    steerPressedTime -= factor * 4;
                }
                else
                {
                    steerPressedTime = 0f;
                }
            }
        }
        else if (UserPrefs.accelerometerFactor == 0)
        {
            steerPressedTime = steeringWheel.GetInput();
        }
        else if (UserPrefs.accelerometerFactor == 1)
        {
            // Tilt steering ignores |x| up to 0.2 and otherwise uses x × 1.5. For example, x = 0.5
            // gives 0.75. A value of x = 0.8 gives 1.2, which fails the range check below, so the
            // controller keeps its previous steer input.
            if (Input.acceleration.x * 2 < -0.4f || Input.acceleration.x * 2 > 0.4f)
            {
                steerPressedTime = Input.acceleration.x * 1.5f;
            }
            else
            {
                steerPressedTime = 0;
            }

        }

        // The shared turn status follows the sign of the steering. The indicator timeout
        // coroutines read it to judge whether the car is turning.
        if (steerPressedTime > 0)
        {
            WheelControllerGenericNew.curStatus.turn = 1;
        }
        else if (steerPressedTime < 0)
        {
            WheelControllerGenericNew.curStatus.turn = -1;
        }

        else
        {
            WheelControllerGenericNew.curStatus.turn = 0;
        }


        // Throttle builds by 0.025 per step while the pedal is held, e.g. 0.5 after 20 steps, and
        // nothing here caps it. For target, brakeInput gets the negated value.
        if (isAccel == true)
        {

            accelPressedTime = factor + accelPressedTime;
            reversePressedTime = 0;

            if (target)
            {
                target.throttleInput = accelPressedTime;
                target.brakeInput = -accelPressedTime;
            }
            else
            {
                targetNew.gasInput = accelPressedTime;
            }


        }

        else if (isReverse == true)
        {

            reversePressedTime = factor + reversePressedTime;
            accelPressedTime = 0;

            if (target)
            {
                target.throttleInput = -reversePressedTime;
                target.brakeInput = 0;
            }
            else
            {
                targetNew.gasInput = -reversePressedTime;
                targetNew.brakeInput=reversePressedTime;
            }
        }
        else
        {
            // When nothing is held, target's ramps are reset. For targetNew only the inputs are
            // zeroed.
            if (target)
            {
                accelPressedTime = 0;
                reversePressedTime = 0;
                target.throttleInput = 0;
                target.brakeInput = 0;
            }
            else
            {
                targetNew.gasInput = 0;
                targetNew.brakeInput = 0;
            }

        }

        // Runs after the throttle branch, so a held brake, or an engine that is off, overrides it
        // with full brake for this step.
        if (isBrakePressed == true)
        {
            accelPressedTime = 0;
            reversePressedTime = 0;
            if (target)
            {
                target.brakeInput = 1f;
            }
            else
            {
                targetNew.brakeInput = 1f;
            }
        }

        // Only in-range values reach the controller. An out-of-range tilt value leaves the
        // previous steer input in place.
        if (steerPressedTime >= -1f && steerPressedTime <= 1)
        {

            if (target)
            {
                target.steerInput = steerPressedTime;
            }
            else
            {
                targetNew.steerInput = steerPressedTime;

            }
        }


    }
   

    void LateUpdate() 
    {

        if (TurnOnFlashBarEffect)
            {
                // Alpha falls at 1 per second down to 0.2, then BarGoingup makes it rise until it
                // reaches 0.95, and the fall starts again.
                if (RewindBar.alpha > 0.2f && !BarGoingup)
                {
                    RewindBar.alpha = RewindBar.alpha -1*Time.deltaTime;
                }
                else
                {
                    BarGoingup = true;
                    RewindBar.alpha = RewindBar.alpha + 1 * Time.deltaTime;
                    if (RewindBar.alpha >= 0.95)
                    {
                        BarGoingup = false;
                    }
                        
                        
                        
                }

            }


        if (target)
        {
            // Speed is shown as a non-negative whole number, so reversing displays the same as
            // driving forward.
            if (target.speed > 0f)
            {
                speedLabel.text = ((int)(target.speed * SpeedMultiplier)).ToString();
            }
            else
            {
                speedLabel.text = ((int)(target.speed * -SpeedMultiplier)).ToString();
            }

            rpmLabel.text = ((int)(target.GetComponent<EVP.VehicleVisuals>().getRPM())).ToString();

            gearLabel.text = (target.GetComponent<EVP.VehicleAudio>().simulatedGear).ToString();

            // simulatedGear -1 is shown as the letter R.
            if (gearLabel.text.Equals("-1"))
            {
                gearLabel.text = "R";
            }
        }
        else if (targetNew)
        {
            if (targetNew.speed > 0f)
            {
                speedLabel.text = ((int)(targetNew.speed * SpeedMultiplier)).ToString();
            }
            else
            {
                speedLabel.text = ((int)(targetNew.speed * -SpeedMultiplier)).ToString();
            }
            // targetNew's rpm is shown 450 lower and floored at 0, so 400 rpm displays as 0.
            int rpm = (int)(targetNew.engineRPM - 450);
            if (rpm < 0)
            {
                rpm = 0;
            }
            rpmLabel.text = rpm.ToString();
            if (gearDirection==1)
            {
                gearLabel.text = "R";
            }
            else
            {
                gearLabel.text = targetNew.currentGear.ToString();
            }
        }
    }

    public void AddTime(float timetoadd)
    {
        // Sets the remaining time to the given value rather than adding to it, and then restores
        // the car's physics.
        time = timetoadd;
        if (target)
        {
            target.gameObject.GetComponent<WheelControllerGenericNew>().addPhysics();
        }
        else
        {
            targetNew.gameObject.GetComponent<WheelControllerGenericNew>().addPhysics();
        }
    }



    /// <summary>
    /// Runs 0.2 s after a press. If the button is still down, it is treated as a hold and camera
    /// changes are allowed.
    /// </summary>
    public void HandleCameraPress()
    {
        if (!CameraReleased)
        {
            UserPrefs.FirstTime = false;
            CanChangeCamera = true;
        }
    }

    public void OnPressCamera()
    {
        CameraReleased = false;
        // Invoke by method name, so a rename of HandleCameraPress must be matched here.
        Invoke("HandleCameraPress", 0.2f);
    }

    /// <summary>
    /// Same end-of-rewind steps as Rewind_Front_Bar_Released, apart from hiding the bar.
    /// </summary>
    public void OnReverseCarrRelease()
    {

        if (!UserPrefs.NoVideo)
        {
            SubMenusManager.Instance.EnableHud();
        }
        rewindTime = false;
        UserPrefs.RecordUsed = true;

        if (target)
        {
            target.gameObject.GetComponent<WheelControllerGenericNew>().addPhysics();
        }
        else
        {
            targetNew.gameObject.GetComponent<Rigidbody>().isKinematic=false;
        }
    }

    public void OnReverseCarrPress()
    {
        // Starting a rewind sets the level's hit count to 2.
        SingeltonGameplay<GameplayScript>.Instance.levelData.levelProperties.numberOfHits = 2;

        CarRewindPositions = new Vector3[Record.CarsState.Length];
        CarRewindRotations = new Quaternion[Record.CarsState.Length];

        // Not yet wrapped: only the first Counter slots are filled, and the bar stops at the last.
        if (!Record.Circular)
        {
            // With Counter 30 and no wrap, frames 0..29 are copied, and the bar index is clamped
            // to 29.
            RewindArrawyLength = Record.Counter;
            RewindArrayIndex = Record.Counter - 1;

            for (int i = 0; i < (Record.Counter); i++)
            {

                CarRewindPositions[i] = Record.CarsState[i].transform.position;
                CarRewindRotations[i].eulerAngles = Record.CarsState[i].transform.localRotation.eulerAngles;

            }

        }
        else 
        {
            // After the buffer has wrapped, the oldest frame sits at Counter. With a length of 100
            // and Counter 30, source frames 30..99 fill 0..69 and frames 0..29 fill 70..99, so
            // index 0 is the oldest frame and 99 the newest.
            RewindArrawyLength = Record.CarsState.Length;
            RewindArrayIndex = Record.Counter - 1;
            int k = Record.Counter;
            int j = 0;
            for (; k < Record.CarsState.Length && j < Record.CarsState.Length; ++k, j++)
            {    

                CarRewindPositions[j] = Record.CarsState[k].transform.position;
                CarRewindRotations[j].eulerAngles = Record.CarsState[k].transform.localRotation.eulerAngles;

            }

            for (int i = 0; i < (Record.Counter); i++)
            {

                CarRewindPositions[j] = Record.CarsState[i].transform.position;
                CarRewindRotations[j].eulerAngles = Record.CarsState[i].transform.localRotation.eulerAngles;
                j++;
            }
        }
            // Recording stops and FixedUpdate begins following the bar on its next step. The bar
            // flashes until it is dragged.
            UserPrefs.Record = false;

            rewindTime = true;

            LastRewindTime = Time.time;
            RewindBar.gameObject.SetActive(true);
            TurnOnFlashBarEffect = true;
        


    }
    public void OnReleaseCamera()
    {
        CameraReleased = true;
        CanChangeCamera = false;
    }

    /// <summary>
    /// The static isTutorialShown (not the UserPrefs flag) gates the engine tutorial step. Stopping
    /// its tween chains into the seat-belt hint.
    /// </summary>
    public void onClickEngine()
    {
        if (isTutorialShown)
        {
            if (engineTween.enabled)
            {
                engineTween.enabled = false;
                isTutorialShown = false;
                StartCoroutine(seatBelt_tutorial());
            }

        }
        WheelControllerGenericNew.curStatus.engine = !WheelControllerGenericNew.curStatus.engine;
        btnengineOff.SetActive(!WheelControllerGenericNew.curStatus.engine);
        btnengineOn.SetActive(WheelControllerGenericNew.curStatus.engine);
        if (WheelControllerGenericNew.curStatus.engine)
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.VEHICLESTARTSOUND);
        }
        // With the engine off, the brake flag is held on, so FixedUpdate keeps full brake. The
        // wiper status is also cleared, though its buttons are not changed here.
        if (!WheelControllerGenericNew.curStatus.engine)
        {
            isBrakePressed = true;
            if (WheelControllerGenericNew.curStatus.isWiper)
            {
                WheelControllerGenericNew.curStatus.isWiper = !WheelControllerGenericNew.curStatus.isWiper;
                if (target)
                {
                    target.GetComponent<EVP.VehicleVisuals>().EnableWipers(WheelControllerGenericNew.curStatus.isWiper);
                }
            }
        }

        else
        {
            isBrakePressed = false;
        }
    }
    public void onClickHorn()
    {
        SoundManager.Instance.CarHorn();
    }
    public void onClickWiper()
    {
        WheelControllerGenericNew.curStatus.isWiper = !WheelControllerGenericNew.curStatus.isWiper;
        btnwiperOn.SetActive(WheelControllerGenericNew.curStatus.isWiper);
        btnwiperOff.SetActive(!WheelControllerGenericNew.curStatus.isWiper);
        if (target)
        {
            target.GetComponent<EVP.VehicleVisuals>().EnableWipers(WheelControllerGenericNew.curStatus.isWiper);
        }
        SoundManager.Instance.Wiper();
    }
    public void onClickHazard()
    {
        WheelControllerGenericNew.curStatus.isHazard = !WheelControllerGenericNew.curStatus.isHazard;
        btnhazardOn.SetActive(WheelControllerGenericNew.curStatus.isHazard);
        btnhazardOff.SetActive(!WheelControllerGenericNew.curStatus.isHazard);
        if (target)
        {
            target.GetComponent<EVP.VehicleVisuals>().SetHazardIndicators(WheelControllerGenericNew.curStatus.isHazard);
        }
        if (WheelControllerGenericNew.curStatus.isHazard)
        {
            StartCoroutine(hazardson());
        }
    }
    /// <summary>
    /// Steps through the light states, wrapping after the last. With three entries, presses go
    /// 1→2→3→1, and headlights count as on for states above 1.
    /// </summary>
    public void onClickLights()
    {
        lights[lightsposition - 1].SetActive(false);
        lightsposition++;
        if (lightsposition > lights.Length)
            lightsposition = 1;
        lights[lightsposition - 1].SetActive(true);
        if (target)
        {
            target.GetComponent<EVP.VehicleVisuals>().EnableHeadLights(lightsposition > 1, lightsposition);
        }
    }
    public void onClickSeatBelt()
    {
        // Clicking the belt stops its hint. In episode 1, when the stored unlock value is 2, it
        // chains into the right-indicator hint.
        if (seatbeltTween.enabled)
        {
            seatbeltTween.enabled = false;
            if (Constants.GameMode != Constants.GAME_MODE.FUN)
                if (UserPrefs.currentEpisode == 1)
                {
                    if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] == 2)
                        StartCoroutine(rightIndi_Tutorial());
                }
        }
        // SeatBelt_check waits 0.5 s, so it sees the toggle made below. On the first check with
        // the belt on it grants the bonus once, and with the belt off it applies the penalty.
        if (WheelControllerGenericNew.isFirstTime)
        {
            if (Constants.GameMode != Constants.GAME_MODE.FUN)
                StartCoroutine(SeatBelt_check());
        }
        WheelControllerGenericNew.curStatus.seatbelt = !WheelControllerGenericNew.curStatus.seatbelt;
        beltOff.SetActive(!WheelControllerGenericNew.curStatus.seatbelt);
        btnseatBeltOff.SetActive(!WheelControllerGenericNew.curStatus.seatbelt);
        beltOn.SetActive(WheelControllerGenericNew.curStatus.seatbelt);
        btnseatBeltOn.SetActive(WheelControllerGenericNew.curStatus.seatbelt);
    }
    public void onClickLeftIndi()
    {
        if (leftindiTween.enabled)
        {
            leftindiTween.ResetToBeginning();
            leftindiTween.enabled = false;
        }
        // The indicators are exclusive: turning one on switches the other off. indi holds -1, 0 or
        // 1, and lastIndi keeps the last side that was signalled.
        if (!leftindi)
        {
            WheelControllerGenericNew.curStatus.indi = -1;
            WheelControllerGenericNew.curStatus.lastIndi = -1;
        }

        else
            WheelControllerGenericNew.curStatus.indi = 0;

        leftindi = !leftindi;
        if (leftindi)
        {
            // Starts the one-second blink loop and a 3 s check. If the car is not turning left by
            // then, the check switches the indicator off and applies a penalty.
            StartCoroutine(indiLefton());
            StartCoroutine(leftIndiOn());
        }

        if (rightindi)
        {
            rightindi = !rightindi;
            btnrightIndiOn.SetActive(rightindi);
            btnrightIndiOff.SetActive(!rightindi);
        }
        btnleftIndiOn.SetActive(leftindi);
        btnleftIndiOff.SetActive(!leftindi);
        if (target)
        {
            target.GetComponent<EVP.VehicleVisuals>().SetLeftIndicator(leftindi);
        }
    }
    public void onClickRightIndi()
    {
        if (rightindiTween.enabled)
        {
            rightindiTween.ResetToBeginning();
            rightindiTween.enabled = false;
        }

        if (!rightindi)
        {
            WheelControllerGenericNew.curStatus.indi = 1;
            WheelControllerGenericNew.curStatus.lastIndi = 1;
        }
        else
            WheelControllerGenericNew.curStatus.indi = 0;

        rightindi = !rightindi;
        if (rightindi)
        {
            StartCoroutine(indirighton());
            StartCoroutine(rightIndiOn());
        }

        if (leftindi)
        {
            leftindi = !leftindi;
            btnleftIndiOn.SetActive(leftindi);
            btnleftIndiOff.SetActive(!leftindi);
        }

        btnrightIndiOn.SetActive(rightindi);
        btnrightIndiOff.SetActive(!rightindi);
        if (target)
        {
            target.GetComponent<EVP.VehicleVisuals>().SetRightIndicator(rightindi);
        }
    }
    public void onClickPauseButton()
    {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
            return;
        if (target)
        {
            target.GetComponent<EVP.VehicleAudio>().MuteSound(true);
        }
        Time.timeScale = 0;
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,
                                          GameManager.GameState.PAUSED);
    }
    public void onClickCameraButton()
    {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
            return;
        // cameraView starts at 1 and is incremented first, so presses cycle through views 2, 3, then
        // 1. Case 3 resets it to 0.
        cameraView++;
        switch (cameraView)
        {
            // View 1 is the far chase view: driver shown, hands hidden, SmoothFollow at distance
            // 10 and height 3.5, with the body pitched 11°.
            case 1:
                SingeltonGameplay<GameplayScript>.Instance.Driver.SetActive(true);
                SingeltonGameplay<GameplayScript>.Instance.Hands.SetActive(false);
                SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.mode = EVP.VehicleCameraController.Mode.SmoothFollow;
                CarEmptyBody.transform.localRotation = Quaternion.Euler(11f, 0f, CarEmptyBody.transform.localEulerAngles.z);
                SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.smoothFollow.distance = 10f;
                SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.smoothFollow.height = 3.5f;
                CarEmptyBody.transform.localRotation = Quaternion.Euler(11f, 0f, CarEmptyBody.transform.localEulerAngles.z);
                break;
            case 2:
                CarEmptyBody.transform.localRotation = Quaternion.Euler(11f, 0f, CarEmptyBody.transform.localEulerAngles.z);
                SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.smoothFollow.distance = 5f;
                SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.smoothFollow.height = 1.5f;
                break;
            case 3:
                SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.smoothFollow.distance = 10f;
                // View 3 pitches the camera body to 85°, an almost top-down view, and resets the
                // counter so the next press gives view 1.
                CarEmptyBody.transform.localRotation = Quaternion.Euler(85f, 0f, 0f);
                cameraView = 0;
                break;
        }
    }
    public void onPressAccelerateForward(bool isDown)
    {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
            return;
        // Pedal input counts only with the engine on. Each such press, outside fun mode, schedules
        // a seat-belt check, so every press with the belt off costs the penalty.
        if (WheelControllerGenericNew.curStatus.engine == true)
        {
            if (Constants.GameMode != Constants.GAME_MODE.FUN)
            StartCoroutine(SeatBelt_check());
            if (target)
            {
                if (isBackDrive == false)
                {
                    isAccel = true;

                }

                else
                {
                    isReverse = true;


                }
            }
            else
            {
                isAccel = true;

            }
            // Music drops to a quarter once per press; soundChanged records it so the release can
            // restore it.
            if (!soundChanged)
            {
                soundManagerAudio.volume = soundManagerAudio.volume - soundManagerAudio.volume * .75f;
                soundChanged = true;
            }
        }
    }
    public void onReleaseAccelerateForward()
    {
        // soundChanged marks a press made with the engine on, so that press also ends after the
        // engine goes off.
        if (WheelControllerGenericNew.curStatus.engine == true || soundChanged)
        {
            if (soundChanged)
            {
                // Restores the ×0.25 from the press.
                soundManagerAudio.volume = soundManagerAudio.volume * 4;
                soundChanged = false;
            }
            isAccel = false;
            isReverse = false;
            accelPressedTime = 0;
        }
    }
    public void onPressBrake(bool isDown)
    {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
            return;
        // Also clears the throttle ramp, so throttle builds from zero again after the brake is
        // released.
        isBrakePressed = true;
        accelPressedTime = 0;
    }

    public void onReleaseBrake()
    {
        isBrakePressed = false;
    }
    public void onClickFwdDrive()
    {
        ReverseLights=true;
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
            return;
        // This button switches the car into reverse. It turns the camera body to face backward,
        // and for targetNew it always passes -1 to ChangingGear, since gearDirection is set to 1
        // just before the test.
        CarEmptyBody.transform.localRotation = Quaternion.Euler(CarEmptyBody.transform.localEulerAngles.x, 180, CarEmptyBody.transform.localEulerAngles.z);
        if (targetNew)
        {
            targetNew.semiAutomaticGear = true;
            gearDirection = 1;
            if (gearDirection==1)
            {
                targetNew.StartCoroutine("ChangingGear",-1);
            }
            else
                targetNew.StartCoroutine("ChangingGear",0);
        }
        isBackDrive = true;
        btnFwdDrive.SetActive(false);
        btnRwdDrive.SetActive(true);
    }
    public void onClickRwdDrive()
    {
        ReverseLights=false;
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
            return;
        // Switches back to forward driving: the camera body faces forward, and targetNew gets gear
        // 0 because gearDirection is -1.
        CarEmptyBody.transform.localRotation = Quaternion.Euler(CarEmptyBody.transform.localEulerAngles.x, 0, CarEmptyBody.transform.localEulerAngles.z);
        if (targetNew)
        {
            targetNew.semiAutomaticGear = true;
            gearDirection = -1;


            if (gearDirection==1)
            {
                targetNew.StartCoroutine("ChangingGear",-1);
            }
            else
                targetNew.StartCoroutine("ChangingGear",0);

        }
        isBackDrive = false;
        btnFwdDrive.SetActive(true);
        btnRwdDrive.SetActive(false);
    }
    public void onPressTurnLeft(bool isDown)
    {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
            return;
        isLeft = true;
        // turn is set here for an immediate effect, but FixedUpdate rewrites it from
        // steerPressedTime every step.
        WheelControllerGenericNew.curStatus.turn = -1;
    }
    public void onReleaseTurnLeft()
    {
        isLeft = false;
        WheelControllerGenericNew.curStatus.turn = 0;
    }
    public void onPressTurnRight(bool isDown)
    {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
            return;
        isRight = true;
        WheelControllerGenericNew.curStatus.turn = 1;
    }
    public void onReleaseTurnRight()
    {
        isRight = false;
        WheelControllerGenericNew.curStatus.turn = 0;
    }

    public void ToggleSportsMode()
    {
        WheelControllerGenericNew.curStatus.sportsMode = !WheelControllerGenericNew.curStatus.sportsMode;
        sportsModeOffBtn.SetActive(!WheelControllerGenericNew.curStatus.sportsMode);
        sportsModeOnBtn.SetActive(WheelControllerGenericNew.curStatus.sportsMode);

        if (target)
        {
            target.SportsModeStatus(WheelControllerGenericNew.curStatus.sportsMode);
        }

    }

    public void onPressRespawn(bool isDown)
    {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
            return;
        if (target)
        {
            target.gameObject.GetComponent<WheelControllerGenericNew>().Respawn();
        }
        else
        {
            targetNew.gameObject.GetComponent<WheelControllerGenericNew>().Respawn();
        }

    }

    public void OnClickSkipTutorial()
    {
        TutorialContainer.gameObject.SetActive(false);
        UserPrefs.isTutorialShown = true;
        LevelObjectivesPopup();
    }

    public void OnClickNextTutorial()
    {
        // Reaching the next-to-last step swaps the Next and Skip buttons for Close. With three
        // labels, the second click shows label 3 and swaps them, and the third closes the tutorial
        // and opens the objectives.
        if ((currentTutorialLabelNo + 1) == TutorialLabels.Length)
        {
            ShowTutorialButtons.SetActive(false);
            CloseTutorialButton.SetActive(true);
        }

        if (currentTutorialLabelNo >= TutorialLabels.Length)
        {
            TutorialContainer.gameObject.SetActive(false);
            UserPrefs.isTutorialShown = true;
            LevelObjectivesPopup();
        }
        else
        {
            if (TutorialLabels[currentTutorialLabelNo - 1].gameObject)
            {
                TutorialLabels[currentTutorialLabelNo - 1].gameObject.SetActive(false);
            }
            TutorialLabels[currentTutorialLabelNo].gameObject.SetActive(true);
            currentTutorialLabelNo++;
        }
    }

    /// <summary>
    /// Each tick toggles the hazard button between its on and off look every second until the
    /// hazard status is cleared, and then the chain ends.
    /// </summary>
    IEnumerator hazardson()
    {
        yield return new WaitForSeconds(1f);
        if (WheelControllerGenericNew.curStatus.isHazard)
        {
            hazardon = !hazardon;
            btnhazardOn.SetActive(hazardon);
            btnhazardOff.SetActive(!hazardon);
            StartCoroutine(hazardson());
        }
    }

    IEnumerator indiLefton()
    {
        yield return new WaitForSeconds(1f);
        if (WheelControllerGenericNew.curStatus.indi == -1)
        {
            lefton = !lefton;
            btnleftIndiOn.SetActive(lefton);
            btnleftIndiOff.SetActive(!lefton);
            StartCoroutine(indiLefton());
        }
    }

    IEnumerator indirighton()
    {
        yield return new WaitForSeconds(1f);
        if (WheelControllerGenericNew.curStatus.indi == 1)
        {
            righton = !righton;
            btnrightIndiOn.SetActive(righton);
            btnrightIndiOff.SetActive(!righton);
            StartCoroutine(indirighton());
        }
    }

    IEnumerator seatBelt_tutorial()
    {
        yield return new WaitForSeconds(0.5f);
        if (!WheelControllerGenericNew.curStatus.seatbelt)
        {
            seatbeltTween.enabled=true;
        }
    }

    IEnumerator leftIndi_Tutorial()
    {
        yield return new WaitForSeconds(0.5f);
        leftindiTween.enabled = true;
    }

    IEnumerator rightIndi_Tutorial()
    {
        yield return new WaitForSeconds(0.5f);
        rightindiTween.enabled = true;
    }

    IEnumerator rightIndiOn()
    {
        // Three seconds after the right indicator is switched on, it is turned off with a penalty
        // if the car is not steering right and the indicator is still on.
        yield return new WaitForSeconds(3f);
        if (WheelControllerGenericNew.curStatus.turn != 1)
        {
            if (rightindi)
            {
                onClickRightIndi();
                invalidindi = true;
                indiError();
            }
        }
    }

    IEnumerator leftIndiOn()
    {
        yield return new WaitForSeconds(3f);
        if (WheelControllerGenericNew.curStatus.turn != -1)
        {
            if (leftindi)
            {
                onClickLeftIndi();
                invalidindi = true;
                indiError();
            }
        }
    }

    IEnumerator SeatBelt_check()
    {

        // The 0.5 s wait lets a belt toggle made in the same frame land before the check.
        yield return new WaitForSeconds(0.5f);

        if (WheelControllerGenericNew.curStatus.seatbelt)
        {
            if (WheelControllerGenericNew.isFirstTime)
            {
                WheelControllerGenericNew.isFirstTime = false;
                beltCor();
            }
        }

        if (!WheelControllerGenericNew.curStatus.seatbelt)
        {
            beltError();
        }
    }

    IEnumerator signal_Tutorial()
    {
        yield return new WaitForSeconds(1f);
        // Only sets the shared message text; showing it is left to whoever calls the XP methods.
        msg = "Traffic Signal ahead!";
    }



    void updateLabelAlpha(float alpha)
    {
        msgPanel.alpha = alpha;

    }


    public void HideLabel()
    {
        // Fades the message panel from 1 to 0 over 2 s after a 2 s delay, calling updateLabelAlpha
        // on this object for each step.
        iTween.ValueTo(this.msgPanel.gameObject, iTween.Hash("from", 1, "to", 0, "delay", 2, "time", 2, "onupdate", "updateLabelAlpha", "easeType", "easeOutCubic", "OnFinished", "destroyobject", "onupdatetarget", this.gameObject));
    }

    private void MoveLabel()
    {
        HideLabel();
    }

    private void ini_Status()
    {
        // The panel is kept active at alpha 0 so later messages only need their alpha raised.
        org = msgPanel.transform.localPosition;
        leftindi = false;
        rightindi = false;

        if (!msgPanel.gameObject.activeSelf)
            msgPanel.gameObject.SetActive(true);

        msgPanel.alpha = 0;

        beltOn.SetActive(false);
        beltOff.SetActive(true);
    }

    public void ini_bttns()
    {
        seatbeltTween.enabled = false;
        leftindiTween.enabled = false;
        rightindiTween.enabled = false;
        engineTween.enabled = false;
        btnseatBeltOn.SetActive(false);
        btnseatBeltOff.SetActive(true);
        btnleftIndiOn.SetActive(leftindi);
        btnleftIndiOff.SetActive(!leftindi);
        btnrightIndiOn.SetActive(rightindi);
        btnrightIndiOff.SetActive(!rightindi);
        btnwiperOn.SetActive(false);
        btnwiperOff.SetActive(true);
        btnengineOn.SetActive(true);
        btnengineOff.SetActive(false);
        sportsModeOffBtn.SetActive(true);
        sportsModeOnBtn.SetActive(false);
        // Shows the current light state and hides every entry after the first. This assumes
        // lightsposition is still 1 at this point.
        lights[lightsposition - 1].SetActive(true);
        for (int i = 1; i < lights.Length; i++)
            lights[i].SetActive(false);

        btnRwdDrive.SetActive(false);
        btnFwdDrive.SetActive(true);


        
    }

    /// <summary>
    /// Shows msg as a loss, counts a mistake and starts the fade. Any exception in these steps is
    /// caught and ignored.
    /// </summary>
    public void ded_xp()
    {
        try
        {
            UserPrefs.mistakes++;
            PlusXPLbl.enabled = false;
            MinusXPLbl.enabled = true;
            MinusXPLbl.text = msg;
            msgPanel.alpha = 1;
            MoveLabel();
        }
        catch (System.Exception e)
        {
        }
    }

    public void inc_xp()
    {
        MinusXPLbl.enabled = false;
        PlusXPLbl.enabled = true;
        PlusXPLbl.text = msg;

        msgPanel.gameObject.GetComponent<UIWidget>().alpha = 1f;
        msgPanel.alpha = 1;
        MoveLabel();
    }

    public void beltError()
    {
        // Messages are built as text, a sign, the amount from Constants, then Constants.xp, e.g.
        // text + " -" + amount + Constants.xp.
        msg = Constants.msgBeltError + " -" + Constants.beltXP + Constants.xp;
        ded_xp();
    }

    public void beltCor()
    {
        msg = Constants.msgBeltCor + " +" + Constants.beltXP + Constants.xp;
        inc_xp();
    }

    public void indiError()
    {
        // invalidindi is set by the indicator timeout coroutines and picks the wrong-indicator
        // message. It is cleared here so the next call defaults to the no-indicator message.
        if (invalidindi)
        {
            invalidindi = false;
            msg = Constants.msgIndiError + " -" + Constants.indiXP + Constants.xp;
        }
        else
        {
            msg = Constants.msgnoIndiError + " -" + Constants.indiXP + Constants.xp;
        }
        ded_xp();
    }

    public void indiCor()
    {
        msg = Constants.msgIndiCor + " +" + Constants.indiXP + Constants.xp;
        inc_xp();
    }

    public void CrossingError()
    {
        msg = Constants.msgNoCrossingError + " -" + Constants.nocrossingXP + Constants.xp;
        ded_xp();
    }



    public void signalError()
    {
        msg = Constants.msgSignalError + " -" + Constants.signalXP + Constants.xp;
        ded_xp();
    }

    public void signalCor()
    {
        msg = Constants.msgSignalCor + " +" + Constants.signalXP + Constants.xp;
        inc_xp();
    }

    public void speedError()
    {
        msg = Constants.msgSpeedError + " -" + Constants.speedXP + Constants.xp;
        ded_xp();
    }

    public void collisionError()
    {
        msg = Constants.msgCollision + " -" + Constants.collisionXP + Constants.xp;
        ded_xp();
    }

    public void ChangeVehicle()
    {
        vm.SelectNextVehicle();
    }

    public void changecontrols()
    {
        try
        {
            // Mode values shared with FixedUpdate: 0 shows the steering wheel, 1 uses tilt with no
            // on-screen steering, and 2 shows the left and right buttons. Other values change
            // nothing.
            if (UserPrefs.accelerometerFactor == 0)
            {
                leftSteerBtn.SetActive(false);
                rightSteerBtn.SetActive(false);
                steeringWheel.gameObject.SetActive(true);
            }
            else if (UserPrefs.accelerometerFactor == 1)
            {
                leftSteerBtn.SetActive(false);
                rightSteerBtn.SetActive(false);
                steeringWheel.gameObject.SetActive(false);
            }
            else if (UserPrefs.accelerometerFactor == 2)
            {
                leftSteerBtn.SetActive(true);
                rightSteerBtn.SetActive(true);
                steeringWheel.gameObject.SetActive(false);
            }
        }
        catch (System.Exception e)
        {

        }

    }

    public void OnParkingComplete()
    {
        if (target)
        {
            // Passes 0.3 to the car's levelCompleted on whichever controller is present.
            target.gameObject.GetComponent<WheelControllerGenericNew>().levelCompleted(0.3f);
        }
        else
        {
            targetNew.gameObject.GetComponent<WheelControllerGenericNew>().levelCompleted(0.3f);
        }
    }

    public void LevelObjectivesPopup()
    {
        if (levelDataHUD == null)
        {
            levelDataHUD = levelSpawningHUD.Levels[UserPrefs.currentLevel - 1].gameObject.GetComponent<LevelData>();
        }
        // Label 1 shows the parking rule. Its scale tween and color are only reset when reversing
        // is not required.
        if (levelDataHUD.levelProperties.reversePark)
        {
            ObjectivesLabels[1].text = "Only park reverse";
        }
        else
        {
            ObjectivesLabels[1].GetComponent<TweenScale>().enabled = false;
            ObjectivesLabels[1].color = Color.white;
            ObjectivesLabels[1].text = "Park as you want";
        }
        ObjectivesLabels[0].text = "Level Time: " + string.Format("{0:0} : {1:00}", Mathf.Floor(time / 60), (time % 60));
        ObjectivesLabels[2].text = "Hits allowed: " + levelDataHUD.levelProperties.numberOfHits;
        // Fun mode hides both the time and hit limits. Easy mode hides only the time, because its
        // timer counts up.
        if (Constants.GameMode == Constants.GAME_MODE.FUN)
        {
            ObjectivesLabels[0].enabled = false;
            ObjectivesLabels[2].enabled = false;
        }
        else if (Constants.GameMode == Constants.GAME_MODE.EASY)
        {
            ObjectivesLabels[0].enabled = false;
        }
        LevelObjectivesContainer.gameObject.SetActive(true);
    }

    public void OnClickOk()
    {
        // Confirming the objectives starts the timer in FixedUpdate and resets the time scale to
        // normal.
        levelInformationShown = true;
        Time.timeScale = 1;
        LevelObjectivesContainer.gameObject.SetActive(false);
    }

    public void Halt()
    {

    }

}
