/*
 * Checks that RoadObjectsManager moves an object ahead by its own Distance entry once the player
 * is 20 past it. Its x and y stay the same, and other objects are left alone.
 */
using UnityEngine;
using Xunit;

public class J32_RoadObjectsManagerTests : Scene
{
    [Fact]
    public void J32_ObjectPassedBy20_JumpsAheadByItsOwnDistance()
    {
        GameObject car = new GameObject("Car") { tag = "Player" };
        RoadObjectsManager m = Make<RoadObjectsManager>(r =>
        {
            r.Distance = new[] { 200f, 300f, 400f, 500f };
            // The objects start at z 10, 60, 110 and 160, with x equal to the index and y 1.
            for (int i = 0; i < 4; i++) r.RoadObject[i].transform.position = new Vector3(i, 1f, 50f * i + 10f);
        });
        float Z(int i) => m.RoadObject[i].transform.position.z;
        // The player at 29 is only 19 past object 0, so nothing moves.
        car.transform.position = new Vector3(0f, 0f, 29f);
        EngineLoop.Run(0.1f);
        Assert.Equal(10f, Z(0));
        // At 30, object 0 moves from 10 to 210, using its distance of 200.
        car.transform.position = new Vector3(0f, 0f, 30f);
        EngineLoop.Step();
        Assert.Equal((210f, 60f), (Z(0), Z(1)));
        Assert.Equal((0f, 1f), (m.RoadObject[0].transform.position.x, m.RoadObject[0].transform.position.y));
        // At 80, object 1 moves from 60 to 360, using 300. Object 2 at 110 is still ahead of the
        // player.
        car.transform.position = new Vector3(0f, 0f, 80f);
        EngineLoop.Step();
        Assert.Equal((210f, 360f, 110f), (Z(0), Z(1), Z(2)));
    }
}
