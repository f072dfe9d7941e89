/*
 * Tests for PoliceBlocks. They move the player forward and check which block, if any, sits at each
 * 500-unit boundary. Make gives PoliceBlock four fresh objects, all parked at -1000 first.
 */
using System;
using UnityEngine;
using Xunit;

public class J30_PoliceBlocksTests : Scene
{
    private GameObject car;
    private PoliceBlocks blocks;

    private int BlockAt(float playerZ, float blockZ)
    {
        car.transform.position = new Vector3(0f, 0f, playerZ);
        EngineLoop.Run(0.1f);
        // Returns the index of the block standing at blockZ, or -1 if no block is there.
        return Array.FindIndex(blocks.PoliceBlock, b => b.transform.position.z == blockZ);
    }

    public J30_PoliceBlocksTests()
    {
        car = new GameObject("Car") { tag = "Player" };
        blocks = Make<PoliceBlocks>(b =>
        {
            b.DistanceFromPlayer = 500f;
            b.Part01Distance = 1000f;
            foreach (GameObject g in b.PoliceBlock) g.transform.position = new Vector3(0f, 0f, -1000f);
        });
    }

    [Fact]
    public void J30_OneBlockAtNextBoundary_NewOneOnlyAfterItIsPassed()
    {
        // At 40 no block has been placed yet. At 60 one of the first two blocks stands at 500.
        Assert.Equal(-1, BlockAt(40f, 500f));
        int first = BlockAt(60f, 500f);
        Assert.InRange(first, 0, 1);
        // At 519 no second block is placed at 1000 while the first still stands at 500.
        Assert.Equal(-1, BlockAt(519f, 1000f));
        Assert.Equal(first, BlockAt(519f, 500f));
        // Once the player is at 560, past 500, the next block appears at 1000.
        Assert.InRange(BlockAt(560f, 1000f), 0, 1);
    }

    [Fact]
    public void BeyondPart01Distance_AnyBlockMayBePicked()
    {
        int[] picks = new int[10];
        // Each pick happens 60 past one boundary and looks at the next one, so boundaries 500 to
        // 5000 are covered in turn.
        for (int k = 0; k < picks.Length; k++) picks[k] = BlockAt(k * 500f + 60f, k * 500f + 500f);
        Assert.All(picks[..2], p => Assert.InRange(p, 0, 1));
        // Within Part01Distance only the first two blocks are used. Later, at least one pick
        // reaches index 2 or 3.
        Assert.Contains(picks[2..], p => p >= 2);
    }
}
