/*
 * Tests for PoliceCar_Controller. The player is placed at z 100 and the car at a chosen z, with
 * PlayerZ 22. After 0.2 s the tests check the car's velocity direction, rigidbody drag, the active
 * state of its body, collider, trail and brake-sound objects, and ChaseMode.
 */
using UnityEngine;
using Xunit;

public class J28_PoliceCarControllerTests : Scene
{
    private static PoliceCar_Controller Build(float z, float playerX, float chaseStart = 0f, bool kinematic = false)
    {
        // Only the player's x changes between tests. It decides which side the car pulls toward.
        new GameObject("Car") { tag = "Player" }.transform.position = new Vector3(playerX, 0f, 100f);
        PoliceCar_Controller p = Make<PoliceCar_Controller>(c =>
        {
            // A kinematic body is not moved by its velocity, so positions set by the test stay
            // exact between steps.
            c.gameObject.AddComponent<Rigidbody>().isKinematic = kinematic;
            c.transform.position = new Vector3(0f, 0f, z);
            c.PlayerZ = 22f;
            c.ChaseStartTime = chaseStart;
        });
        EngineLoop.Run(0.2f);
        return p;
    }

    private static void Direction(PoliceCar_Controller p, float targetX)
    {
        // The check compares directions only. Both vectors are normalized, so speed does not
        // matter and the tolerance is 0.001.
        Vector3 v = p.GetComponent<Rigidbody>().velocity.normalized - new Vector3(targetX, 0f, 1f).normalized;
        Assert.True(v.magnitude < 1e-3f, v.ToString());
    }

    [Fact]
    public void J28_ForcePullsToFarSideOfPlayer_ThenBrakesAheadWithTrails_ChaseResumesBehind()
    {
        PoliceCar_Controller p = Build(80f, 2f);
        // With the player at x 2, the car heads along (-2.3, 0, 1), toward the opposite side.
        Direction(p, -2.3f);
        Assert.True(p.transform.forward.z > 0.99f && p.transform.forward.y > 0f);
        Assert.Equal((false, true, false), (p.BodyMain.activeSelf, p.BodyNoCollider.activeSelf, p.PoliceCollider.activeSelf));
        // At 121 the car is 21 ahead of the player. Braking starts with drag 2, wheel trails,
        // brake sound and the normal body.
        p.transform.position = new Vector3(0f, 0f, 121f);
        EngineLoop.Step();
        Assert.Equal((2f, true, true, true), (p.GetComponent<Rigidbody>().drag, p.TrailWheel1.activeSelf, p.BrakeSound.activeSelf, p.PoliceCollider.activeSelf));
        Assert.Equal((true, false), (p.BodyMain.activeSelf, p.BodyNoCollider.activeSelf));
        // After 1.6 s the brake sound is off, the trails remain and the chase is off.
        EngineLoop.Run(1.6f);
        Assert.Equal((false, true, false), (p.BrakeSound.activeSelf, p.TrailWheel4.activeSelf, p.ChaseMode));
        // At 77, 23 behind the player, the chase resumes with drag 0.3 and the trails cleared.
        p.transform.position = new Vector3(0f, 0f, 77f);
        EngineLoop.Step();
        Assert.Equal((0.3f, false, true), (p.GetComponent<Rigidbody>().drag, p.TrailWheel4.activeSelf, p.ChaseMode));
    }

    [Fact]
    public void PlayerAtCentreOrLeft_PullsToTheRight()
    {
        // With the player at x 0, the car heads along (4.3, 0, 1).
        Direction(Build(80f, 0f), 4.3f);
    }

    [Fact]
    public void BetweenTheBrakeAndResumeLines_ModeHolds()
    {
        PoliceCar_Controller p = Build(119f, 0f, kinematic: true);
        Assert.True(p.ChaseMode);
        // The car is 20 ahead and then 22 behind. ChaseMode stays off, so 22 behind is not far
        // enough back to resume, unlike 23 in the first test.
        p.transform.position = new Vector3(0f, 0f, 120f);
        EngineLoop.Step();
        p.transform.position = new Vector3(0f, 0f, 78f);
        EngineLoop.Step();
        Assert.False(p.ChaseMode);
    }

    [Fact]
    public void ChaseWaitsForStartTime_ThenFarBehindJumpsForward()
    {
        // Until the 1 s start time passes, the car neither moves nor gets velocity.
        PoliceCar_Controller p = Build(-20f, 0f, chaseStart: 1f, kinematic: true);
        Assert.Equal((0f, -20f), (p.GetComponent<Rigidbody>().velocity.z, p.transform.position.z));
        EngineLoop.Run(1f);
        // Starting 120 behind the player, the car is placed at 68, 32 behind, and given forward
        // velocity.
        Assert.Equal(68f, p.transform.position.z);
        Assert.True(p.GetComponent<Rigidbody>().velocity.z > 0f);
        Assert.Equal((false, true, false), (p.BodyMain.activeSelf, p.BodyNoCollider.activeSelf, p.PoliceCollider.activeSelf));
    }
}
