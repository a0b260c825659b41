/*
 * Plays the operation-stage tools as a pointer would: anaesthetic, scalpel, blood picker, the two
 * openers, the bone tray steps, the bone tube, stitching and bandage, then the looping effects. A
 * Miss first checks that a tool released away from its target goes back to its rest point.
 * TrayStep and Stitching build setups shared by several tests. Stitch and bandage order is tracked
 * with next, the index of the piece expected next. As in the cleaning tests, each step must end
 * with the tool hidden, StarParticles shown and the next tool at its resting x.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class OperationTests : Play
{
    [Fact]
    public void AnaestheticOnItsPointPlaysThePlungerThenBringsTheScalpel()
    {
        var syringe = Tool<InjectionOperationScript>(2f, -3.92f);
        Show(Kids(syringe.gameObject, 3));
        // The point is hidden with its collider off, so the Miss below shows that missing does not
        // reveal it.
        Box(syringe.InjectionPoint, 0f, 0f, armed: false);
        Miss(syringe);
        At(2f, -3.92f, syringe.gameObject);
        Assert.False(syringe.InjectionPoint.activeSelf);

        Drag(syringe, syringe.InjectionPoint);
        // Dropped on the point at (0, 0), the syringe snaps to (-0.01, -0.04).
        At(-0.01f, -0.04f, syringe.gameObject);
        Run(0.8f);
        Assert.False(syringe.StarParticles.activeSelf);
        // The stars and scalpel appear between 0.8 and 1.1 s after the injection.
        Run(0.3f);
        Assert.True(syringe.StarParticles.activeSelf && syringe.Scalpel.activeSelf);
        Run(0.7f);
        // The syringe leaves to x -7 while the scalpel comes to rest at 2.27.
        Assert.Equal(-7f, X(syringe.gameObject), 3);
        Assert.Equal(2.27f, X(syringe.Scalpel), 3);
    }

    [Fact]
    public void ScalpelOnTheCutMarkCutsThenBringsTheBloodPicker()
    {
        var scalpel = Tool<SclapelScript>(2.27f, -3.54f);
        var animators = new[] { scalpel.gameObject.AddComponent<Animator>(), Box(scalpel.SclapelCut, 0f, 0f).AddComponent<Animator>() };
        animators[0].enabled = animators[1].enabled = false;
        Miss(scalpel);
        At(2.27f, -3.54f, scalpel.gameObject);

        Drag(scalpel, scalpel.SclapelCut);
        // Hitting the cut mark switches on both the scalpel's and the cut's animators.
        Assert.True(animators.All(a => a.enabled));
        Run(3.8f);
        Assert.True(scalpel.SclapelCut.activeSelf);
        // The cut lasts between 3.8 and 4.0 s before the wound after the cut replaces it.
        Run(0.2f);
        Assert.False(scalpel.SclapelCut.activeSelf || scalpel.gameObject.activeSelf);
        Assert.True(scalpel.WoundAfterCut.activeSelf && scalpel.StarParticles.activeSelf);
        Run(0.7f);
        Assert.Equal(2.19f, X(scalpel.RedPicker), 3);
    }

    [Fact]
    public void BloodPickerRubbedOverTheBloodClearsItThenLeaves()
    {
        var picker = Tool<PickerRed>(2.19f, -3.19f);
        // This hidden child of the picker is expected to show once the blood is cleared.
        var done = Go(on: false, parent: picker.gameObject);
        Sprite(Box(picker.BloodEffect, 0f, 0f, armed: false, on: true));
        Bar(picker.Pbar);
        Drag(picker, picker.BloodEffect, 3.4f);
        Assert.True(done.activeSelf);
        Assert.False(picker.Pbar.activeSelf);
        // The range allows an alpha a little below zero after 3.4 s of rubbing.
        Assert.InRange(Alpha(picker.BloodEffect), -0.03f, 0.01f);
        Run(0.7f);
        Assert.False(picker.gameObject.activeSelf);
        Assert.Equal(-7f, X(picker.gameObject), 3);
    }

    [Fact]
    public void OpenersOnTheCutOpenTheWoundThenZoomIntoTheBoneScene()
    {
        var opener = Tool<OpenerScript>(2.2285f, -3.7023f);
        var wound = Box(opener.WoundAfterCut, 0f, 0.5f, on: true);
        var second = Tool<OpnerScript2>(5f, -3.5628f);
        second.gameObject.SetActive(false);
        (opener.Picker2, second.WoundAfterCut) = (second.gameObject, wound);
        // The zoom is read from this camera component.
        var zoom = second.tk2dCam.AddComponent<tk2dCamera>();
        Show(second.Point1);
        Miss(opener);
        At(2.2285f, -3.7023f, opener.gameObject);

        Drag(opener, wound);
        // Dropped on the wound at (0, 0.5), the first opener snaps to (0.21, 0.538).
        At(0.21f, 0.538f, opener.gameObject);
        Run(0.7f);
        Assert.Equal(2.1362f, X(second.gameObject), 3);
        Drag(second, wound);
        Run(0.3f);
        Assert.False(wound.activeSelf);
        // 0.3 s after the second opener reaches the wound, it is replaced by the bone opening and
        // the camera has zoomed in.
        Assert.True(second.BoneOpening.activeSelf && zoom.ZoomFactor > 1f);
        Run(2f);
        Assert.Equal(-1, Player.Scene);
        Run(0.5f);
        // Scene 6 loads between 2.3 and 2.8 s after the zoom check.
        Assert.Equal(6, Player.Scene);
        Assert.Equal(0.86f, X(second.Point1), 3);
        Assert.Equal(-2.11f, X(second.gameObject), 3);
    }

    /// <summary>The tool's children, the empty one shown; the tray off screen, its collider off until a
    /// pick, with a slot for each item; and the items to pick.</summary>
    static GameObject[] TrayStep(Component tool, int children, GameObject tray, params GameObject[] items)
    {
        // Only child 0 of the tool is shown.
        Show(Kids(tool.gameObject, children)[0]);
        // The tray is shown at (-6, -1) with its collider off, and its slots stay hidden until
        // items arrive.
        Box(tray, -6f, -1f, armed: false, on: true);
        Kids(tray, items.Length);
        return Targets(items);
    }

    [Fact]
    public void BonePiecesGoToTheTrayInOrderThenTheTubeComes()
    {
        var tool = Tool<PickerScriptBone>(0.76f, -4.12f);
        var pieces = TrayStep(tool, 2, tool.Tray, tool.BonePiece1, tool.BonePiece2, tool.BonePiece3);
        tool.Tube.transform.position = new Vector3(5f, 0f);
        Run(0.8f);
        Assert.Equal("LogScreen BoneScene Loaded", DMAD.Instance.Calls.Single());
        // After 0.8 s the scene log holds one call and the tool has slid in to x 0.07.
        Assert.Equal(0.07f, X(tool.gameObject), 3);

        foreach (int i in new[] { 1, 0, 1, 2 })
        {
            Carry(tool, tool.Tray, pieces, i);
        }
        Assert.False(tool.gameObject.activeSelf);
        Assert.True(tool.StarParticles.activeSelf);
        Run(0.7f);
        Assert.Equal(0.13f, X(tool.Tube), 3);
    }

    [Fact]
    public void OldBonesGoToTheTrayInOrderThenThePluckerComes()
    {
        var tool = Tool<OldBonePlucker>(0.18f, -4.13f);
        var bones = TrayStep(tool, 4, tool.Tray, tool.OldBone1, tool.OldBone2, tool.OldBone3);
        tool.Plucker.transform.position = new Vector3(5f, 0f);

        // Bone 2 is tried first, out of turn, and must stay.
        foreach (int i in new[] { 2, 0, 1, 2 })
        {
            Carry(tool, tool.Tray, bones, i);
        }
        Assert.False(tool.gameObject.activeSelf);
        Assert.True(tool.StarParticles.activeSelf);
        Run(0.7f);
        Assert.Equal(0.18f, X(tool.Plucker), 3);
        // After 0.7 s the plucker rests at x 0.18 and the tray is back at x -5.
        Assert.Equal(-5f, X(tool.Tray), 3);
    }

    [Fact]
    public void BoneTubeTreatsTheSpotsInOrderThenTheCleanerComes()
    {
        var tube = Tool<TubeBoneScript>(0.13f, -4.15f);
        tube.gameObject.AddComponent<tk2dSprite>();
        Kids(tube.gameObject, 2);
        var spots = Targets(tube.d1, tube.d2, tube.d3, tube.d4).Select(Sprite).ToArray();
        tube.Cleaner.transform.position = new Vector3(5f, 0f);

        // Order 1, 0, 2, 1, 2, 3: spots 1 and 2 are each tried once too early.
        foreach (int i in new[] { 1, 0, 2, 1, 2, 3 })
        {
            Treat(tube, spots, i);
        }
        Assert.False(tube.gameObject.activeSelf);
        Assert.True(tube.StarParticles.activeSelf);
        Run(0.7f);
        Assert.Equal(2.22f, X(tube.Cleaner), 3);
    }

    /// <summary>The stitching scene zoomed in, and its needle with seven stitch children, the first armed.</summary>
    static (StitchScene scene, NeedelScript needle, GameObject[] stitches) Stitching()
    {
        var scene = Wire<StitchScene>(Go());
        // The scene opens zoomed in at 1.5, and the 2.5 s run must bring it back to about 1.
        scene.ZoomCam.AddComponent<tk2dCamera>().ZoomFactor = 1.5f;
        scene.Wound.AddComponent<Animator>().enabled = false;
        scene.Scalpel1.AddComponent<AudioSource>().enabled = false;
        scene.Scalpel2.AddComponent<AudioSource>().enabled = false;
        Show(scene.Point1, scene.Point2, scene.Scalpel1, scene.Scalpel2);
        var needle = Tool<NeedelScript>(5f, -3.53f);
        needle.gameObject.SetActive(false);
        scene.Needel = needle.gameObject;
        // Seven stitches, colliders off except stitch 0, which is shown along with the closed
        // wound.
        var stitches = Kids(needle.WoundS, 7, box: true, armed: false);
        stitches[0].GetComponent<BoxCollider>().enabled = true;
        Show(stitches[0], needle.CloseWound);
        return (scene, needle, stitches);
    }

    [Fact]
    public void StitchingZoomsOutTakesBothClampsThenSewsSixStitchesAndBringsTheBandage()
    {
        var (scene, needle, stitches) = Stitching();
        Run(2.5f);
        Assert.Equal("LogScreen Stitching Scene Loaded", DMAD.Instance.Calls.Single());
        Assert.InRange(scene.ZoomCam.GetComponent<tk2dCamera>().ZoomFactor, 0.99f, 1.006f);
        scene.Button1();
        scene.Button2();
        Assert.True(scene.Scalpel1.GetComponent<AudioSource>().enabled && scene.Scalpel2.GetComponent<AudioSource>().enabled);
        Assert.False(scene.Point1.activeSelf || scene.Point2.activeSelf);
        Run(0.8f);
        // Once both clamps are taken, 0.8 s moves them to exactly x 6 and -6 and brings the needle
        // to 2.03.
        Assert.Equal((6f, -6f), (X(scene.Scalpel1), X(scene.Scalpel2)));
        Assert.True(scene.Wound.GetComponent<Animator>().enabled && scene.StarParticles.activeSelf);
        Assert.Equal(2.03f, X(needle.gameObject), 3);

        int next = 0;
        foreach (int i in new[] { 1, 0, 1, 2, 3, 4, 5 })
        {
            Drag(needle, stitches[i]);
            Run(1.1f);
            // next grows only on an in-turn stitch. For order 1, 0, 1, …, stitch 0 stays shown
            // after the early try, and after stitch 5 only stitch 6 is shown.
            next += i == next ? 1 : 0;
            Assert.Equal(Enumerable.Range(0, 7).Select(k => k == next), stitches.Select(stitch => stitch.activeSelf));
        }
        Assert.False(needle.gameObject.activeSelf || needle.CloseWound.activeSelf);
        Assert.True(needle.StarParticles.activeSelf);
        Run(0.7f);
        Assert.Equal(2.4f, X(needle.Bandage), 3);
    }

    [Fact]
    public void TheNeedleWaitsForBothClamps()
    {
        var (scene, needle, _) = Stitching();
        scene.Button1();
        Run(1f);
        // One clamp alone brings neither the needle nor the stars, even after 1 s.
        Assert.False(needle.gameObject.activeSelf || scene.StarParticles.activeSelf);
        scene.Button2();
        Run(0.1f);
        Assert.True(needle.gameObject.activeSelf);
    }

    [Fact]
    public void BandageWrapsTheLayersInOrderThenShowsTheFinalPanel()
    {
        var bandage = Tool<BandageScript>(2.4f, -3.133f);
        var layers = Kids(bandage.Bandages, 5, box: true, armed: false);
        foreach (var layer in layers)
        {
            // Every layer starts flat, with a y scale of 0.
            layer.transform.localScale = new Vector3(1f, 0f, 1f);
        }
        layers[0].GetComponent<BoxCollider>().enabled = true;
        Show(layers[0]);

        int next = 0;
        foreach (int i in new[] { 1, 0, 1, 2, 3, 4 })
        {
            Drag(bandage, layers[i]);
            Run(1.8f);
            // The final panel stays hidden during the first 1.8 s of each wrap.
            Assert.False(bandage.FinalScene.activeSelf);
            Run(0.2f);
            next += i == next ? 1 : 0;
            // Layers up to next are shown and those before next are at full height. For order 1,
            // 0: the early try leaves only layer 0 shown and flat, and after layer 4 all five are
            // shown and full.
            Assert.Equal(Enumerable.Range(0, 5).Select(k => k <= next), layers.Select(layer => layer.activeSelf));
            Assert.Equal(Enumerable.Range(0, 5).Select(k => k < next), layers.Select(layer => layer.transform.localScale.y > 0.9f));
        }
        Assert.False(bandage.gameObject.activeSelf);
        Assert.True(bandage.StarParticles.activeSelf && bandage.FinalScene.activeSelf && bandage.BalloonParticles.activeSelf);
    }

    [Fact]
    public void LoopingEffectsFadeSwingMoveAndPulse()
    {
        var fade = Go().AddComponent<tk2dSprite>();
        fade.gameObject.AddComponent<FadeinOut>();
        var swing = Go().AddComponent<ItweenEffect>();
        // The drop starts at y 2 and must reach y -4.23 within 0.1 s.
        var drop = Go(0f, 2f).AddComponent<ItweenPosition>();
        var pulse = Go().AddComponent<ScaleUpdown>();
        Run(0.1f);
        Assert.Equal(-4.23f, drop.transform.position.y, 3);

        // After 3 s to settle, 150 frames are sampled.
        Run(3f);
        var seen = new List<(float alpha, float angle, float scale)>();
        for (int i = 0; i < 150; i++)
        {
            Player.Frame();
            // The angle is mapped into -180..180, so a z of 352 gives (532 % 360) - 180 = -8.
            seen.Add((fade.color.a, (swing.transform.eulerAngles.z + 180f) % 360f - 180f, pulse.transform.localScale.x));
        }
        Assert.InRange(seen.Min(s => s.alpha), -0.03f, 0.05f);
        Assert.InRange(seen.Max(s => s.alpha), 0.9f, 1.03f);
        // The swing spans exactly ±8 degrees and the pulse scale spans 0.8 to 1.
        Assert.Equal((-8f, 8f), (seen.Min(s => s.angle), seen.Max(s => s.angle)));
        Assert.Equal((0.8f, 1f), (seen.Min(s => s.scale), seen.Max(s => s.scale)));
    }
}
