/*
 * Checks the menu-side scripts: main menu sound and exit panel, the loading bar and its ad calls,
 * music kept across scene loads, level locks, and the next and back buttons. Results are read from
 * the Player's recorded scene, opened URL and quit request, and from DMAD.Instance.Calls, the
 * ordered log of ad and screen calls. GameManager is reached through Game and reset before each
 * test. A test that sets Game.Home, Game.level, Game.Cp or Game.replay before wiring a script
 * therefore chooses the state that script starts from.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MainMenuSwapsTheSoundShowsTheExitPanelAndOpensTheLinks()
    {
        var menu = Wire<MainMenu>(Go());
        var music = menu.BgSound.AddComponent<AudioSource>();
        Show(menu.MusicButton);
        // After 0.1 s, start-up has logged exactly one screen call and, with Home at 0, left
        // loading hidden.
        Run(0.1f);
        Assert.Equal("LogScreen Main Menu Scene", DMAD.Instance.Calls.Single());
        Assert.False(menu.loading.activeSelf);

        menu.Soundoff();
        Assert.True(music.mute && menu.SoundOffButton.activeSelf && !menu.MusicButton.activeSelf);
        menu.SoundOn();
        Assert.True(!music.mute && !menu.SoundOffButton.activeSelf && menu.MusicButton.activeSelf);
        // Escape opens the exit panel, and ExitPanel closes it.
        Player.KeyDown(KeyCode.Escape);
        Player.Frame();
        Assert.True(menu.ExitMenu.activeSelf);
        menu.ExitPanel();
        Assert.False(menu.ExitMenu.activeSelf);
        menu.RateUs();
        Assert.Equal(DMAD.Instance.RateUsLink, Player.OpenedURL);
        menu.MoreFun();
        Assert.Equal(DMAD.Instance.MoreFunLink, Player.OpenedURL);
        menu.Exit();
        Assert.True(Player.QuitAsked);
        // Level selection is scene 1.
        menu.LevelSelection();
        Assert.Equal(1, Player.Scene);
    }

    [Fact]
    public void MainMenuShowsLoadingOnlyOnTheWayHomeAndIgnoresEscapeWithoutAnExitPanel()
    {
        Game.Home = 1;
        var menu = Wire<MainMenu>(Go());
        // With no exit panel, Escape must pass without error; loading shows because Home is 1.
        menu.ExitMenu = null;
        Player.KeyDown(KeyCode.Escape);
        Player.Frame();
        Assert.True(menu.loading.activeSelf);
    }

    [Fact]
    public void LoadingBarFillsOverThreeSecondsThenHidesAfterAskingForAnInterstitial()
    {
        var panel = Go();
        var bar = Go(parent: panel);
        // The bar is child 0 of the panel and starts with zero width.
        bar.transform.localScale = new Vector3(0f, 1f, 1f);
        panel.AddComponent<LoadingScript>();
        Run(0.6f);
        // By 0.6 s exactly one interstitial has been asked for.
        Assert.Equal("ShowInterstitial", DMAD.Instance.Calls.Single());
        Run(0.9f);
        // At 1.5 s the bar is about half full, so it fills over 3 s.
        Assert.InRange(bar.transform.localScale.x, 0.4f, 0.6f);
        Run(1.6f);
        // By 3.1 s it is full and the panel has hidden itself.
        Assert.Equal(1f, bar.transform.localScale.x, 3);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void CrossPromotionIsShownOnce()
    {
        Game.Cp = true;
        var loading = Go(on: false);
        Go(parent: loading);
        var script = loading.AddComponent<LoadingScript>();
        Show(loading);
        Run(0.6f);
        // Together with the run, CallAds must log cross promotion once, then one interstitial, and
        // clear Cp.
        script.CallAds();
        Assert.Equal(new[] { "ShowCrossPromotion", "ShowInterstitial" }, DMAD.Instance.Calls);
        Assert.False(Game.Cp);
    }

    [Fact]
    public void MusicOutlivesASceneLoadAndTheNextScenesCopyReplacesIt()
    {
        var older = Go();
        older.AddComponent<MusicControllar>();
        var scenery = Go();
        // Loading scene 1 keeps the music object but removes the other scene object.
        SceneManager.LoadScene(1);
        Player.Frame();
        Assert.True(older.activeInHierarchy);
        Assert.False(scenery.activeInHierarchy);

        var newer = Go().AddComponent<MusicControllar>();
        Player.Frame();
        // A music controller arriving in the next scene leaves itself as the only one and takes
        // the older one out.
        Assert.Equal(new UnityEngine.Object[] { newer }, UnityEngine.Object.FindObjectsOfType(typeof(MusicControllar)));
        Assert.False(older.activeInHierarchy);
    }

    /// <summary>The level menu: 8 locks shown, 8 buttons, each button's child 0 its highlight,
    /// shown for every level but the current one.</summary>
    static (GameObject[] locks, GameObject[] lights, LevelSelection menu) LevelMenu()
    {
        var menu = Wire<LevelSelection>(Go());
        Show(menu.Locks, menu.Buttonz);
        var locks = Kids(menu.Locks, 8);
        var buttons = Kids(menu.Buttonz, 8);
        Show(locks);
        Show(buttons);
        // Each highlight is a new child of its button, shown for every index but Game.level.
        return (locks, buttons.Select((b, i) => Go(parent: b, on: i != Game.level)).ToArray(), menu);
    }

    [Fact]
    public void LevelMenuUnlocksUpToTheCurrentLevelAndOpensOnlyUnlockedScenes()
    {
        Game.level = 2;
        var (locks, lights, menu) = LevelMenu();
        Run(0.1f);
        Assert.Equal("LogScreen Level Selection", DMAD.Instance.Calls[0]);
        // With level 2, locks 0–2 hide and the rest stay shown.
        Assert.Equal(new[] { false, false, false, true, true, true, true, true }, locks.Select(l => l.activeSelf));
        // Start changes the highlights as built: the first two end hidden, and 2 and 3 shown.
        Assert.Equal(new[] { false, false, true, true }, lights.Take(4).Select(l => l.activeSelf));

        // While flags level1 to level7 are false, each of these seven buttons must load nothing
        // and leave Cp and stictch false.
        Action[] locked = { menu.CleaningScene, menu.OperationScene, menu.FinalScene, menu.CheckUp2, menu.CleaningScene2, menu.OperationScene2, menu.FinalScene2 };
        foreach (var button in locked)
        {
            button();
        }
        Assert.Equal(-1, Player.Scene);
        Assert.False(Game.Cp || Game.stictch);

        Game.level1 = Game.level2 = Game.level3 = Game.level4 = Game.level5 = Game.level6 = Game.level7 = true;
        // With every flag set, CheckUp and the seven buttons load scenes 2, 3, 4, 5, 8, 9, 10 and
        // 11, in that order.
        Assert.Equal(new[] { 2, 3, 4, 5, 8, 9, 10, 11 }, locked.Prepend(menu.CheckUp).Select(b => { b(); return Player.Scene; }));
        Assert.True(Game.Cp && Game.stictch);
        // Escape from level selection goes to the main menu, scene 0.
        Player.KeyDown(KeyCode.Escape);
        Player.Frame();
        Assert.Equal(0, Player.Scene);
    }

    [Fact]
    public void LevelMenuInReplayHidesEveryLock()
    {
        Game.replay = true;
        var (_, _, menu) = LevelMenu();
        Run(0.1f);
        Assert.False(menu.Locks.activeSelf);
    }

    [Fact]
    public void NextButtonsUnlockTheNextLevelThatTheLevelMenuThenShows()
    {
        // The host object is inactive; its scripts are used only through the button methods below.
        var scene = Go(on: false);
        var cases = new (Action next, Func<bool> flag, int level)[]
        {
            (scene.AddComponent<MainChekUpScript>().NextButton, () => Game.level1, 1),
            (scene.AddComponent<MainChekUpScript>().CleaningScene2, () => Game.level5, 5),
            (scene.AddComponent<CleaningMain>().NextButton, () => Game.level2, 2),
            (scene.AddComponent<CleaningMain>().OperationScene2, () => Game.level6, 6),
            (scene.AddComponent<StitchScene>().NextButton, () => Game.level3, 3),
            (() => { Game.stictch = true; scene.AddComponent<StitchScene>().NextButton(); }, () => Game.level7, 7),
            (scene.AddComponent<FinalScene>().NextPatient, () => Game.level4, 4),
        };
        foreach (var (next, flag, level) in cases)
        {
            next();
            Assert.True(flag());
            // Each button sets its flag, writes its level to Game.level and loads scene 1.
            Assert.Equal((1, level), (Player.Scene, Game.level));
        }

        Player.Frame();
        // The last case left level 4, so a fresh level menu hides lock 4 but keeps lock 5 shown.
        var (locks, _, _) = LevelMenu();
        Run(0.1f);
        Assert.False(locks[4].activeSelf);
        Assert.True(locks[5].activeSelf);
    }

    [Fact]
    public void BackButtonsUnlockNothingAndTheFinalSceneReplaysOrGoesHome()
    {
        var scene = Go();
        var final = scene.AddComponent<FinalScene>();
        Action[] backs = { scene.AddComponent<MainChekUpScript>().BackButton, scene.AddComponent<CleaningMain>().BackButton, scene.AddComponent<OperationMain>().BackButton, scene.AddComponent<StitchScene>().BackButton, final.backButton };
        foreach (var back in backs)
        {
            back();
            Assert.Equal(1, Player.Scene);
            // Each back button loads scene 1 and leaves every GameManager field equal to a new
            // value of its type.
            Assert.All(typeof(GameManager).GetFields(), f => Assert.Equal(Activator.CreateInstance(f.FieldType), f.GetValue(Game)));
        }

        Game.level = 3;
        final.Replay();
        // Replay resets the level to 0 and sets replay; Home also sets Cp and Home to 1 and loads
        // scene 0.
        Assert.Equal((1, 0, true, false), (Player.Scene, Game.level, Game.replay, Game.Cp));
        Game.level = 3;
        final.Home();
        Assert.Equal((0, 0, true, true, 1), (Player.Scene, Game.level, Game.replay, Game.Cp, Game.Home));
    }
}
