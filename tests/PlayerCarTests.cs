/*
 * Checks how the player car sets itself up in each section: which collider is on, whether the body
 * is kinematic, which cubemap the body material uses and which lights show. Load builds only the
 * car in a fresh scene of the given section, and Paint reads the body's shared material.
 */
using UnityEngine;
using Xunit;

public class PlayerCarTests
{
    static GameObject Load(GameSection section)
    {
        TestScene.Begin(section);
        GameObject car = TestScene.Car();
        Host.EndScene();
        return car;
    }

    static Material Paint(GameObject car)
    {
        return Host.Find("car/Prefab/Body").GetComponent<MeshRenderer>().sharedMaterial;
    }

    [Fact]
    public void InTheGarageTheBodyColliderHoldsAKinematicCarWithFrontLightsAndTheGarageCubemap()
    {
        GameObject car = Load(GameSection.MAIN_MENU);
        PlayerCar player = car.GetComponent<PlayerCar>();
        Assert.False(player.DrivingCollider.enabled);
        Assert.True(player.PerfectCollider.enabled);
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        // The cubemaps are told apart by the names TestScene.Car gives them.
        Assert.Equal("garage", Paint(car).GetTexture("_Cube").name);
        Assert.True(TestScene.Lit(car, "Front0") && TestScene.Lit(car, "Front1"));
        Assert.False(TestScene.Lit(car, "Back2") || TestScene.Lit(car, "Back3"));
    }

    [Fact]
    public void InTheCityTheDrivingColliderIsOnWithBackLightsAndTheCityCubemap()
    {
        GameObject car = Load(GameSection.GAME);
        PlayerCar player = car.GetComponent<PlayerCar>();
        Assert.True(player.DrivingCollider.enabled);
        Assert.False(player.PerfectCollider.enabled);
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal("city", Paint(car).GetTexture("_Cube").name);
        Assert.True(TestScene.Lit(car, "Back2") && TestScene.Lit(car, "Back3"));
        Assert.False(TestScene.Lit(car, "Front0"));
    }

    [Fact]
    public void ElsewhereNoLightShows()
    {
        GameObject car = Load(GameSection.NONE);
        // In section NONE every light is off, while the driving collider stays on.
        foreach (Light light in car.GetComponentsInChildren<Light>()) Assert.False(light.enabled);
        Assert.True(car.GetComponent<PlayerCar>().DrivingCollider.enabled);
    }
}
