/*
 * Tests for PoliceHelicopter. The TutorialLevel pref, the helicopter's start position and speed
 * vary per case. Two helper transforms give the landing rotation (yaw 90) and the flying rotation
 * (pitch 20). The tests then move the helicopter relative to the player at the origin and check
 * chase state, height, speed, drag and rotation.
 */
using UnityEngine;
using Xunit;

public class J29_PoliceHelicopterTests : Scene
{
    private static PoliceHelicopter Build(int level, float y, float z, float speed = 20f)
    {
        // The pref must be set before the helicopter starts, because level 0 gets its own idle
        // behaviour.
        PlayerPrefs.SetInt("TutorialLevel", level);
        new GameObject("Car") { tag = "Player" };
        PoliceHelicopter h = Make<PoliceHelicopter>(c =>
        {
            c.gameObject.AddComponent<Rigidbody>();
            c.transform.position = new Vector3(0f, y, z);
            c.Speed = speed; c.RotateSpeed = 5f; c.DistanceToChaseAgain = 50f; c.DistanceToLand = 30f; c.FlyingHeight = 10f;
            c.helicopterRotate = new GameObject("Land").transform;
            c.helicopterRotate.rotation = Quaternion.Euler(0f, 90f, 0f);
            c.helicopterRotateStart = new GameObject("Fly").transform;
            c.helicopterRotateStart.rotation = Quaternion.Euler(20f, 0f, 0f);
        });
        EngineLoop.Run(0.1f);
        return h;
    }

    private static void At(PoliceHelicopter h, float y, float z)
    {
        h.transform.position = new Vector3(0f, y, z);
        EngineLoop.Step();
    }

    [Fact]
    public void J29_RestartsBehindAtFlyingHeight_ThenLandsAheadWithRisingDrag()
    {
        // Starting 60 behind the player, more than DistanceToChaseAgain of 50, restarts the chase.
        // The helicopter ends up within 2.3 of centre, at FlyingHeight 10, with drag 0.1, pitched
        // 20 and moving forward.
        PoliceHelicopter h = Build(1, 0f, -60f);
        Rigidbody body = h.GetComponent<Rigidbody>();
        Assert.InRange(h.transform.position.x, -2.3f, 2.3f);
        Assert.Equal((10f, 0.1f, true), (h.transform.position.y, body.drag, h.chase));
        Assert.Equal(20f, h.transform.eulerAngles.x, 3);
        Assert.True(body.velocity.z > 0f);
        // At 31 ahead, past DistanceToLand of 30, the chase stops and drag jumps to 2.1.
        At(h, 10f, 31f);
        Assert.Equal((false, 2.1f), (h.chase, body.drag));
        // Drag keeps rising, reaching 4.1 after 0.16 s, while the helicopter descends.
        EngineLoop.Run(0.16f);
        Assert.Equal(4.1f, body.drag, 3);
        Assert.True(h.transform.position.y < 10f);
        EngineLoop.Run(1f);
        Assert.True(h.transform.position.y < 0f);
        // Two values are allowed because the last drag increase may land on either side of the
        // run's end.
        Assert.Contains(body.drag, new[] { 60f, 62f });
        Assert.Equal(90f, h.transform.eulerAngles.y, 0);
    }

    [Theory]
    [InlineData(1005f, 45f)]
    [InlineData(1495f, 45f)]
    [InlineData(1250f, 60f)]
    public void LandedDrag_IsLowerWithin12OfAStretchEnd(float z, float drag)
    {
        // Speed 0 keeps z fixed. At 1005 and 1495, within 12 of the 1000 and 1500 marks, the
        // settled drag is 45. At 1250 it is 60.
        PoliceHelicopter h = Build(1, 0.5f, z, speed: 0f);
        EngineLoop.Run(0.5f);
        Assert.Equal(z, h.transform.position.z);
        Assert.Contains(h.GetComponent<Rigidbody>().drag, new[] { drag, drag + 2f });
    }

    [Fact]
    public void FirstTutorial_IdlesBehind_UntilALandingReArmsTheChaseAtFullSpeed()
    {
        // Tutorial level 0 idles the helicopter at (0, 3, -90) with speed 0.
        PoliceHelicopter h = Build(0, 3f, -60f);
        EngineLoop.Run(0.5f);
        Assert.Equal((0f, 3f, -90f, 0f), (h.transform.position.x, h.transform.position.y, h.transform.position.z, h.Speed));
        // Landing 40 ahead turns the chase off.
        At(h, 3f, 40f);
        Assert.False(h.chase);
        // Back 60 behind, the chase restarts at height 10 with speed restored to Build's 20.
        At(h, 3f, -60f);
        Assert.Equal((10f, 20f, true), (h.transform.position.y, h.Speed, h.chase));
    }
}
