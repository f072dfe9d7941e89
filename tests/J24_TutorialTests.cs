/*
 * Drives the first-drive tutorial with a bare player car and checks each stage. These are the
 * slow-motion start with automatic gas, hints chosen by trigger name, dodging of layer 9
 * obstacles, police and helicopter passes, a steered slow-motion finale and the finish that loads
 * MainMenu. Build wires the car, hints, police car and helicopter, then runs the engine. Hit and
 * MoveZ then feed triggers and positions one step at a time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J24_TutorialTests : Scene
{
    private GameObject car;

    private RCC_CarControllerV3 Input => car.GetComponent<RCC_CarControllerV3>();

    private Tutorial Build(float run = 8f)
    {
        car = new GameObject("Caravan(Clone)") { tag = "Player" };
        car.transform.position = new Vector3(1f, 0f, 1000f);
        car.AddComponent<RCC_CarControllerV3>();
        new GameObject("RayCastLeft").transform.SetParent(car.transform, false);
        new GameObject("RayCastRight").transform.SetParent(car.transform, false);
        car.AddComponent<TutorialTriggers>();
        Tutorial tut = Make<Tutorial>(t =>
        {
            foreach (var f in typeof(Tutorial).GetFields().Where(f => f.Name.StartsWith("Tut") && f.FieldType == typeof(string[])))
                f.SetValue(t, Enumerable.Range(0, 10).Select(i => f.Name[3] + "." + i).ToArray());
            t.Tuts = Enumerable.Range(0, 7).Select(i => new GameObject("T" + i)).ToArray();
            t.HrOptions.AddComponent<HR_OptionsHandler>();
            t.Brake.AddComponent<RCC_UIController>();
            t.PoliceCar.AddComponent<AudioSource>();
            t.PoliceCar.AddComponent<Rigidbody>();
            t.PoliceCar.AddComponent<RCC_CarControllerV3>();
            t.PoliceCar.AddComponent<Tutorial_PoliceCarAI>();
            t.helicopter.AddComponent<PoliceHelicopter>().enabled = false;
            t.helicopter.AddComponent<BoxCollider>();
            t.helicopter.transform.position = new Vector3(50f, 0f, 0f);
            (t.DistanceToCheck, t.DistanceFromBlock, t.FinalTimescale01, t.Tiemscale01Duration, t.FinalTimescale02) = (10f, 20f, 0.5f, 0.2f, 0.1f);
        }, "_RalmevanTutorial");
        EngineLoop.Run(run);
        return tut;
    }

    private GameObject Hit(string name)
    {
        GameObject trigger = new GameObject(name);
        // The trigger is sent as a message rather than through physics. The returned object lets a
        // test check whether the tutorial destroyed it, because a destroyed object compares as
        // false.
        car.SendMessage("OnTriggerEnter", trigger.AddComponent<BoxCollider>());
        EngineLoop.Step();
        return trigger;
    }

    private void MoveZ(GameObject o, float dz)
    {
        // Places the object dz ahead of the car on z, keeping x and y, then steps once.
        o.transform.position = new Vector3(o.transform.position.x, o.transform.position.y, car.transform.position.z + dz);
        EngineLoop.Step();
    }

    [Fact]
    public void J24_FirstDrive_SlowStart_AutoDrive_Hint_AndFinish()
    {
        PlayerPrefs.SetInt("SelectedPlayerCarIndex", 6);
        Tutorial t = Build(1.2f);
        // At 1.2 s, time runs at 0.2 with gas 2 and the start panel up. After 6 s more, time is
        // back to 1.
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Equal(2f, Input.gasInput);
        Assert.True(t.StartPanel.activeSelf);
        EngineLoop.Run(6f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Hit("Tut_01"));
        Assert.Equal(("0.0", "0.1"), (t.Sentence1.text, t.Sentence2.text));
        Assert.True(t.ParisaTutPanel.activeSelf && !t.StartPanel.activeSelf);
        EngineLoop.Run(4.6f);
        Assert.False(t.ParisaTutPanel.activeSelf);
        // A finalTutorial object sets TutorialLevel 1, resets the selected car from 6 to 0 and
        // loads MainMenu.
        new GameObject("End").AddComponent<finalTutorial>();
        EngineLoop.Step();
        Assert.Equal((1, 0, "MainMenu"), (Pref("TutorialLevel"), Pref("SelectedPlayerCarIndex"), SceneManager.GetActiveScene().name));
    }

    /// <summary>
    /// Each trigger shows its own line and is destroyed on use, except HelicopterChase, which is
    /// kept.
    /// </summary>
    [Theory]
    [InlineData("Tut_02", "0.2")]
    [InlineData("Tut_04", "0.4")]
    [InlineData("Tut (1)", "1.0")]
    [InlineData("Fail01", "1.2")]
    [InlineData("Success01", "1.4")]
    [InlineData("Fail02", "1.6")]
    [InlineData("Success02", "1.8")]
    [InlineData("Tut (2)", "2.0")]
    [InlineData("Tut (3)", "3.0")]
    [InlineData("Tut (4)", "4.0")]
    [InlineData("HelicopterChase", "4.2")]
    [InlineData("Tut (5)", "5.0")]
    [InlineData("Tut (6)", "6.0")]
    public void J24_TriggerName_ShowsItsHint_AndIsUsedOnce(string name, string line)
    {
        Tutorial t = Build(1.2f);
        bool kept = Hit(name);
        Assert.Equal(line, t.Sentence1.text);
        Assert.Equal(name == "HelicopterChase", kept);
    }

    [Theory]
    [InlineData("Fail02")]
    [InlineData("Tut (2)")]
    public void J24_PoliceStart_UsesPlayerPositionAfterAutoDriveEnds(string name)
    {
        Tutorial t = Build();
        Hit("Tut_04");
        EngineLoop.Run(4.1f);
        // With the car moved to z 1600 after the auto drive, both triggers must start the police
        // at 1400.
        MoveZ(car, 600f);
        Hit(name);
        Assert.Equal(1400f, t.PoliceCar.GetComponent<Tutorial_PoliceCarAI>().DistanceToStartFirst);
    }

    /// <summary>
    /// A block 5 ahead steers the car to -1 only on layer 9. Once the block is gone, steering
    /// returns to 0.
    /// </summary>
    [Theory]
    [InlineData(9, -1f)]
    [InlineData(8, 0f)]
    public void J24_AutoDrive_DodgesOnlyLayer9(int layer, float steer)
    {
        Build();
        GameObject block = new GameObject("Block") { layer = layer };
        block.AddComponent<BoxCollider>().transform.position = new Vector3(1f, 0f, 1005f);
        EngineLoop.Run(0.2f);
        Assert.Equal(steer, Input.steerInput);
        Object.Destroy(block);
        EngineLoop.Run(1f);
        Assert.Equal(0f, Input.steerInput);
    }

    [Fact]
    public void J24_PolicePasses_HintThenRemoval_SecondHeliPassRemovesHeli()
    {
        Tutorial t = Build();
        RCC_UIController brake = t.Brake.GetComponent<RCC_UIController>();
        // A pass means 5 ahead, then 13 behind. The first pass shows 2.2 and holds the brake for
        // under 0.6 s. The second shows 2.4, makes the police kinematic, moves Tuts[2] to z 1250
        // and disables the police car 1.1 s later.
        MoveZ(t.PoliceCar, 5f);
        MoveZ(t.PoliceCar, -13f);
        Assert.Equal(("2.2", true), (t.Sentence1.text, brake.pressing));
        EngineLoop.Run(0.6f);
        Assert.False(brake.pressing);
        MoveZ(t.PoliceCar, 5f);
        MoveZ(t.PoliceCar, -13f);
        Assert.Equal(("2.4", true, 1250f), (t.Sentence1.text, t.PoliceCar.GetComponent<Rigidbody>().isKinematic, t.Tuts[2].transform.position.z));
        EngineLoop.Run(1.1f);
        Assert.False(t.PoliceCar.activeSelf);
        // A helicopter pass is 11 ahead, then 9 behind. The first changes nothing; the second
        // shows 4.4, moves Tuts[4] to 1250 and disables the helicopter.
        MoveZ(t.helicopter, 11f);
        MoveZ(t.helicopter, -9f);
        EngineLoop.Run(1.1f);
        Assert.Equal(("2.4", true), (t.Sentence1.text, t.helicopter.activeSelf));
        MoveZ(t.helicopter, 11f);
        MoveZ(t.helicopter, -9f);
        Assert.Equal(("4.4", 1250f), (t.Sentence1.text, t.Tuts[4].transform.position.z));
        EngineLoop.Run(1.1f);
        Assert.False(t.helicopter.activeSelf);
    }

    /// <summary>
    /// Tut (7) raises block 3 at z 1150 and hides the options. At 131 ahead, the first steer
    /// depends on x: 1 gives 1, -2 gives -1 and 5 gives -2. After 2 s the final steer, the final
    /// screen and time scale 0.1 follow.
    /// </summary>
    [Theory]
    [InlineData(1f, 1f, -2f)]
    [InlineData(-2f, -1f, 2f)]
    [InlineData(5f, -2f, -2f)]
    public void J24_Finale_SteersOutThenCrashesInSlowMotion(float x, float first, float last)
    {
        Tutorial t = Build();
        car.transform.position = new Vector3(x, 0f, 1000f);
        Hit("Tut (7)");
        Assert.Equal((true, 1150f, false), (t.TutorialBlock3.activeSelf, t.TutorialBlock3.transform.position.z, t.HrOptions.activeSelf));
        MoveZ(car, 131f);
        EngineLoop.Step();
        Assert.Equal(first, Input.steerInput);
        EngineLoop.Run(2f);
        Assert.Equal((last, true, 0.1f), (Input.steerInput, t.FinalScreen.activeSelf, Time.timeScale));
    }

    [Fact]
    public void J24_Finish_NeverMovesTutorialLevelBack()
    {
        // A finish at TutorialLevel 2 keeps the level at 2.
        PlayerPrefs.SetInt("TutorialLevel", 2);
        Make<finalTutorial>();
        EngineLoop.Step();
        Assert.Equal((2, "MainMenu"), (Pref("TutorialLevel"), SceneManager.GetActiveScene().name));
    }

    [Fact]
    public void J24_PoliceCar_HeldBehind_ThenDrives_Blocks_AndSlowsTimeOnce()
    {
        car = new GameObject("Caravan(Clone)");
        car.transform.position = new Vector3(0f, 0f, 400f);
        // With the car at z 400, short of the 500 start distance, the police is held at x 2 and 30
        // behind, at z 370.
        Tutorial_PoliceCarAI p = Make<Tutorial_PoliceCarAI>(a =>
        {
            a.gameObject.AddComponent<RCC_CarControllerV3>();
            a.gameObject.AddComponent<AudioSource>();
            (a.DistanceToStartFirst, a.distanceToReGen, a.XToReGen, a.gas, a.SlowTimeScale, a.TimeDuration) = (500f, 30f, 2f, 1f, 0.5f, 0.5f);
        });
        RCC_CarControllerV3 c = p.GetComponent<RCC_CarControllerV3>();
        EngineLoop.Run(0.3f);
        Assert.Equal(new Vector3(2f, 0f, 370f), p.transform.position);
        // With the car at 600, the police is placed 30 behind at 570. On the next step it drives
        // with gas 1 and steer 0.8.
        MoveZ(car, 200f);
        Assert.Equal(570f, p.transform.position.z);
        EngineLoop.Step();
        Assert.Equal((1f, 0f, 0.8f), (c.gasInput, c.brakeInput, c.steerInput));
        // At 15 ahead of the car it brakes at 5 and steers -0.8. At 0.5 ahead, time slows to 0.5
        // with the panel shown and pitch 0.7, and both are restored within 1.1 s.
        MoveZ(p.gameObject, 15f);
        Assert.Equal((0f, 5f, -0.8f), (c.gasInput, c.brakeInput, c.steerInput));
        MoveZ(p.gameObject, 0.5f);
        Assert.Equal((0.5f, true, 0.7f), (Time.timeScale, p.SlowMotionPanel.activeSelf, p.GetComponent<AudioSource>().pitch));
        EngineLoop.Run(1.1f);
        Assert.Equal((1f, false), (Time.timeScale, p.SlowMotionPanel.activeSelf));
    }
}
