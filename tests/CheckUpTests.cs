/*
 * Runs the check-up tools in order: the two ECG pads, the thermometer, the stethoscope, the mask
 * and the hand x-ray. Each test builds a tool and the objects it reaches through the base class's
 * helpers, then drags or taps it and runs game time. It then asserts which objects are shown,
 * where they were moved and the shared Game counters. Timed steps are bracketed by two runs, one
 * just before the expected moment and one just after.
 */
using UnityEngine;
using Xunit;

public class CheckUpTests : Play
{
    /// <summary>Both ECG pads at rest, sharing the scene's objects, each with its own chest point.</summary>
    static (PointsEcgDrag left, PointEcgDrag2 right) Pads()
    {
        var left = Tool<PointsEcgDrag>(-1.04f, -3.79f);
        var right = Tool<PointEcgDrag2>(1.01f, -3.79f);
        // The spots later passed to At, (-0.299, -0.018) and (0.2464, -0.018), are not these box
        // centres, so the tests pin the pads' own resting spots rather than the boxes'.
        Box(left.CollisionPoint, -0.3f, 0f);
        Box(right.CollisionPoint, 0.25f, 0f);
        (right.screen, right.SadLips, right.NormalLip, right.StarParticles, right.mask, right.EcgScreen) = (left.screeen, left.SadLips, left.NormalLip, left.StarParticles, left.mask, left.EcgScreen);
        (right.Current, right.thermoMeter, right.thermoMeterBar, right.Point, left.Point2) = (left.Current, left.thermoMeter, left.thermoMeterBar, left.gameObject, right.gameObject);
        // Objects the finish is expected to hide start shown here, so the final assertions prove
        // the scripts hid them.
        Show(left.screeen, left.NormalLip, left.mask, left.EcgScreen);
        // The thermometer starts at x = 5, so an x of 0 at the end shows it was brought in.
        left.thermoMeter.transform.position = new Vector3(5f, 0f);
        return (left, right);
    }

    [Fact]
    public void EcgPadsOnTheChestRunTheEcgThenBringTheThermometer()
    {
        var (left, right) = Pads();
        Drag(left, left.CollisionPoint);
        At(-0.299f, -0.018f, left.gameObject);
        Assert.True(left.SadLips.activeSelf && !left.NormalLip.activeSelf && !left.CollisionPoint.activeSelf);
        // One pad placed counts one in Game.point; the finish sets it back to 0.
        Assert.Equal(1, Game.point);

        Drag(right, right.CollisionPoint);
        At(0.2464f, -0.018f, right.gameObject);
        Assert.True(left.Current.activeSelf);
        // 4.8 s is 288 frames with the screen still on, and one more second is 348 frames with
        // everything put away, so the finish falls between them.
        Run(4.8f);
        Assert.True(left.screeen.activeSelf);
        Run(1f);
        Assert.False(left.screeen.activeSelf || left.gameObject.activeSelf || right.gameObject.activeSelf || left.mask.activeSelf || left.EcgScreen.activeSelf || left.SadLips.activeSelf);
        Assert.True(left.NormalLip.activeSelf && left.StarParticles.activeSelf && left.thermoMeter.activeSelf && left.thermoMeterBar.activeSelf);
        Assert.Equal(0, Game.point);
        Assert.Equal(0f, X(left.thermoMeter), 3);
    }

    [Fact]
    public void EcgFinishWaitsForBothPadsAndAPadReleasedAwayGoesBack()
    {
        var (left, right) = Pads();
        Drag(right, right.CollisionPoint);
        // Six seconds with only one pad placed leaves the screen on and the current off, so the
        // finish needs both pads.
        Run(6f);
        Assert.True(left.screeen.activeSelf && !left.Current.activeSelf);

        Miss(left);
        At(-1.04f, -3.7917f, left.gameObject);
        Assert.False(left.CollisionPoint.activeSelf);
        Drag(left, left.CollisionPoint);
        // Here the finish comes between 2.8 s and 3.0 s after the second pad lands.
        Run(2.8f);
        Assert.True(left.screeen.activeSelf);
        Run(0.2f);
        Assert.False(left.screeen.activeSelf || right.gameObject.activeSelf);
    }

    [Fact]
    public void ThermometerOnItsPointFillsTheBarThenBringsTheStethoscope()
    {
        var thermometer = Tool<ThermaMeterScript>(0f, -4f);
        Box(thermometer.ThermaMeterPoint, 0.85f, 1.35f);
        thermometer.ThermoBar.AddComponent<AudioSource>();
        var fill = Go(parent: thermometer.ThermoBar);
        fill.transform.localScale = new Vector3(1f, 0f, 1f);
        Show(thermometer.ThermoBar, thermometer.NormalLip);

        // A first drop away from the point must send the thermometer back to (0, -4) before the
        // real drop.
        Miss(thermometer);
        At(0f, -4f, thermometer.gameObject);
        Drag(thermometer, thermometer.ThermaMeterPoint);
        At(0.85f, 1.35f, thermometer.gameObject);
        Assert.True(thermometer.Sadlip.activeSelf && !thermometer.NormalLip.activeSelf);
        Run(2.5f);
        // A fill near half at 2.5 s and full by 5.1 s fits a steady fill of about five seconds.
        Assert.InRange(Fill(thermometer.ThermoBar), 0.4f, 0.6f);
        Run(2.6f);
        Assert.Equal(1f, Fill(thermometer.ThermoBar), 3);
        Assert.False(thermometer.gameObject.activeSelf || thermometer.ThermoBar.activeSelf);
        Assert.True(thermometer.StarParticles.activeSelf && thermometer.NormalLip.activeSelf);
        Run(0.7f);
        Assert.Equal(0.89f, X(thermometer.Stetho), 3);
        Assert.Equal(2.34f, X(thermometer.StethoScreen), 3);
    }

    [Fact]
    public void StethoscopeOnItsPointPlaysTheHeartbeatThenBringsTheMask()
    {
        var stetho = Tool<StethoScript>(0.89f, -6f);
        Box(stetho.StethoPoint, 1.38f, -2.61f);
        var machine = stetho.StethoMachine.AddComponent<AudioSource>();
        var pulse = Go(parent: stetho.StethoMachine);
        Show(stetho.StethoMachine, stetho.NormalLip);

        Drag(stetho, stetho.StethoPoint);
        At(1.38f, -2.61f, stetho.gameObject);
        Assert.True(machine.enabled && stetho.SadLip.activeSelf);
        // The pulse's scale is near 0.81 at 0.4 s and near 1 at 0.9 s; the whole step is over by
        // 5.6 s.
        Run(0.4f);
        Assert.InRange(pulse.transform.localScale.x, 0.8f, 0.82f);
        Run(0.5f);
        Assert.InRange(pulse.transform.localScale.x, 0.98f, 1f);
        Run(4.7f);
        Assert.False(stetho.gameObject.activeSelf || machine.enabled);
        Assert.True(stetho.StarParticles.activeSelf && stetho.NormalLip.activeSelf);
        // The machine moves off to x = 5, and the mask comes to x = 0.05, the x of the mask's dot
        // in the next test.
        Assert.Equal(5f, X(stetho.StethoMachine), 3);
        Assert.Equal(0.05f, X(stetho.Mask), 3);
    }

    [Fact]
    public void MaskOnTheFaceStopsTheBlinkBringsTheCleaningToolsAndIgnoresLaterPresses()
    {
        var mask = Tool<MaskScript>(0f, -6.7f);
        Box(mask.MaskDot, 0.05f, -1.83f);
        var blink = mask.Eyeblink.AddComponent<Animator>();
        Show(mask.NormalLip);

        // The mask acts on the drop itself, with no run between, which is why the blink and lips
        // are checked at once.
        Drag(mask, mask.MaskDot);
        Assert.False(blink.enabled || mask.NormalLip.activeSelf);
        Assert.True(mask.EyeBro.activeSelf && mask.StarParticles.activeSelf);
        Run(0.5f);
        Assert.Equal(new[] { 0f, -2.2f, 2.21f }, new[] { X(mask.Cotton), X(mask.detolBottel), X(mask.Picker) });

        // After placement a further press away must leave the mask on the face and its dot hidden.
        Miss(mask);
        At(0.05f, -1.83f, mask.gameObject);
        Assert.False(mask.MaskDot.activeSelf);
    }

    /// <summary>The hand x-ray sliding in, and the large machine, its script wired to the same objects.</summary>
    static (XrayScript xray, XrayLargemachineSc machine) Xray()
    {
        var xray = Tool<XrayScript>(5f, -3.7f);
        Box(xray.XrayPoint, 0f, -1f);
        Box(xray.XrayMachine, 0f, 2f).AddComponent<AudioSource>();
        xray.XrayMachine.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        var machine = xray.XrayMachine.AddComponent<XrayLargemachineSc>();
        (machine.XrayPoint, machine.StarParticles, machine.Picker, machine.Bottel, machine.Cotton) = (xray.XrayPoint, xray.StarParticles, xray.Picker, xray.Bottel, xray.Cotton);
        // The x-ray slides in from x = 5 to 2.13 within 0.8 s, before any test drags it.
        Run(0.8f);
        Assert.Equal(2.13f, X(xray.gameObject), 3);
        return (xray, machine);
    }

    [Fact]
    public void XrayOnItsPointShowsTheMachineThenBringsTheCleaningTools()
    {
        var (xray, _) = Xray();
        Drag(xray, xray.XrayPoint);
        Assert.False(xray.gameObject.activeSelf);
        Assert.True(xray.XrayMachine.activeSelf);
        // The timeline is full size at 0.5 s, still full at 4.7 s, shrinking at 5.1 s, and by 6.0
        // s the cleaning tools are out and the machine is off at x = -7.
        Run(0.5f);
        Assert.Equal(1f, xray.XrayMachine.transform.localScale.x, 3);
        Run(4.2f);
        Assert.Equal(1f, xray.XrayMachine.transform.localScale.x, 3);
        Run(0.4f);
        Assert.InRange(xray.XrayMachine.transform.localScale.x, 0.5f, 0.9f);
        Assert.False(xray.StarParticles.activeSelf);
        Run(0.9f);
        Assert.True(xray.StarParticles.activeSelf && xray.Cotton.activeSelf);
        Assert.Equal(new[] { -7f, 2.23f, 1.88f, 1.52f }, new[] { X(xray.XrayMachine), X(xray.Picker), X(xray.Bottel), X(xray.Cotton) });
    }

    [Fact]
    public void XrayMachineTappedEarlyBringsTheCottonThatTheDevicesFinishThenLeavesAlone()
    {
        var (xray, machine) = Xray();
        Drag(xray, xray.XrayPoint);
        Run(1f);
        Tap(machine.gameObject);
        Run(0.5f);
        Assert.True(Game.Cotton && xray.Cotton.activeSelf && xray.Picker.activeSelf && xray.Bottel.activeSelf);
        // The cotton is hidden after the early tap, so the five seconds that follow, past the
        // machine's own finish, check that the finish does not show it again.
        xray.Cotton.SetActive(false);
        Run(5f);
        Assert.False(xray.Cotton.activeSelf);
    }
}
