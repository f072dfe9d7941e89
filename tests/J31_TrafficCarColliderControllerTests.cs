/*
 * Checks that TrafficCarColliderController turns its collider off once the player is more than
 * distanceColliderOff ahead of it. The collider is on at exactly that distance and closer.
 */
using UnityEngine;
using Xunit;

public class J31_TrafficCarColliderControllerTests : Scene
{
    [Fact]
    public void J31_ColliderOffBeyondDistanceBehind_OnAtTheLineAndAhead()
    {
        GameObject car = new GameObject("Car") { tag = "Player" };
        TrafficCarColliderController t = Make<TrafficCarColliderController>(c =>
        {
            c.ColliderObject.AddComponent<BoxCollider>().enabled = false;
            c.distanceColliderOff = 15f;
            c.transform.position = new Vector3(0f, 0f, 30f);
        });
        BoxCollider box = t.ColliderObject.GetComponent<BoxCollider>();
        EngineLoop.Run(0.1f);
        Assert.True(box.enabled);
        // The player is 15.5 ahead of the traffic car at 30, which is past the 15 limit.
        car.transform.position = new Vector3(0f, 0f, 45.5f);
        EngineLoop.Step();
        Assert.False(box.enabled);
        // At exactly 15 ahead, the collider is enabled again.
        car.transform.position = new Vector3(0f, 0f, 45f);
        EngineLoop.Step();
        Assert.True(box.enabled);
    }
}
