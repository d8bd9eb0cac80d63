/*
 * Checks, one test at a time, the individual rules behind the HUD jobs. Play comes from JobTests
 * through the static import, and each test builds a fresh level, steps frames and compares exact
 * values that show which branch was taken or what rate applies. The groups follow the parts of the
 * HUD: start-up, timer, steering, pedals, dashboard, seatbelt and indicators, camera and rewind.
 * Rates are expressed in frames, and by the timer tests 50 frames make one second.
 */
using UnityEngine;
using Xunit;
using static JobTests;

/// <summary>
/// The rules and branches that the jobs rest on, grouped by part.
/// </summary>
public class RuleTests
{
    // Level start, tutorial and objectives

    [Fact]
    public void FunMode_HidesTimeAndHitsAndSkipsSeatbeltPulse()
    {
        // FUN mode hides the time and hits sprites and their objective labels, and the seatbelt
        // hint does not start within 25 frames.
        HUDMenuEventListner hud = Play(Constants.GAME_MODE.FUN);
        Assert.False(hud.FunModeHUD.activeSelf);
        Assert.False(hud.timeSprite.activeSelf);
        Assert.False(hud.hitsSprite.activeSelf);
        Assert.False(hud.ObjectivesLabels[0].enabled);
        Assert.False(hud.ObjectivesLabels[2].enabled);
        EngineLoop.Step(25);
        Assert.False(HUDMenuEventListner.seatbeltTween.enabled);
    }

    [Fact]
    public void SkipTutorial_OpensObjectives()
    {
        HUDMenuEventListner hud = Play(tutorialShown: false);
        hud.OnClickSkipTutorial();
        Assert.False(hud.TutorialContainer.gameObject.activeSelf);
        Assert.True(hud.LevelObjectivesContainer.gameObject.activeSelf);
    }

    [Fact]
    public void Objectives_ReverseParkLevelInEasyModeHidesOnlyTime()
    {
        // Level 2 in easy mode asks for reverse parking with a pulsing label. The time objective
        // is hidden and the hits objective stays.
        HUDMenuEventListner hud = Play(level: 2);
        Assert.Equal("Only park reverse", hud.ObjectivesLabels[1].text);
        Assert.True(hud.ObjectivesLabels[1].GetComponent<TweenScale>().enabled);
        Assert.False(hud.ObjectivesLabels[0].enabled);
        Assert.True(hud.ObjectivesLabels[2].enabled);
    }

    // Timer

    [Fact]
    public void EasyTimer_CountsUp()
    {
        HUDMenuEventListner hud = Play();
        hud.OnClickOk();
        EngineLoop.Step(100);
        // Easy mode counts up, so 100 frames (two seconds) read 0 : 02.
        Assert.Equal("0 : 02", hud.timerLabel.text);
    }

    // Steering

    [Fact]
    public void SteeringButtons_ReturnFourTimesFasterAndSnapToZero()
    {
        HUDMenuEventListner hud = Play();
        // Ten frames of holding left reach -0.25. Release then returns 0.1 a frame, four times the
        // 0.025 build-up: two frames give -0.05. A third step would overshoot to +0.05, so the
        // value snaps to 0 and turn goes back to 0.
        hud.onPressTurnLeft(true);
        EngineLoop.Step(10);
        hud.onReleaseTurnLeft();
        EngineLoop.Step(2);
        Assert.Equal(-0.05f, hud.target.steerInput, 3);
        EngineLoop.Step(1);
        Assert.Equal(0f, hud.target.steerInput);
        Assert.Equal(0, WheelControllerGenericNew.curStatus.turn);
    }

    [Fact]
    public void WheelControls_ShowTheWheelWhichSteersAndRecentres()
    {
        HUDMenuEventListner hud = Play(controls: 0);
        Assert.True(hud.steeringWheel.gameObject.activeSelf);
        Assert.False(hud.leftSteerBtn.activeSelf);
        // A drag of -100 along x gives -0.5 steer. Releasing the wheel recentres it within one
        // frame.
        hud.steeringWheel.gameObject.SendMessage("OnDrag", new Vector2(-100f, 0f));
        EngineLoop.Step(1);
        Assert.Equal(-0.5f, hud.target.steerInput, 3);
        hud.steeringWheel.gameObject.SendMessage("OnPress", false);
        EngineLoop.Step(1);
        Assert.Equal(0f, hud.target.steerInput);
    }

    [Fact]
    public void TiltControls_HaveADeadZoneAndIgnoreSteerBeyondFullLock()
    {
        HUDMenuEventListner hud = Play(controls: 1);
        Assert.False(hud.steeringWheel.gameObject.activeSelf);
        Assert.False(hud.rightSteerBtn.activeSelf);
        // A tilt of 0.5 gives 0.75, one and a half times the tilt.
        Input.acceleration = new Vector3(0.5f, 0f, 0f);
        EngineLoop.Step(1);
        Assert.Equal(0.75f, hud.target.steerInput, 3);
        // A tilt of 0.8 would give 1.2, past full lock, so the input is ignored and 0.75 is kept
        // rather than clamped to 1.
        Input.acceleration = new Vector3(0.8f, 0f, 0f);
        EngineLoop.Step(1);
        Assert.Equal(0.75f, hud.target.steerInput, 3);
        // A tilt of 0.15 lies inside the dead zone and gives 0.
        Input.acceleration = new Vector3(0.15f, 0f, 0f);
        EngineLoop.Step(1);
        Assert.Equal(0f, hud.target.steerInput);
    }

    [Fact]
    public void ButtonControls_ShowTheButtonsOnly()
    {
        HUDMenuEventListner hud = Play();
        Assert.True(hud.leftSteerBtn.activeSelf);
        Assert.True(hud.rightSteerBtn.activeSelf);
        Assert.False(hud.steeringWheel.gameObject.activeSelf);
    }

    // Pedals and drive direction

    [Fact]
    public void Brake_ZeroesTheThrottleRampSoItRebuildsFromZero()
    {
        HUDMenuEventListner hud = Play();
        // Eight frames build the throttle to 0.2. After one braking frame and one frame released,
        // the throttle is a single step, 0.025, rather than 0.225, and brakeInput reads -0.025.
        hud.onPressAccelerateForward(true);
        EngineLoop.Step(8);
        hud.onPressBrake(true);
        EngineLoop.Step(1);
        hud.onReleaseBrake();
        EngineLoop.Step(1);
        Assert.Equal(0.025f, hud.target.throttleInput, 3);
        Assert.Equal(-0.025f, hud.target.brakeInput, 3);
    }

    [Fact]
    public void EvpPedal_DrivesInReverseAfterFwdDrive()
    {
        HUDMenuEventListner hud = Play();
        // After the forward-drive button, the EVP pedal ramps the throttle negative (-0.05 after
        // two frames) and the body is turned 180 degrees about y.
        hud.onClickFwdDrive();
        hud.onPressAccelerateForward(true);
        EngineLoop.Step(2);
        Assert.Equal(-0.05f, hud.target.throttleInput, 3);
        Assert.Equal(180f, hud.CarEmptyBody.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void RccPedals_SetGasAndBrake()
    {
        HUDMenuEventListner hud = Play(rcc: true);
        // The RCC car ramps gasInput at the same 0.025 a frame, and its brake goes straight to 1.
        hud.onPressAccelerateForward(true);
        EngineLoop.Step(2);
        Assert.Equal(0.05f, hud.targetNew.gasInput, 3);
        hud.onPressBrake(true);
        EngineLoop.Step(1);
        Assert.Equal(1f, hud.targetNew.brakeInput);
    }

    // Dashboard

    [Fact]
    public void RccDashboard_ShowsRpmLess450FlooredAtZero()
    {
        HUDMenuEventListner hud = Play(rcc: true);
        // The RCC rpm label shows engine rpm less 450, so 1200 shows 750. For 300, the result of
        // -150 is floored at 0.
        hud.targetNew.engineRPM = 1200f;
        hud.targetNew.speed = 10f;
        EngineLoop.Step(1);
        Assert.Equal("750", hud.rpmLabel.text);
        Assert.Equal("26", hud.speedLabel.text);
        hud.targetNew.engineRPM = 300f;
        EngineLoop.Step(1);
        Assert.Equal("0", hud.rpmLabel.text);
    }

    [Fact]
    public void RewindBar_PulsesDownThenUp()
    {
        HUDMenuEventListner hud = Play();
        // After 40 frames the bar alpha has fallen to 0.2. Within 20 more frames it is rising
        // again and above 0.5.
        hud.TurnOnFlashBarEffect = true;
        EngineLoop.Step(40);
        Assert.Equal(0.2f, hud.RewindBar.alpha, 2);
        EngineLoop.Step(20);
        Assert.True(hud.BarGoingup);
        Assert.True(hud.RewindBar.alpha > 0.5f);
    }

    // Seatbelt and indicators

    [Fact]
    public void Accelerating_WithoutSeatbeltCostsPoints()
    {
        HUDMenuEventListner hud = Play();
        // Accelerating for 25 frames without the seatbelt counts a mistake and shows the -10xp
        // message.
        hud.onPressAccelerateForward(true);
        EngineLoop.Step(25);
        Assert.Equal(1, UserPrefs.mistakes);
        Assert.Equal("Fasten your seatbelt! -10xp", hud.MinusXPLbl.text);
    }

    [Fact]
    public void SeatbeltTutorial_LeadsToTheRightIndicatorTutorial()
    {
        HUDMenuEventListner hud = Play();
        // With the first episode's unlock value at 2, the seatbelt hint plays. Fastening the belt
        // stops it, and 25 frames later the right-indicator hint starts.
        UserPrefs.unlockLevelsArrays[0] = 2;
        EngineLoop.Step(25);
        hud.onClickSeatBelt();
        Assert.False(HUDMenuEventListner.seatbeltTween.enabled);
        EngineLoop.Step(25);
        Assert.True(HUDMenuEventListner.rightindiTween.enabled);
    }

    [Fact]
    public void Indicators_AreExclusive()
    {
        HUDMenuEventListner hud = Play();
        // Turning the right indicator on switches the left one off, and lastIndi records 1 for
        // right.
        hud.onClickLeftIndi();
        hud.onClickRightIndi();
        Assert.False(HUDMenuEventListner.leftindi);
        Assert.True(hud.btnleftIndiOff.activeSelf);
        Assert.Equal(1, WheelControllerGenericNew.curStatus.lastIndi);
        // A second click on the right indicator turns it off: indi becomes 0 and lastIndi keeps 1.
        hud.onClickRightIndi();
        Assert.Equal(0, WheelControllerGenericNew.curStatus.indi);
        Assert.Equal(1, WheelControllerGenericNew.curStatus.lastIndi);
    }

    [Fact]
    public void Indicator_StaysOnWhileTurningThatWay()
    {
        HUDMenuEventListner hud = Play();
        // Steering left with the left indicator on keeps it on for 160 frames, longer than the 150
        // frames after which an indicator is cancelled when driving straight, and no mistake is
        // counted.
        hud.onClickLeftIndi();
        hud.onPressTurnLeft(true);
        EngineLoop.Step(160);
        Assert.True(HUDMenuEventListner.leftindi);
        Assert.Equal(0, UserPrefs.mistakes);
    }

    // Camera and rewind

    [Fact]
    public void CameraPress_OnlyALongPressAllowsAChange()
    {
        HUDMenuEventListner hud = Play();
        // A 5-frame press is too short, and the 10 frames after release do not count. An 11-frame
        // press allows the change and clears FirstTime, so the limit lies between 5 and 11 frames.
        hud.OnPressCamera();
        EngineLoop.Step(5);
        hud.OnReleaseCamera();
        EngineLoop.Step(10);
        Assert.False(HUDMenuEventListner.CanChangeCamera);
        hud.OnPressCamera();
        EngineLoop.Step(11);
        Assert.True(HUDMenuEventListner.CanChangeCamera);
        Assert.False(UserPrefs.FirstTime);
    }

    [Fact]
    public void Rewind_OrdersAWrappedBufferOldestFirst()
    {
        HUDMenuEventListner hud = Play();
        // 130 frames overflow the 100-entry buffer, so it wraps. Sorted oldest first, entry 0
        // holds x = 31 and entry 99 holds x = 130.
        for (int i = 1; i <= 130; i++)
        {
            hud.target.transform.position = new Vector3(i, 0f, 0f);
            EngineLoop.Step(1);
        }
        hud.OnReverseCarrPress();
        Assert.True(Record.Circular);
        Assert.Equal(31f, hud.CarRewindPositions[0].x);
        Assert.Equal(130f, hud.CarRewindPositions[99].x);
    }
}
