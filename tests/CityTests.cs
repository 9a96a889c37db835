/*
 * Tests city gadgets in small scenes: props that reset after a hit, a manager that hides props,
 * barriers that vanish on a trigger, checkpoint items placed on the ground, a mouse-aimed turret,
 * random prop colours and Bezier curves. Most tests start a GAME scene, add objects and call
 * Host.EndScene, then move objects and step the host before reading state.
 */
using UnityEngine;
using Velnotia;
using Xunit;

public class CityTests
{
    /// <summary>
    /// A unit box at (0, 0.5, z) that reacts to the Player tag and has its own rigidbody, so the
    /// stub physics reports its contacts.
    /// </summary>
    static GameObject Prop(string name, float z)
    {
        GameObject prop = TestScene.Box<MeshCollider>(name, null, new Vector3(0, 0.5f, z), Vector3.one).gameObject;
        prop.AddComponent<MeshRenderer>();
        prop.AddComponent<Rigidbody>();
        prop.AddComponent<RepositionableObject>().Set("tags", new[] { "Player" });
        return prop;
    }

    static GameObject City()
    {
        TestScene.Begin(GameSection.GAME);
        return TestScene.Car();
    }

    static void Look(float yaw) { Camera.main.transform.rotation = Quaternion.Euler(0, yaw, 0); }

    [Fact]
    public void APropHitByAListedTagGoesBackOnceOutOfViewAndFarFromWhatHitIt()
    {
        GameObject car = City();
        GameObject prop = Prop("cone", 20);
        // other has a rigidbody but is not the car, so touching the prop leaves Collisioned false,
        // while the car touching it sets it.
        GameObject other = TestScene.Box<MeshCollider>("other", null, new Vector3(0, 0, 100), Vector3.one).gameObject;
        other.AddComponent<Rigidbody>();
        Host.EndScene();
        Host.Move(other, new Vector3(0, 0.5f, 20));
        Host.Step();
        Assert.False(prop.GetComponent<RepositionableObject>().Collisioned);
        Host.Move(car, new Vector3(0, 0, 20));
        Host.Step();
        Assert.True(prop.GetComponent<RepositionableObject>().Collisioned);
        // Once moved off its start, the prop stays while the car is far but the prop is in view.
        // It also stays when the camera is turned round but the car is only 65 away. Only both
        // together send it back to (0, 0.5, 20), and only once.
        Host.Move(prop, new Vector3(3, 0.5f, 25));
        Host.Move(car, new Vector3(0, 0, 200));
        Host.Step();
        Assert.Equal(new Vector3(3, 0.5f, 25), prop.transform.position);
        Look(180);
        Host.Move(car, new Vector3(0, 0, 90));
        Host.Step();
        Assert.Equal(new Vector3(3, 0.5f, 25), prop.transform.position);
        Host.Move(car, new Vector3(0, 0, 200));
        Host.Step();
        Assert.Equal(new Vector3(0, 0.5f, 20), prop.transform.position);
        Assert.Equal(1, prop.GetComponent<RepositionableObject>().RespositionedTimes);
    }

    [Fact]
    public void TheManagerHidesPropsFarFromTheCarOrOffScreen()
    {
        GameObject car = City();
        GameObject near = Prop("near", -20), seen = Prop("seen", 200), far = Prop("far", 400), behind = Prop("behind", -200), hit = Prop("hit", -150);
        // hit gets a distanceToReset of 1000 and is run into by the car at z -150 before the car
        // returns to the origin.
        hit.GetComponent<RepositionableObject>().Set("distanceToReset", 1000);
        TestScene.Obj("manager").AddComponent<InteractiveObjectsManager>();
        Host.EndScene();
        Host.Move(car, new Vector3(0, 0, -150));
        Host.Step();
        Host.Move(car, Vector3.zero);
        Host.Step();
        // near (20 behind), seen (200 ahead) and hit stay active, while far (400 ahead) and behind
        // (200 back) are switched off. hit is also left unrendered.
        Assert.True(near.activeSelf && seen.activeSelf && hit.activeSelf);
        Assert.False(far.activeSelf || behind.activeSelf);
        Assert.False(hit.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void BarriersVanishWhenThePlayersCarEntersTheTrigger()
    {
        GameObject car = City();
        GameObject group = TestScene.Box<MeshCollider>("group", null, new Vector3(0, 1, 50), new Vector3(20, 2, 1), true).gameObject;
        GameObject b1 = TestScene.Obj("b1", group), b2 = TestScene.Obj("b2", group);
        group.AddComponent<HiddenBarrierGroup>().Set("barrierToHidden", new[] { b1, b2 });
        // The npc's collider is a child of its rigidbody, so the contact also reaches the parent,
        // yet only the car hides the barriers.
        GameObject parent = TestScene.Obj("npc", null, 0, 0, 90);
        parent.AddComponent<Rigidbody>();
        TestScene.Box<MeshCollider>("body", parent, Vector3.zero, Vector3.one);
        Host.EndScene();
        Host.Move(parent, new Vector3(0, 0, 50));
        Host.Step();
        Assert.True(b1.activeSelf && b2.activeSelf);
        Host.Move(car, new Vector3(0, 0, 50));
        Host.Step();
        Assert.False(b1.activeSelf || b2.activeSelf);
    }

    [Fact]
    public void CheckpointItemsSitHalfAMetreAboveTheGroundUnderThem()
    {
        TestScene.Begin(GameSection.GAME);
        // The ground's top is at y 0 over x and z from -5 to 5, so over lands 0.5 above it, while
        // off, at x 50, keeps its place.
        TestScene.Box<MeshCollider>("ground", null, new Vector3(0, -0.5f, 0), new Vector3(10, 1, 10));
        CheckPointItem over = TestScene.Obj("over", null, 1, 5, 1).AddComponent<CheckPointItem>();
        CheckPointItem off = TestScene.Obj("off", null, 50, 5, 0).AddComponent<CheckPointItem>();
        Host.EndScene();
        over.AlignToTerrain();
        off.AlignToTerrain();
        Assert.Equal(new Vector3(1, 0.5f, 1), over.transform.position);
        Assert.Equal(new Vector3(50, 5, 0), off.transform.position);
        // With nothing under it, off cast with 2 and 0 still drops 1.5 to y 3.5, while over, cast
        // with 0 and 2, stays put.
        off.CastToCollider(new Vector3(50, 5, 0), Vector3.down, 2, 0);
        Assert.Equal(new Vector3(50, 3.5f, 0), off.transform.position);
        over.transform.position = new Vector3(1, 5, 1);
        over.CastToCollider(over.transform.position, Vector3.down, 0, 2);
        Assert.Equal(new Vector3(1, 5, 1), over.transform.position);
    }

    [Fact]
    public void TheTurretTurnsAtMostThreeSixtyDegreesASecondAndFiresAlongItsGun()
    {
        TestScene.Begin(GameSection.GAME);
        GameObject prefabs = TestScene.Obj("prefabs");
        // The inactive parent keeps the Bullet template idle, while the fired clone is found by
        // its (Clone) name and must move along Vector3.back.
        prefabs.SetActive(false);
        Bullet bullet = TestScene.Obj("Bullet", prefabs).AddComponent<Bullet>();
        GameObject turret = TestScene.Obj("turret", null, 0, 0, 12);
        turret.AddComponent<Turret>().Set("bulletPrefab", bullet).Set("gun", TestScene.Obj("gun", turret, 0, 0.5f, 1).transform);
        Host.EndScene();
        Input.SetMousePosition(400, 100);
        Host.Step();
        // One step is 0.02 s, so at 360° a second the first turn is 7.2°, and one more second is
        // enough to face straight back.
        Assert.Equal(7.2f, Quaternion.Angle(Quaternion.identity, turret.transform.rotation), 1);
        Host.Step(1);
        Assert.True(Vector3.Distance(Vector3.back, turret.transform.forward) < 1e-3f);
        Input.Click();
        Host.Step();
        GameObject shot = Host.Find("Bullet(Clone)");
        Assert.True(shot.activeInHierarchy);
        Vector3 fired = shot.transform.position;
        Host.Step(0.5f);
        Assert.True(Vector3.Distance(Vector3.back, (shot.transform.position - fired).normalized) < 1e-3f);
    }

    [Fact]
    public void RandomColouredPropsTakeTheirOwnColour()
    {
        TestScene.Begin(GameSection.GAME);
        GameObject a = TestScene.Obj("a"), b = TestScene.Obj("b");
        foreach (GameObject g in new[] { a, b }) { g.AddComponent<MeshRenderer>(); g.AddComponent<RandomMeshColor>(); }
        Host.EndScene();
        // White is the stub material's default, so each prop must get its own non-white colour.
        Assert.NotEqual(a.GetComponent<MeshRenderer>().sharedMaterial.color, b.GetComponent<MeshRenderer>().sharedMaterial.color);
        Assert.NotEqual(Color.white, a.GetComponent<MeshRenderer>().sharedMaterial.color);
    }

    [Fact]
    public void BezierCurvesGivePointsVelocitiesAndSplinesGrowByAddedCurves()
    {
        Host.BeginScene();
        BezierCurve curve = TestScene.Obj("curve", null, 10, 0, 0).AddComponent<BezierCurve>();
        curve.points = new[] { Vector3.zero, new Vector3(0, 3, 0), new Vector3(3, 3, 0), new Vector3(3, 0, 0) };
        // At t = 0.5 the point is (P0 + 3P1 + 3P2 + P3)/8 = (1.5, 2.25, 0) plus the curve's x of
        // 10. t = 2 gives the same end point as t = 1. The velocity at 0 is 3(P1 − P0) = (0, 9,
        // 0), with no position offset.
        Assert.Equal(new Vector3(11.5f, 2.25f, 0), curve.GetPoint(0.5f));
        Assert.Equal(new Vector3(13, 0, 0), curve.GetPoint(2));
        Assert.Equal(new Vector3(0, 9, 0), curve.GetVelocity(0));
        Assert.Equal(Vector3.up, curve.GetDirection(0));
        BezierSpline spline = TestScene.Obj("spline").AddComponent<BezierSpline>();
        spline.Reset();
        Assert.Equal(1, spline.CurveCount);
        spline.AddCurve();
        Assert.Equal(2, spline.CurveCount);
        Assert.Equal(new[] { 5f, 6f, 7f }, new[] { spline.points[4].x, spline.points[5].x, spline.points[6].x });
    }
}
