using UnityEngine;
using Xunit;

// The engine's state is static and shared: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Resets the engine before each test and builds scene objects as a scene would hold them.
/// </summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        EngineHost.Reset();
    }

    protected static T Make<T>(string name = "Object", bool active = true) where T : Component, new()
    {
        var obj = new GameObject(name);
        obj.SetActive(active);
        return obj.AddComponent<T>();
    }

    protected static GameObject Hidden(string name = "Object") => Make<Transform>(name, false).gameObject;
}
