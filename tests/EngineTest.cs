using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static and shared: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Resets the engine before each test, keeps what the scripts print, and builds scene objects.
/// </summary>
public abstract class EngineTest
{
    protected readonly StringWriter Output = new StringWriter();

    protected EngineTest()
    {
        EngineHost.Reset();
        Console.SetOut(Output);
    }

    /// <summary>
    /// An object with the component, each empty public field wired as a scene would: a GameObject
    /// hidden, a UI part or a transform shown.
    /// </summary>
    protected static T Make<T>(string name = "Object") where T : Component, new()
    {
        var component = new GameObject(name).AddComponent<T>();
        foreach (var field in typeof(T).GetFields())
        {
            var type = field.FieldType;
            if (field.GetValue(component) == null)
                field.SetValue(component, type == typeof(GameObject) ? Hidden(field.Name)
                    : type == typeof(Transform) ? new GameObject(field.Name).transform
                    : type == typeof(Text) ? Make<Text>(field.Name)
                    : type == typeof(Image) ? Make<Image>(field.Name)
                    : type == typeof(RawImage) ? Make<RawImage>(field.Name)
                    : type == typeof(Button) ? Make<Button>(field.Name) : null);
        }
        return component;
    }

    protected static GameObject Hidden(string name = "Object")
    {
        var obj = new GameObject(name);
        obj.SetActive(false);
        return obj;
    }

    /// <summary>
    /// A tagged object with a sphere collider, at x on the x axis.
    /// </summary>
    protected static GameObject Body(string tag, float x = 0, bool isTrigger = false, float radius = 0.5f)
    {
        var body = new GameObject(tag) { tag = tag };
        Put(body, x);
        var collider = body.AddComponent<Collider>();
        collider.isTrigger = isTrigger;
        collider.radius = radius;
        return body;
    }

    /// <summary>
    /// The player, tagged and solid, with its inventory, weapons and bases.
    /// </summary>
    protected static InventoryHandler Player()
    {
        var player = Make<InventoryHandler>("Player");
        player.gameObject.tag = "Player";
        player.gameObject.AddComponent<Collider>();
        player.gameObject.AddComponent<HeroCtrl>();
        player.Axe.AddComponent<MeshRenderer>();
        player.craftBtn.AddComponent<Button>();
        player.Base = Row(4);
        player.InvetryButtons = Row(5);
        // Nothing is in range when a level starts.
        player.InRage = null;
        return player;
    }

    protected static void Put(GameObject obj, float x) => obj.transform.position = new Vector3(x, 0, 0);

    /// <summary>
    /// Moves the body to x for one frame, then far away for another.
    /// </summary>
    protected static void Touch(GameObject body, float x)
    {
        Put(body, x);
        EngineHost.Step();
        Put(body, 1000);
        EngineHost.Step();
    }

    protected static GameObject[] Row(int count, bool active = false)
    {
        var row = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            row[i] = Hidden("Row" + i);
            row[i].SetActive(active);
        }
        return row;
    }
}
