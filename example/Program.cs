// The start: scene 0, the main menu, built as Unity would load it, then played through the
// stand-in engine. The player's presses call MainMenu's public methods as its UI Buttons do, and
// after each the run prints what changed.
using System;
using UnityEngine;

class Program
{
    static AudioSource music;

    static void Main()
    {
        var menu = MainMenuScene();
        Player.Run(1f);
        Console.WriteLine($"Started: loading panel shown {menu.loading.activeSelf}, music muted {music.mute}");

        menu.Soundoff();
        Console.WriteLine($"Sound off: muted {music.mute}, sound-off button {menu.SoundOffButton.activeSelf}, music button {menu.MusicButton.activeSelf}");
        menu.SoundOn();
        Console.WriteLine($"Sound on: muted {music.mute}, sound-off button {menu.SoundOffButton.activeSelf}, music button {menu.MusicButton.activeSelf}");

        Player.KeyDown(KeyCode.Escape);
        Player.Frame();
        Console.WriteLine($"Escape: exit panel shown {menu.ExitMenu.activeSelf}");
        menu.ExitPanel();
        Console.WriteLine($"Exit panel closed: shown {menu.ExitMenu.activeSelf}");

        menu.RateUs();
        Console.WriteLine($"Rate us: opened {Player.OpenedURL}");
        menu.MoreFun();
        Console.WriteLine($"More fun: opened {Player.OpenedURL}");

        menu.LevelSelection();
        Player.Frame();
        Console.WriteLine($"Play: scene {Player.Scene} asked for, music kept {music.gameObject.activeInHierarchy}, menu kept {menu.gameObject.activeInHierarchy}");

        // A final scene's Home button brings the player back to scene 0, where the loading panel shows.
        new GameObject("FinalScene").AddComponent<FinalScene>().Home();
        Player.Frame();
        menu = MainMenuScene();
        Player.Run(0.6f);
        Console.WriteLine($"Home: scene {Player.Scene} asked for, loading panel shown {menu.loading.activeSelf}, ad asked for: {DMAD.Instance.Calls[^1]}");
        Player.Run(3f);
        Console.WriteLine($"Loaded: loading panel shown {menu.loading.activeSelf}");
    }

    /// <summary>Scene 0's objects: a camera, the music, and the menu with its buttons and panels.</summary>
    static MainMenu MainMenuScene()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        var bgSound = new GameObject("BgSound");
        music = bgSound.AddComponent<AudioSource>();
        bgSound.AddComponent<MusicControllar>();

        var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        menu.BgSound = bgSound;
        menu.MusicButton = new GameObject("MusicButton");
        menu.SoundOffButton = Hidden("SoundOffButton");
        menu.ExitMenu = Hidden("ExitMenu");
        menu.loading = Hidden("Loading");
        var bar = new GameObject("LoadingBar");
        bar.transform.SetParent(menu.loading.transform);
        bar.transform.localScale = new Vector3(0f, 1f, 1f);
        menu.loading.AddComponent<LoadingScript>();
        return menu;
    }

    static GameObject Hidden(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }
}
