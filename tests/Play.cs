using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine, GameManager and DMAD log, with a camera at the origin, and
/// builds its objects as the scene holds them; the pointer then plays them as a player does.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        Player.Reset();
        typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        DMAD.Instance.Calls.Clear();
        new GameObject("Camera").AddComponent<Camera>();
    }

    protected static GameManager Game => GameManager.Instance;

    /// <summary>An object at local (x, y), under parent when given, with a BoxCollider when box is set.</summary>
    protected static GameObject Go(float x = 0f, float y = 0f, bool on = true, bool box = false, GameObject parent = null)
    {
        var g = new GameObject("object");
        g.transform.SetParent(parent?.transform);
        g.transform.localPosition = new Vector3(x, y);
        if (box)
        {
            g.AddComponent<BoxCollider>();
        }
        g.SetActive(on);
        return g;
    }

    /// <summary>n hidden children in order, 2 apart, each with a BoxCollider, armed or not, when box is set.</summary>
    protected static GameObject[] Kids(GameObject parent, int n, bool box = false, bool armed = true)
    {
        var kids = Enumerable.Range(0, n).Select(i => Go(i * 2f - n, 1f, false, box, parent)).ToArray();
        foreach (var collider in kids.Select(k => k.GetComponent<BoxCollider>()).Where(c => c != null))
        {
            collider.enabled = armed;
        }
        return kids;
    }

    /// <summary>Adds the script and wires each public GameObject field to a new hidden object.</summary>
    protected static T Wire<T>(GameObject g) where T : MonoBehaviour, new()
    {
        var script = g.AddComponent<T>();
        foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            var wired = Go(on: false);
            wired.name = field.Name;
            field.SetValue(script, wired);
        }
        return script;
    }

    /// <summary>A tool at (x, y) with a BoxCollider and an AudioSource, its script wired.</summary>
    protected static T Tool<T>(float x, float y) where T : MonoBehaviour, new()
    {
        var g = Go(x, y, box: true);
        g.AddComponent<AudioSource>();
        return Wire<T>(g);
    }

    /// <summary>Puts a wired object at (x, y) with a BoxCollider, armed or not, shown or not.</summary>
    protected static GameObject Box(GameObject g, float x, float y, bool armed = true, bool on = false)
    {
        g.transform.position = new Vector3(x, y);
        g.AddComponent<BoxCollider>().enabled = armed;
        g.SetActive(on);
        return g;
    }

    protected static void Show(params GameObject[] objects)
    {
        foreach (var g in objects)
        {
            g.SetActive(true);
        }
    }

    protected static void Press(GameObject g)
    {
        Player.MouseDown(Camera.main.WorldToScreenPoint(g.transform.position));
        Player.Frame();
    }

    protected static void Move(float x, float y) => Player.MouseMove(Camera.main.WorldToScreenPoint(new Vector3(x, y)));

    protected static void Move(GameObject g) => Move(g.transform.position.x, g.transform.position.y);

    protected static void Release()
    {
        Player.MouseUp();
        Player.Frame();
    }

    protected static void Tap(GameObject g)
    {
        Press(g);
        Release();
    }

    /// <summary>Presses on the tool, moves the pointer over the target, holds for the time, releases.</summary>
    protected static void Drag(Component tool, GameObject target, float seconds = 0.1f)
    {
        Press(tool.gameObject);
        Move(target);
        Run(seconds);
        Release();
    }

    /// <summary>Presses on the tool, moves it away from every target, releases.</summary>
    protected static void Miss(Component tool)
    {
        Press(tool.gameObject);
        Move(6f, -6f);
        Run(0.1f);
        Release();
    }

    /// <summary>Presses on the tool, lets the tray slide in, passes over it empty, takes items[i] to
    /// it, releases; the item goes only in its turn, and the tray's child k shows once item k has gone.</summary>
    protected static void Carry(Component tool, GameObject tray, GameObject[] items, int i)
    {
        bool turn = items.Take(i).All(item => !item.activeSelf);
        Press(tool.gameObject);
        Run(0.7f);
        Move(tray);
        Player.Frame();
        Move(items[i]);
        Player.Frame();
        Move(tray);
        Player.Frame();
        Release();
        Assert.Equal(!turn, items[i].activeSelf);
        Assert.Equal(items.Select(item => !item.activeSelf), items.Select((_, k) => tray.transform.GetChild(k).gameObject.activeSelf));
    }

    /// <summary>Drags the tool onto spots[i] and waits the 3 s it is parked there: in its turn the
    /// spot fades and hides, out of turn it stays as it was.</summary>
    protected static void Treat(Component tool, GameObject[] spots, int i)
    {
        bool turn = spots.Take(i).All(spot => !spot.activeSelf);
        Drag(tool, spots[i]);
        Run(2.8f);
        Assert.True(spots[i].activeSelf);
        Run(0.2f);
        Assert.Equal(!turn, spots[i].activeSelf);
        Assert.InRange(Alpha(spots[i]), turn ? 0.05f : 1f, turn ? 0.15f : 1f);
    }

    protected static void Run(float seconds) => Player.Run(seconds);

    /// <summary>Targets shown at (2i - 2, 2), each with a BoxCollider that the script arms in turn.</summary>
    protected static GameObject[] Targets(params GameObject[] targets)
    {
        for (int i = 0; i < targets.Length; i++)
        {
            Box(targets[i], i * 2f - 2f, 2f, armed: false, on: true);
        }
        return targets;
    }

    /// <summary>A progress bar whose child 0 is the fill.</summary>
    protected static void Bar(GameObject bar) => Go(parent: bar);

    protected static GameObject Sprite(GameObject g)
    {
        g.AddComponent<tk2dSprite>();
        return g;
    }

    protected static void At(float x, float y, GameObject g)
    {
        Assert.Equal(x, g.transform.position.x, 3);
        Assert.Equal(y, g.transform.position.y, 3);
    }

    protected static float X(GameObject g) => g.transform.position.x;

    protected static float Alpha(GameObject g) => g.GetComponent<tk2dSprite>().color.a;

    protected static float Fill(GameObject bar) => bar.transform.GetChild(0).localScale.y;
}
