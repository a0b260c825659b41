/*
 * Plays each cleaning-stage tool as a pointer would and checks how each step hands off to the
 * next. The steps are the bee spray, the cotton picker and bottle, the spray bottle, the tweezers,
 * the ice pack, the syringe, the laser and the ointment tube. Each test wires a script so its
 * public GameObject fields point at fresh hidden objects, then places and shows only what that
 * step touches. Ordered steps are first tried out of turn (index 1 before 0) to check that nothing
 * happens. The end of a step is checked by the tool hiding, StarParticles showing and, after a
 * wait, the next tool resting at its x.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CleaningTests : Play
{
    /// <summary>The spray sliding in, with its spray child, and three flying bees, each with its dead bee.</summary>
    static BeeSpray Bees()
    {
        // The spray starts at x 5; the 0.8 s run below must bring it to rest at x 2.32 before any
        // bee is sprayed.
        var spray = Tool<BeeSpray>(5f, -3.2f);
        Go(on: false, parent: spray.gameObject);
        var bees = new[] { spray.Bee1, spray.Bee2, spray.Bee3 };
        for (int i = 0; i < 3; i++)
        {
            // Bees sit at x -2, 0 and 2 (i * 2 - 2), y 2, shown with armed colliders; the Animator
            // is what a hit is expected to switch off.
            Box(bees[i], i * 2f - 2f, 2f, on: true).AddComponent<Animator>();
            bees[i].AddComponent<MeshRenderer>();
            // This hidden child is child 0 of the bee, read back below through GetChild(0) as the
            // dead bee.
            Go(on: false, parent: bees[i]).AddComponent<DeadBeeAnim>();
        }
        Run(0.8f);
        Assert.Equal(2.32f, X(spray.gameObject), 3);
        return spray;
    }

    [Fact]
    public void SprayKillsEachBeeThenBringsTheCottonTools()
    {
        var spray = Bees();
        // Bees are sprayed in the order 1, 3, 2, so the spray keeps no order here, and it stays
        // shown until the third one.
        foreach (var bee in new[] { spray.Bee1, spray.Bee3, spray.Bee2 })
        {
            Assert.True(spray.gameObject.activeSelf);
            Drag(spray, bee);
            // The flight Animator is off at once on contact, before any time has run.
            Assert.False(bee.GetComponent<Animator>().enabled);
            Run(3f);
            var dead = bee.transform.GetChild(0).gameObject;
            // After 3 s the dead bee shows in place of the live one, whose MeshRenderer is off.
            Assert.True(dead.activeSelf && !bee.GetComponent<MeshRenderer>().enabled);
            Run(0.8f);
            // A further 0.8 s carries the dead bee down to local y -7, where it hides.
            Assert.Equal(-7f, dead.transform.localPosition.y, 3);
            Assert.False(dead.activeSelf);
        }
        Assert.False(spray.gameObject.activeSelf);
        Assert.True(spray.StarParticles.activeSelf);
        // After the third bee, the picker, the bottle and the cotton must each have reached their
        // resting x.
        Assert.Equal(new[] { 2.32f, 1.88f, 1.52f }, new[] { X(spray.picker), X(spray.DetolBottel), X(spray.Cotton) });
    }

    [Fact]
    public void ASprayedBeeCannotBeSprayedAgain()
    {
        var spray = Bees();
        Drag(spray, spray.Bee1);
        Run(3.1f);
        // A second drag onto the same bee must not count again: count stays 1 and the spray is
        // back at its rest point (2.32, -3.2).
        Drag(spray, spray.Bee1);
        Run(3.1f);
        Assert.Equal(1, spray.count);
        At(2.32f, -3.2f, spray.gameObject);
    }

    /// <summary>The picker with its empty, cotton and dipped children, the cotton, the bottle and the wound.</summary>
    static PickerDrag Picker()
    {
        var picker = Tool<PickerDrag>(2.51f, -2.73f);
        // The Animator starts off, so DipAndRub can see the dip switch it on.
        picker.gameObject.AddComponent<Animator>().enabled = false;
        // Child 0 is shown; DipAndRub expects child 1 to show once the cotton is held and child 2
        // after the dip.
        Show(Kids(picker.gameObject, 3)[0]);
        Box(picker.Cotton, 0f, 2f, on: true);
        // The bottle is shown but its collider is off.
        Box(picker.Bottel, -2.2f, 0f, armed: false, on: true);
        // The cotton effect's collider starts off, and its tk2dSprite gives the alpha that the
        // rubbing lowers.
        Sprite(Box(picker.CottonEffect, 0f, -1f, armed: false, on: true));
        Bar(picker.Pbar);
        // Kept off screen at x 5 so that its slide to 1.88 can be measured.
        picker.PerfumeBottel.transform.position = new Vector3(5f, 0f);
        return picker;
    }

    /// <summary>Picks the cotton up, dips it, waits for the dip, then rubs the wound for the time.</summary>
    static void DipAndRub(PickerDrag picker, float seconds)
    {
        Press(picker.gameObject);
        // Pressing on the picker and passing over the cotton picks it up.
        Move(picker.Cotton);
        Player.Frame();
        Assert.True(picker.transform.GetChild(1).gameObject.activeSelf && !picker.Cotton.activeSelf);
        // Bringing the held cotton over the bottle and releasing starts the dip animation.
        Move(picker.Bottel);
        Player.Frame();
        Release();
        Assert.True(picker.GetComponent<Animator>().enabled);
        // After the 3 s dip, the bottle hides, the Animator stops and the bar and DetolPoint show.
        Run(3f);
        Assert.True(picker.transform.GetChild(2).gameObject.activeSelf && picker.Pbar.activeSelf && picker.DetolPoint.activeSelf);
        Assert.False(picker.Bottel.activeSelf || picker.GetComponent<Animator>().enabled);
        Drag(picker, picker.CottonEffect, seconds);
    }

    [Fact]
    public void CottonDippedInDisinfectantCleansTheWoundThenBringsThePerfume()
    {
        var picker = Picker();
        DipAndRub(picker, 1f);
        // One second of rubbing fills about 0.3 of the bar and takes about 0.3 off the alpha. At
        // that rate, the further 2.4 s (3.4 s in all, about 1.02) is enough to finish.
        Assert.InRange(Fill(picker.Pbar), 0.29f, 0.31f);
        Assert.InRange(Alpha(picker.CottonEffect), 0.69f, 0.71f);
        Drag(picker, picker.CottonEffect, 2.4f);
        Assert.False(picker.gameObject.activeSelf || picker.Pbar.activeSelf || picker.CottonEffect.activeSelf);
        Assert.True(picker.StarParticles.activeSelf);
        Run(0.7f);
        Assert.Equal(1.88f, X(picker.PerfumeBottel), 3);
    }

    [Fact]
    public void RubbingBeforeTheDipDoesNothingAndAPickerWithNoPerfumeStillFinishes()
    {
        var picker = Picker();
        // Before the dip, rubbing changes neither alpha nor fill, and the picker goes back to its
        // start.
        Drag(picker, picker.CottonEffect, 1f);
        Assert.Equal(1f, Alpha(picker.CottonEffect));
        Assert.Equal(0f, Fill(picker.Pbar));
        At(2.51f, -2.73f, picker.gameObject);

        // With no perfume bottle set, the step must still hide the picker and play the stars.
        picker.PerfumeBottel = null;
        DipAndRub(picker, 3.4f);
        Assert.False(picker.gameObject.activeSelf);
        Assert.True(picker.StarParticles.activeSelf);
    }

    /// <summary>The pulsing cap on the bottle, whose collider is off until the cap is taken.</summary>
    static BottelDrag Bottle()
    {
        var bottle = Tool<BottelDrag>(2.34f, -3.51f);
        // The bottle's collider stays off until the cap is tapped.
        bottle.GetComponent<BoxCollider>().enabled = false;
        Box(bottle.SprayPoint, 0f, 0f);
        Bar(bottle.Pbar);
        var cap = Wire<BottelCapItween>(Go(2.34f, -3.51f, box: true));
        cap.bottel = bottle.gameObject;
        // The cap pulses, so after 0.55 s its scale has shrunk to 0.9–0.91.
        Run(0.55f);
        Assert.InRange(cap.transform.localScale.x, 0.9f, 0.91f);
        Tap(cap.gameObject);
        Assert.False(cap.gameObject.activeSelf);
        return bottle;
    }

    [Fact]
    public void SprayBottleHeldOverTheSprayPointFillsTheBarThenBringsThePicker()
    {
        var bottle = Bottle();
        // 3.4 s over the spray point is enough to finish the step.
        Drag(bottle, bottle.SprayPoint, 3.4f);
        Assert.False(bottle.gameObject.activeSelf || bottle.Pbar.activeSelf || bottle.SprayPoint.activeSelf);
        Run(0.7f);
        Assert.Equal(2.03f, X(bottle.Picker), 3);
    }

    [Fact]
    public void BarsLeftHalfFullKeepTheirProgressAndToolsReleasedEarlyGoBack()
    {
        var bottle = Bottle();
        // One second only half fills the bar, so the bottle returns to its rest point on release;
        // a second second brings the fill to 0.6, so progress was kept.
        Drag(bottle, bottle.SprayPoint, 1f);
        At(2.34f, -3.51f, bottle.gameObject);
        Drag(bottle, bottle.SprayPoint, 1f);
        Assert.InRange(Fill(bottle.Pbar), 0.59f, 0.61f);

        // The bottle, which rests close to the ice pack, is hidden before the same check is run on
        // the ice pack.
        bottle.gameObject.SetActive(false);
        var ice = Ice();
        Drag(ice, ice.D8Effect, 1f);
        At(2.22f, -3.44f, ice.gameObject);
        Drag(ice, ice.D8Effect, 1f);
        Assert.InRange(Fill(ice.Pbar), 0.59f, 0.61f);
    }

    [Fact]
    public void TweezersCarryTheItemsInOrderToTheTrayThenBringTheIcePack()
    {
        var tweezers = Tool<PickerCleaning>(2.03f, -2.89f);
        // Like the bottle, the tweezers' collider is off until the cap is tapped.
        tweezers.GetComponent<BoxCollider>().enabled = false;
        Kids(tweezers.gameObject, 2, box: true, armed: false)[0].SetActive(true);
        var items = Targets(tweezers.PickerStuff1, tweezers.PickerStuff2, tweezers.PickerStuff3);
        // The tray is shown at (-5, -1); Carry checks that its child k shows once item k has gone.
        Box(tweezers.Tray, -5f, -1f, on: true);
        Kids(tweezers.Tray, 3);
        tweezers.IceCubes.transform.position = new Vector3(5f, 0f);
        var cap = Wire<CapScaleUpdown>(Go(2.03f, -2.89f, box: true));
        cap.Picker = tweezers.gameObject;
        Run(0.55f);
        Assert.InRange(cap.transform.localScale.x, 0.9f, 0.91f);
        Tap(cap.gameObject);

        // Item 1 is first tried out of turn and must stay, then 0, 1 and 2 go in order.
        foreach (int i in new[] { 1, 0, 1, 2 })
        {
            Carry(tweezers, tweezers.Tray, items, i);
        }
        Assert.False(tweezers.gameObject.activeSelf);
        Assert.True(tweezers.StarParticles.activeSelf && tweezers.LoadingAd.activeSelf);
        // After 3 s the ice pack rests at x 2.22 and the tray is back at x -5.
        Run(3f);
        Assert.Equal(2.22f, X(tweezers.IceCubes), 3);
        Assert.Equal(-5f, X(tweezers.Tray), 3);
    }

    /// <summary>The ice pack at rest, the bruise whose collider Start arms, and the bar.</summary>
    static IceCubeScript Ice()
    {
        var ice = Tool<IceCubeScript>(2.22f, -3.44f);
        // The bruise's collider starts off; the summary above expects Start to arm it.
        Sprite(Box(ice.D8Effect, 0f, 0f, armed: false, on: true));
        Bar(ice.Pbar);
        return ice;
    }

    [Fact]
    public void IcePackHeldOverTheBruiseFadesItThenBringsTheInjection()
    {
        var ice = Ice();
        Drag(ice, ice.D8Effect, 3.4f);
        // 3.4 s fades the bruise to alpha 0–0.01.
        Assert.InRange(Alpha(ice.D8Effect), 0f, 0.01f);
        Assert.False(ice.gameObject.activeSelf || ice.Pbar.activeSelf || ice.D8Effect.activeSelf);
        Assert.True(ice.StarParticles.activeSelf);
        Run(0.7f);
        Assert.Equal(2f, X(ice.Injection), 3);
    }

    [Fact]
    public void SyringeInjectsThePointsInOrderThenBringsTheLaser()
    {
        var syringe = Tool<InjectionCleaningScript>(2f, -3.92f);
        Show(Kids(syringe.gameObject, 3));
        var points = Targets(syringe.InjectionPoint1, syringe.InjectionPoint2, syringe.InjectionPoint3);
        syringe.Lazer.transform.position = new Vector3(6f, 0f);

        // Order 1, 0, 2, 1, 2 gives turns false, true, false, true, true. A point hides 2 s after
        // an in-turn injection, and the syringe goes back to its start after each try but the last
        // one.
        foreach (int i in new[] { 1, 0, 2, 1, 2 })
        {
            bool turn = points.Take(i).All(point => !point.activeSelf);
            Drag(syringe, points[i]);
            Run(2f);
            Assert.Equal(!turn, points[i].activeSelf);
            Run(0.6f);
            if (i < 2 || !turn)
            {
                At(2f, -3.92f, syringe.gameObject);
            }
        }
        Assert.False(syringe.gameObject.activeSelf);
        Assert.True(syringe.StarParticles.activeSelf);
        // The laser slides from x 6 to rest at 3.5842.
        Assert.Equal(3.5842f, X(syringe.Lazer), 3);
    }

    [Fact]
    public void LaserBeamClearsTheWoundsInOrderThenBringsTheTube()
    {
        var laser = Tool<LazerScript>(3.58f, -6.592f);
        Go(on: false, box: true, parent: laser.gameObject);
        var wounds = Targets(laser.Wound1, laser.Wound2, laser.Wound3).Select(Sprite).ToArray();
        Bar(laser.Pbar);
        laser.Tube.transform.position = new Vector3(6f, 0f);

        // Order 1, 0, 1, 2: each press holds the beam on a wound for 3.4 s.
        foreach (int i in new[] { 1, 0, 1, 2 })
        {
            bool turn = wounds.Take(i).All(wound => !wound.activeSelf);
            Press(laser.gameObject);
            Move(wounds[i]);
            Run(3.4f);
            Release();
            Assert.Equal(!turn, wounds[i].activeSelf);
            // In turn, the wound fades to alpha 0.005 and hides; out of turn it keeps alpha 1.
            Assert.Equal(turn ? 0.005f : 1f, Alpha(wounds[i]), 2);
            if (i < 2)
            {
                // The bar reads 0 again after each of the first two wounds, in turn or not, and
                // the laser is back at its start.
                Assert.Equal(0f, Fill(laser.Pbar));
                At(3.58f, -6.592f, laser.gameObject);
            }
        }
        Assert.False(laser.gameObject.activeSelf);
        Assert.True(laser.StarParticles.activeSelf);
        Run(0.7f);
        Assert.Equal(2.1712f, X(laser.Tube), 3);
    }

    [Fact]
    public void OintmentTubeTreatsTheWoundsInOrderThenShowsTheNextButton()
    {
        var tube = Tool<TubeDrag>(2.171205f, -3.62f);
        Go(on: false, parent: tube.gameObject);
        var wounds = Targets(tube.WoundAfter1, tube.WoundAfter2, tube.WoundAfter3).Select(Sprite).ToArray();
        // Order 1, 0, 1, 2: Treat checks that wound 1 is left untouched until wound 0 is done.
        foreach (int i in new[] { 1, 0, 1, 2 })
        {
            Treat(tube, wounds, i);
        }
        Assert.False(tube.gameObject.activeSelf);
        Assert.True(tube.StarParticles.activeSelf && tube.NextButton.activeSelf && tube.BaloonParticles.activeSelf);
    }
}
