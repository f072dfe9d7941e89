/*
 * Tests for RCC_PoliceCarAI. Each test places a player-tagged object at z 100, a helicopter object
 * 70 ahead of the player and the police car with its two ray casters. After some engine time, the
 * test reads the gas, brake and steer inputs the AI has written into the car controller. The cases
 * cover respawning behind the player, chasing in the lane, blocking ahead of the player, reacting
 * to traffic on layer 8, slow motion and crashes.
 */
using UnityEngine;
using Xunit;

public class J27_PoliceCarAITests : Scene
{
    private GameObject player, heli;
    private RCC_PoliceCarAI ai;
    /// <summary>
    /// Fetched from the AI's own object on every read, so the assertions always see the controller
    /// the AI drives.
    /// </summary>
    private RCC_CarControllerV3 Car => ai.GetComponent<RCC_CarControllerV3>();
    /// <summary>
    /// Gas, brake and steer in that order, so each assertion compares all three inputs at once.
    /// </summary>
    private (float, float, float) Inputs => (Car.gasInput, Car.brakeInput, Car.steerInput);

    /// <summary>
    /// The player always starts at z 100. A heliY of 0 puts the helicopter on the ground, and
    /// heliActive false disables it before the AI starts.
    /// </summary>
    private void Build(float x, float z, float playerX = 0f, float startFirst = 0f, float rotY = 0f, float heliY = 20f, bool heliActive = true)
    {
        player = new GameObject("Car") { tag = "Player" };
        player.transform.position = new Vector3(playerX, 0f, 100f);
        heli = new GameObject("HelicopterChase1");
        heli.transform.position = new Vector3(0f, heliY, 170f);
        heli.SetActive(heliActive);
        ai = Make<RCC_PoliceCarAI>(p =>
        {
            p.gameObject.AddComponent<Rigidbody>();
            p.gameObject.AddComponent<RCC_CarControllerV3>();
            p.gameObject.AddComponent<AudioSource>();
            p.transform.position = new Vector3(x, 0f, z);
            p.transform.rotation = Quaternion.Euler(0f, rotY, 0f);
            // With distanceToReGen 30 and XToReGen -2, the first test expects a car starting 100
            // behind the player to reappear at x -2 and z 70, which is 100 minus 30.
            p.gas = 1f; p.distanceToReGen = 30f; p.XToReGen = -2f; p.DistanceToStartFirst = startFirst;
            p.SlowTimeScale = 0.5f; p.TimeDuration = 1f;
            // The ray casters are fresh objects from Make. Parenting them with worldPositionStays
            // false lets the local offsets below place them 0.8 to each side and 2 ahead, so they
            // move and turn with the car.
            p.RayCasterLeft.transform.SetParent(p.transform, false);
            p.RayCasterLeft.transform.localPosition = new Vector3(-0.8f, 0f, 2f);
            p.RayCasterRight.transform.SetParent(p.transform, false);
            p.RayCasterRight.transform.localPosition = new Vector3(0.8f, 0f, 2f);
        });
        // 0.12 s lets Start run on the next frame and gives a few updates to set the inputs.
        EngineLoop.Run(0.12f);
    }

    /// <summary>
    /// Moves the car without rebuilding, so the AI keeps its current state.
    /// </summary>
    private void Police(float x, float z) => ai.transform.position = new Vector3(x, 0f, z);

    [Fact]
    public void J27_RespawnsBehindPlayer_ThenChasesAtGasOutsideTheLane()
    {
        Build(0f, 0f, playerX: 1.5f);
        Assert.Equal((-2f, 0f, 70f), (ai.transform.position.x, ai.transform.position.y, ai.transform.position.z));
        Assert.Equal((1f, 0f, 0f), Inputs);
        Assert.Equal(0, ai.gameObject.layer);
    }

    [Theory]
    [InlineData(1f, 95f, 1.5f, 0f, 5f, -0.8f)]
    [InlineData(-1f, 85f, -1f, 1f, 0f, 0.8f)]
    public void LaneChase_BrakesOnlyInTheWindowBehind_SteeringAwayFromPlayerSide(float x, float z, float playerX, float gas, float brake, float steer)
    {
        Build(x, z, playerX);
        Assert.Equal((gas, brake, steer), Inputs);
    }

    [Fact]
    public void BlockMode_StartsAheadOfPlayer_AndHoldsUntilWithinSixUnits()
    {
        // The car is 20 ahead of the player, so block mode starts: no gas, brake 5 and steer -0.8.
        Build(3f, 120f);
        Assert.Equal((0f, 5f, -0.8f), Inputs);
        // The player is 8 behind and still left of the car at x 3, so the block holds unchanged.
        player.transform.position = new Vector3(2.7f, 0f, 112f);
        EngineLoop.Step();
        Assert.Equal((0f, 5f, -0.8f), Inputs);
        // The player moves to x 5, right of the car, and only the steer sign flips.
        player.transform.position = new Vector3(5f, 0f, 112f);
        EngineLoop.Step();
        Assert.Equal((0f, 5f, 0.8f), Inputs);
        // The player is now 5 behind, inside six units, so the car goes back to plain gas.
        player.transform.position = new Vector3(0f, 0f, 115f);
        EngineLoop.Run(0.04f);
        Assert.Equal((1f, 0f, 0f), Inputs);
    }

    [Theory]
    [InlineData(470f, 450f, 20f)]
    [InlineData(120f, 100f, 0f)]
    public void BlockMode_HeldBackNearSegmentEnd_OrWhenAHelicopterLandedAhead(float z, float playerZ, float heliY)
    {
        Build(3f, z, heliY: heliY);
        player.transform.position = new Vector3(0f, 0f, playerZ);
        EngineLoop.Run(0.04f);
        Assert.Equal((1f, 0f, 0f), Inputs);
    }

    [Fact]
    public void WithoutActiveFirstHelicopter_StillChasesInLane_ThenBlocksAhead()
    {
        // The first helicopter is inactive. The lane chase still steers +0.8 and does not brake.
        Build(-1f, 85f, -1f, heliActive: false);
        Assert.Equal((1f, 0f, 0.8f), Inputs);
        Police(3f, 120f);
        EngineLoop.Run(0.04f);
        Assert.Equal((0f, 5f, -0.8f), Inputs);
    }

    [Theory]
    [InlineData(8, 0f, 5f)]
    [InlineData(0, 0f, 0f)]
    [InlineData(8, 180f, 0f)]
    public void TrafficOnLayer8MetByEitherRay_BrakesTowardCentre(int layer, float rotY, float brake)
    {
        // The traffic sits 0.8 right of the car's path and 10 ahead. That is directly ahead of the
        // right ray caster when the car faces +z.
        GameObject traffic = new GameObject("Traffic") { layer = layer };
        traffic.AddComponent<BoxCollider>();
        traffic.transform.position = new Vector3(1.8f, 0f, 80f);
        // With rotY 180 the car and its rays face -z, so the same traffic lies behind the car and
        // causes no braking. Layer 0 traffic also causes no braking.
        Build(1f, 70f, startFirst: 1000f, rotY: rotY);
        EngineLoop.Run(0.2f);
        Assert.Equal((0f, brake, brake > 0f ? -0.8f : 0f), Inputs);
    }

    [Fact]
    public void SlowMotion_WhenLevelJustAhead_LastsScaledDuration_ThenCoolsDown()
    {
        // The car is 0.5 ahead of the player at start.
        Build(0f, 100.5f);
        // Slow motion halves the time scale, lowers the audio pitch to 0.7 and shows the panel.
        Assert.Equal((0.5f, 0.7f, true), (Time.timeScale, ai.GetComponent<AudioSource>().pitch, ai.SlowMotionPanel.activeSelf));
        // Slow motion is still on after 1.5 s and has ended by 2.1 s. Everything then stays at
        // normal speed through about 21 s, and slow motion comes back by about 23 s.
        EngineLoop.Run(1.5f);
        Assert.Equal(0.5f, Time.timeScale);
        EngineLoop.Run(0.6f);
        Assert.Equal((1f, 1f, false), (Time.timeScale, ai.GetComponent<AudioSource>().pitch, ai.SlowMotionPanel.activeSelf));
        EngineLoop.Run(19f);
        Assert.Equal(1f, Time.timeScale);
        EngineLoop.Run(2f);
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void CrashIntoLayer8_FreezesAndBrakes_UntilThirtyBehind_LayerBySide()
    {
        Build(3f, 95f);
        // A collision with an object on the default layer changes nothing.
        ai.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject("Wall") });
        Assert.Equal((1f, 0f, 0f, false), (Car.gasInput, Car.brakeInput, Car.steerInput, ai.GetComponent<Rigidbody>().isKinematic));
        // A layer 8 collision freezes the body as kinematic and brakes with steer -0.8.
        ai.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject("Traffic") { layer = 8 } });
        Assert.Equal((0f, 5f, -0.8f, true), (Car.gasInput, Car.brakeInput, Car.steerInput, ai.GetComponent<Rigidbody>().isKinematic));
        // At 29 behind the player the car stays frozen.
        Police(3f, 71f);
        EngineLoop.Step();
        Assert.True(ai.GetComponent<Rigidbody>().isKinematic);
        // At 31 behind, more than 30, the body is released and the car's layer is 0.
        Police(3f, 69f);
        EngineLoop.Step();
        Assert.False(ai.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, ai.gameObject.layer);
        // Once the car is ahead of the player, its layer becomes 8.
        Police(3f, 101f);
        EngineLoop.Step();
        Assert.Equal(8, ai.gameObject.layer);
    }
}
