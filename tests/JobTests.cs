/*
 * Drives the parking HUD end to end. Each test calls Play to rebuild a level with known
 * preferences and run one frame, then presses HUD buttons, advances frames with EngineLoop.Step,
 * and asserts on labels, button states, vehicle inputs and static status fields. Output swaps the
 * console writer so a test can search the log of a single call for a message or for exception
 * text. Preferences, game state and several HUD flags are static and outlive a test, so the
 * assembly attribute makes xUnit run tests one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, through the HUD in the example's scene.
/// </summary>
public class JobTests
{
    /// <summary>
    /// The defaults give easy mode, the EVP car (rcc false), a tutorial already seen, level 1 and
    /// controls value 2, which the other tests show as button steering; 0 selects the wheel and 1
    /// selects tilt.
    /// </summary>
    public static HUDMenuEventListner Play(Constants.GAME_MODE mode = Constants.GAME_MODE.EASY, bool rcc = false, bool tutorialShown = true, int controls = 2, int level = 1)
    {
        EngineLoop.Clear();
        // Every preference is written on each call because these static values would otherwise
        // carry over from the previous test.
        Constants.GameMode = mode;
        UserPrefs.currentEpisode = 1;
        UserPrefs.currentLevel = level;
        // All three entries start at 1, and ParkingComplete expects the first to become 2.
        UserPrefs.unlockLevelsArrays = new[] { 1, 1, 1 };
        UserPrefs.isTutorialShown = tutorialShown;
        UserPrefs.accelerometerFactor = controls;
        UserPrefs.mistakes = 0;
        // Zero tilt keeps tilt steering centred until a test sets its own value.
        Input.acceleration = new Vector3(0f, 0f, 0f);
        HUDMenuEventListner hud = Level.Build(rcc);
        // One frame lets start-up work run before the test looks, such as halving the music and
        // filling the objective labels.
        EngineLoop.Step(1);
        return hud;
    }

    /// <summary>
    /// The finally block restores the previous writer even if the action throws, so later tests
    /// still log to the real console.
    /// </summary>
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// SoundManager is looked up by name on every read, so this returns the one built by the latest
    /// Play.
    /// </summary>
    public static AudioSource Music
    {
        get { return GameObject.Find("SoundManager").GetComponent<AudioSource>(); }
    }

    [Fact]
    public void LevelStart_LoadsNinjaTimeHalvesMusicAndOpensTutorial()
    {
        // NINJA gives 120 seconds on the clock. With the tutorial unseen, the tutorial opens
        // instead of the objectives. After 25 frames the seatbelt hint tween is running, and
        // FunMode in RuleTests checks that it stays off.
        HUDMenuEventListner hud = Play(Constants.GAME_MODE.NINJA, tutorialShown: false);
        Assert.Equal(120f, hud.time);
        Assert.Equal(0.5f, Music.volume);
        Assert.True(hud.TutorialContainer.gameObject.activeSelf);
        Assert.False(hud.LevelObjectivesContainer.gameObject.activeSelf);
        EngineLoop.Step(25);
        Assert.True(HUDMenuEventListner.seatbeltTween.enabled);
    }

    [Fact]
    public void Tutorial_NextWalksTheLabelsThenOpensObjectives()
    {
        HUDMenuEventListner hud = Play(tutorialShown: false);
        // Each Next press hides the current label and shows the next one. The close button appears
        // on the third label, and the third press closes the tutorial, marks it as shown and opens
        // the objectives.
        hud.OnClickNextTutorial();
        Assert.False(hud.TutorialLabels[0].gameObject.activeSelf);
        Assert.True(hud.TutorialLabels[1].gameObject.activeSelf);
        hud.OnClickNextTutorial();
        Assert.True(hud.TutorialLabels[2].gameObject.activeSelf);
        Assert.True(hud.CloseTutorialButton.activeSelf);
        hud.OnClickNextTutorial();
        Assert.False(hud.TutorialContainer.gameObject.activeSelf);
        Assert.True(UserPrefs.isTutorialShown);
        Assert.True(hud.LevelObjectivesContainer.gameObject.activeSelf);
    }

    [Fact]
    public void Objectives_ShowTimeRuleAndHitsAndOkStartsTimer()
    {
        HUDMenuEventListner hud = Play(Constants.GAME_MODE.NINJA);
        // 120 seconds shows as 2 : 00, and the NINJA rule text and three allowed hits fill the
        // other two labels.
        Assert.Equal("Level Time: 2 : 00", hud.ObjectivesLabels[0].text);
        Assert.Equal("Park as you want", hud.ObjectivesLabels[1].text);
        Assert.Equal("Hits allowed: 3", hud.ObjectivesLabels[2].text);
        EngineLoop.Step(10);
        // Until OK is pressed the timer label is never written, so it stays null through ten
        // frames.
        Assert.Null(hud.timerLabel.text);
        hud.OnClickOk();
        Assert.False(hud.LevelObjectivesContainer.gameObject.activeSelf);
        // By these numbers 50 frames make one second, so 2 : 00 becomes 1 : 59.
        EngineLoop.Step(50);
        Assert.Equal("1 : 59", hud.timerLabel.text);
    }

    [Fact]
    public void Timer_NinjaCountsDownAndHitsAreShown()
    {
        HUDMenuEventListner hud = Play(Constants.GAME_MODE.NINJA);
        hud.OnClickOk();
        // 100 frames are two seconds, so the countdown reads 1 : 58, and the hits label shows the
        // three hits allowed.
        EngineLoop.Step(100);
        Assert.Equal("1 : 58", hud.timerLabel.text);
        Assert.Equal("3", hud.numberOfHits.text);
    }

    [Fact]
    public void Steering_ButtonsRampTheSteerInput()
    {
        HUDMenuEventListner hud = Play();
        hud.onPressTurnRight(true);
        EngineLoop.Step(10);
        // Ten frames reach 0.25, so the steer ramp adds 0.025 a frame. curStatus.turn reports 1
        // for right.
        Assert.Equal(0.25f, hud.target.steerInput, 3);
        Assert.Equal(1, WheelControllerGenericNew.curStatus.turn);
    }

    [Fact]
    public void Pedals_AccelerateRampsThrottleAndDucksMusic()
    {
        HUDMenuEventListner hud = Play();
        hud.onPressAccelerateForward(true);
        // Throttle also ramps by 0.025 a frame, so four frames give 0.1.
        EngineLoop.Step(4);
        Assert.Equal(0.1f, hud.target.throttleInput, 3);
        // While accelerating, the music falls to a quarter of the 0.5 level, 0.125. It returns to
        // 0.5 once the pedal is released.
        Assert.Equal(0.125f, Music.volume);
        hud.onPressBrake(true);
        EngineLoop.Step(1);
        // Unlike the throttle, the brake is full at once.
        Assert.Equal(1f, hud.target.brakeInput);
        hud.onReleaseBrake();
        hud.onReleaseAccelerateForward();
        EngineLoop.Step(1);
        Assert.Equal(0f, hud.target.throttleInput);
        Assert.Equal(0.5f, Music.volume);
    }

    [Fact]
    public void DriveDirection_RccChangesToReverseGear()
    {
        HUDMenuEventListner hud = Play(rcc: true);
        // On the RCC car the forward-drive button shifts into reverse: gear -1, label R, reverse
        // lights on and the reverse button shown. Pressing that button brings the label back to 0.
        hud.onClickFwdDrive();
        EngineLoop.Step(1);
        Assert.True(HUDMenuEventListner.ReverseLights);
        Assert.Equal(-1, hud.targetNew.currentGear);
        Assert.Equal("R", hud.gearLabel.text);
        Assert.True(hud.btnRwdDrive.activeSelf);
        hud.onClickRwdDrive();
        EngineLoop.Step(1);
        Assert.Equal("0", hud.gearLabel.text);
    }

    [Fact]
    public void Dashboard_ShowsSpeedRpmAndGear()
    {
        HUDMenuEventListner hud = Play();
        // A speed of -10 is expected as 26, so the sign is dropped. An rpm of 1500.7 is cut to
        // 1500, not rounded, and simulated gear -1 shows R.
        hud.target.speed = -10f;
        hud.target.GetComponent<EVP.VehicleVisuals>().rpm = 1500.7f;
        hud.target.GetComponent<EVP.VehicleAudio>().simulatedGear = -1;
        EngineLoop.Step(1);
        Assert.Equal("26", hud.speedLabel.text);
        Assert.Equal("1500", hud.rpmLabel.text);
        Assert.Equal("R", hud.gearLabel.text);
        // With no car, the next frame must not log an exception, so the dashboard update has to
        // cope with a null target.
        hud.target = null;
        Assert.DoesNotContain("Exception", Output(() => EngineLoop.Step(1)));
    }

    [Fact]
    public void Engine_OffHoldsTheBrakeAndStopsTheWipers()
    {
        HUDMenuEventListner hud = Play();
        // Wipers go on first so the test can see the engine switch turn them off while holding the
        // brake at 1. A second engine click logs vehicleStart and sets curStatus.engine.
        hud.onClickWiper();
        hud.onClickEngine();
        EngineLoop.Step(1);
        Assert.True(hud.btnengineOff.activeSelf);
        Assert.Equal(1f, hud.target.brakeInput);
        Assert.False(hud.target.GetComponent<EVP.VehicleVisuals>().wipers);
        Assert.Contains("vehicleStart", Output(hud.onClickEngine));
        Assert.True(WheelControllerGenericNew.curStatus.engine);
        // The RCC car takes the same clicks without logging an exception and clears isWiper.
        hud = Play(rcc: true);
        hud.onClickWiper();
        Assert.DoesNotContain("Exception", Output(hud.onClickEngine));
        Assert.False(WheelControllerGenericNew.curStatus.isWiper);
    }

    [Fact]
    public void Horn_PlaysTheHorn()
    {
        HUDMenuEventListner hud = Play();
        // Playing the horn is only visible through the log line it writes.
        Assert.Contains("PlayOneShot horn", Output(hud.onClickHorn));
    }

    [Fact]
    public void Wipers_Toggle()
    {
        HUDMenuEventListner hud = Play();
        Assert.Contains("wiper", Output(hud.onClickWiper));
        Assert.True(hud.btnwiperOn.activeSelf);
        Assert.True(hud.target.GetComponent<EVP.VehicleVisuals>().wipers);
        hud = Play(rcc: true);
        Assert.Contains("wiper", Output(hud.onClickWiper));
    }

    [Fact]
    public void Hazards_BlinkEachSecondUntilSwitchedOff()
    {
        HUDMenuEventListner hud = Play();
        // The hazard button flips once a second: after 100 frames (two seconds) the on-button is
        // hidden, and 50 frames later it shows again.
        hud.onClickHazard();
        Assert.True(hud.target.GetComponent<EVP.VehicleVisuals>().hazards);
        EngineLoop.Step(100);
        Assert.False(hud.btnhazardOn.activeSelf);
        EngineLoop.Step(50);
        Assert.True(hud.btnhazardOn.activeSelf);
        // Switching off stops the blinking, so two seconds later the off-button is shown and the
        // on-button stays hidden.
        hud.onClickHazard();
        EngineLoop.Step(100);
        Assert.False(hud.btnhazardOn.activeSelf);
        Assert.True(hud.btnhazardOff.activeSelf);
        hud = Play(rcc: true);
        Assert.DoesNotContain("Exception", Output(hud.onClickHazard));
    }

    [Fact]
    public void Lights_CycleAndWrapToTheFirst()
    {
        HUDMenuEventListner hud = Play();
        EVP.VehicleVisuals visuals = hud.target.GetComponent<EVP.VehicleVisuals>();
        // One click selects entry 1 and turns the headlights on. Two more clicks wrap back to
        // entry 0 with the headlights off, so lights holds three states.
        hud.onClickLights();
        Assert.True(hud.lights[1].activeSelf);
        Assert.True(visuals.headLights);
        hud.onClickLights();
        hud.onClickLights();
        Assert.True(hud.lights[0].activeSelf);
        Assert.False(hud.lights[2].activeSelf);
        Assert.False(visuals.headLights);
        hud = Play(rcc: true);
        Assert.DoesNotContain("Exception", Output(hud.onClickLights));
    }

    [Fact]
    public void Seatbelt_GivesTheBonusOnce()
    {
        HUDMenuEventListner hud = Play();
        // The +10xp message appears 25 frames after the first fastening.
        hud.onClickSeatBelt();
        Assert.True(hud.btnseatBeltOn.activeSelf);
        EngineLoop.Step(25);
        Assert.Equal("Seatbelt on! +10xp", hud.PlusXPLbl.text);
        // Unfastening and fastening again, then clearing the label, checks that the bonus is not
        // given a second time.
        hud.onClickSeatBelt();
        hud.onClickSeatBelt();
        hud.PlusXPLbl.text = null;
        EngineLoop.Step(25);
        Assert.Null(hud.PlusXPLbl.text);
    }

    [Fact]
    public void Indicators_WrongIndicatorIsSwitchedOffWithPenalty()
    {
        HUDMenuEventListner hud = Play();
        // With the right indicator on and no steering, after 150 frames (three seconds) it is
        // switched off. That counts one mistake and shows the -10xp message.
        // Indicator_StaysOnWhileTurningThatWay covers the case where it is kept on.
        hud.onClickRightIndi();
        Assert.True(hud.target.GetComponent<EVP.VehicleVisuals>().rightIndicator);
        EngineLoop.Step(150);
        Assert.False(HUDMenuEventListner.rightindi);
        Assert.True(hud.btnrightIndiOff.activeSelf);
        Assert.Equal(1, UserPrefs.mistakes);
        Assert.Equal("Wrong indicator! -10xp", hud.MinusXPLbl.text);
        // The RCC car only has to take both indicator clicks without logging an exception.
        hud = Play(rcc: true);
        Assert.DoesNotContain("Exception", Output(hud.onClickLeftIndi));
        Assert.DoesNotContain("Exception", Output(hud.onClickRightIndi));
    }

    [Fact]
    public void SportsMode_Toggles()
    {
        HUDMenuEventListner hud = Play();
        hud.ToggleSportsMode();
        Assert.True(hud.sportsModeOnBtn.activeSelf);
        Assert.True(hud.target.sportsMode);
        hud = Play(rcc: true);
        Assert.DoesNotContain("Exception", Output(hud.ToggleSportsMode));
    }

    [Fact]
    public void Pause_FreezesTimeAndIgnoresPresses()
    {
        HUDMenuEventListner hud = Play(Constants.GAME_MODE.NINJA);
        hud.OnClickOk();
        // One second of timing runs first, so the frozen value 1 : 59 differs from the starting 2
        // : 00.
        EngineLoop.Step(50);
        hud.onClickPauseButton();
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(GameManager.GameState.PAUSED, GameManager.Instance.GetCurrentGameState());
        // While paused, the accelerate press is not taken and the timer stays put through 50
        // frames.
        hud.onPressAccelerateForward(true);
        EngineLoop.Step(50);
        Assert.Equal("1 : 59", hud.timerLabel.text);
        Assert.False(HUDMenuEventListner.isAccel);
    }

    [Fact]
    public void Camera_CyclesThreeViews()
    {
        HUDMenuEventListner hud = Play();
        EVP.VehicleCameraController camera = GameplayScript.Instance.vehicleCameraController;
        // Three clicks give three views: a follow distance of 5, then the empty body tipped 85
        // degrees about x, then a height of 3.5 with the driver shown and the hands hidden.
        hud.onClickCameraButton();
        Assert.Equal(5f, camera.smoothFollow.distance);
        hud.onClickCameraButton();
        Assert.Equal(85f, hud.CarEmptyBody.transform.eulerAngles.x, 3);
        hud.onClickCameraButton();
        Assert.Equal(3.5f, camera.smoothFollow.height);
        Assert.True(GameplayScript.Instance.Driver.activeSelf);
        Assert.False(GameplayScript.Instance.Hands.activeSelf);
    }

    [Fact]
    public void Rewind_BarPicksARecordedFrameAndReleaseGivesPhysicsBack()
    {
        HUDMenuEventListner hud = Play();
        GameObject car = hud.target.gameObject;
        // Twenty frames record positions x = 1 to 20, one a frame.
        for (int i = 1; i <= 20; i++)
        {
            car.transform.position = new Vector3(i, 0f, 0f);
            EngineLoop.Step(1);
        }
        hud.OnReverseCarrPress();
        Assert.Equal(2, GameplayScript.Instance.levelData.levelProperties.numberOfHits);
        Assert.True(hud.RewindBar.gameObject.activeSelf);
        // A fill of 0.05 lands on entry 5, which holds x = 5. This fits an index of fill × 100
        // over the 100-entry buffer seen in RuleTests. The 60 frames give the car time to move
        // there.
        hud.RewindBar.fillAmount = 0.05f;
        EngineLoop.Step(60);
        Assert.Equal(hud.CarRewindPositions[5].x, car.transform.position.x, 2);
        Assert.Equal(5f, hud.CarRewindPositions[5].x);
        // A fill of 0.5 points past the 20 recorded frames, and the car goes to the newest one, x
        // = 20.
        hud.RewindBar.fillAmount = 0.5f;
        EngineLoop.Step(60);
        Assert.Equal(20f, car.transform.position.x, 2);
        // Releasing the bar gives the car back to physics and hides the bar.
        hud.Rewind_Front_Bar_Released();
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
        Assert.False(hud.RewindBar.gameObject.activeSelf);
    }

    [Fact]
    public void Respawn_PutsTheCarBack()
    {
        HUDMenuEventListner hud = Play();
        hud.target.transform.position = new Vector3(5f, 0f, 3f);
        // Respawn moves the car back to x 0 and z 0.
        hud.onPressRespawn(true);
        Assert.Equal(0f, hud.target.transform.position.x);
        Assert.Equal(0f, hud.target.transform.position.z);
    }

    [Fact]
    public void AddTime_SetsTheTimerAndRestoresPhysics()
    {
        HUDMenuEventListner hud = Play(Constants.GAME_MODE.NINJA);
        // The time is set, not added: NINJA starts at 120, and 120 + 30 would give 150, but 30 is
        // expected. Physics is also given back to the car.
        hud.AddTime(30f);
        Assert.Equal(30f, hud.time);
        Assert.False(hud.target.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void Messages_ShowThenFadeAfterFourSeconds()
    {
        HUDMenuEventListner hud = Play();
        // A collision costs 25xp and one mistake, and hides the plus label.
        hud.collisionError();
        Assert.Equal("Collision! -25xp", hud.MinusXPLbl.text);
        Assert.False(hud.PlusXPLbl.enabled);
        Assert.Equal(1, UserPrefs.mistakes);
        // The panel is fully visible at 100 frames (two seconds) and transparent by 205 frames
        // (4.1 seconds).
        EngineLoop.Step(100);
        Assert.Equal(1f, hud.msgPanel.alpha);
        EngineLoop.Step(105);
        Assert.Equal(0f, hud.msgPanel.alpha);
    }

    [Fact]
    public void HudVisibility_MutesTheCarAndLeavingRestoresMusic()
    {
        HUDMenuEventListner hud = Play();
        // The music source is taken before Clear, because the Music property looks it up by name
        // and would not find it afterwards.
        AudioSource music = Music;
        EVP.VehicleAudio audio = hud.target.GetComponent<EVP.VehicleAudio>();
        // Hiding the HUD mutes the car, and showing it unmutes it. Clearing the loop brings the
        // music back to full volume.
        hud.gameObject.SetActive(false);
        Assert.True(audio.muted);
        hud.gameObject.SetActive(true);
        Assert.False(audio.muted);
        EngineLoop.Clear();
        Assert.Equal(1f, music.volume);
    }

    [Fact]
    public void ChangeVehicle_ActivatesTheNextVehicle()
    {
        HUDMenuEventListner hud = Play();
        // The current car is deactivated and vehicles[1] is activated.
        hud.ChangeVehicle();
        Assert.False(hud.target.gameObject.activeSelf);
        Assert.True(hud.vm.vehicles[1].gameObject.activeSelf);
    }

    [Fact]
    public void ParkingComplete_CompletesTheLevel()
    {
        HUDMenuEventListner hud = Play();
        hud.OnParkingComplete();
        // 16 frames after parking, the level is complete and the first episode unlocks level 2.
        // The RCC car reaches the same state.
        EngineLoop.Step(16);
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, GameManager.Instance.GetCurrentGameState());
        Assert.Equal(2, UserPrefs.unlockLevelsArrays[0]);
        hud = Play(rcc: true);
        hud.OnParkingComplete();
        EngineLoop.Step(16);
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, GameManager.Instance.GetCurrentGameState());
    }

    [Fact]
    public void Shadow_TurnsOnlyWithTheCarsYaw()
    {
        HUDMenuEventListner hud = Play();
        // The car has pitch 10, yaw 45 and roll 5. The shadow follows only the yaw: x stays at 90,
        // y is 45 and z is 0.
        hud.target.transform.rotation = Quaternion.Euler(10f, 45f, 5f);
        EngineLoop.Step(1);
        Vector3 shadow = GameObject.Find("Shadow").transform.eulerAngles;
        Assert.Equal(90f, shadow.x, 3);
        Assert.Equal(45f, shadow.y, 3);
        Assert.Equal(0f, shadow.z, 3);
    }
}
