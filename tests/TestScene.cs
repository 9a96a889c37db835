/*
 * Builds the scenes the tests share. Begin opens a scene with a screen controller set to a section
 * and a tagged main camera. Car adds the player car with its collider boxes, body renderer and
 * four lights, plus the controllers that point at it. Begin must run before Car, and Host.EndScene
 * must follow both. Tests share static fields, singletons, input axes and PlayerPrefs, so the
 * assembly turns off parallel test runs.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Small scenes built with the engine stand-in, joined as the game's scene joins them.
/// </summary>
static class TestScene
{
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        return Host.Create(name, parent, new Vector3(x, y, z));
    }

    public static T Box<T>(string name, GameObject parent, Vector3 at, Vector3 size, bool trigger = false) where T : Collider
    {
        T c = Host.Create(name, parent, at).AddComponent<T>();
        c.size = size;
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>Starts a scene of that section, with fresh PlayerPrefs unless keepPrefs.</summary>
    public static void Begin(GameSection section, bool keepPrefs = false)
    {
        // Clearing PlayerPrefs gives each test a fresh save unless the caller keeps it to read
        // back an earlier save.
        if (!keepPrefs) PlayerPrefs.DeleteAll();
        Host.BeginScene();
        Obj("GameScreen").AddComponent<BaseGameScreenController>().Set("section", section);
        // The camera at (0, 2, -8) is tagged MainCamera so that Camera.main finds it.
        GameObject camera = Obj("Main Camera", null, 0, 2, -8);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
    }

    /// <summary>The player's car with its colliders, body renderer and two front and two back lights.</summary>
    public static GameObject Car()
    {
        GameObject car = Obj("car");
        car.tag = "Player";
        car.AddComponent<Rigidbody>();
        car.AddComponent<SelectedPlayerOrder>();
        car.AddComponent<PlayerCar>().Set("cityCubeMap", new Cubemap { name = "city" }).Set("garageCubeMap", new Cubemap { name = "garage" });
        // Both boxes are 2 by 1.5 by 4.5 and centred 0.75 up, so their bottom rests at y 0.
        Box<MeshCollider>("Collider", car, new Vector3(0, 0.75f, 0), new Vector3(2, 1.5f, 4.5f));
        Box<MeshCollider>("Body", car, new Vector3(0, 0.75f, 0), new Vector3(2, 1.5f, 4.5f));
        Obj("Body", Obj("Prefab", car)).AddComponent<MeshRenderer>();
        for (int i = 0; i < 4; i++)
        {
            // Lights take the loop index in their names, so the front ones are Front0 and Front1
            // and the back ones Back2 and Back3.
            GameObject light = Obj(i < 2 ? "Front" + i : "Back" + i, car);
            light.AddComponent<Light>();
            light.AddComponent<CarLight>().Set("type", i < 2 ? LightType.FRONT : LightType.BACK);
        }
        Obj("GameController").AddComponent<GameController>().Set("player", car);
        Obj("PlayerSelector").AddComponent<CurrentPlayerSelector>().Set("selected", car.GetComponent<SelectedPlayerOrder>());
        return car;
    }

    public static bool Lit(GameObject car, string light)
    {
        // Looks the light up by its path under the car's name.
        return Host.Find(car.name + "/" + light).GetComponent<Light>().enabled;
    }
}
