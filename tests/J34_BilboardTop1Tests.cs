/*
 * Tests for BilboardTop1. It shows the top-player names stored in prefs and leaves empty text for
 * keys that are not set. With TurnOff set, it destroys its own object after TurnOffTime seconds.
 */
using Highway_Racer.Scripts;
using UnityEngine;
using Xunit;

public class J34_BilboardTop1Tests : Scene
{
    [Fact]
    public void J34_Billboard_ShowsStoredNames_AndRemovesItselfAfterTurnOffTime()
    {
        PlayerPrefsX.SetString("TopPlayerCurrent1", "Sara");
        PlayerPrefsX.SetString("TopPlayerLast3", "Omid");
        BilboardTop1 board = Make<BilboardTop1>(b => { b.TurnOff = true; b.TurnOffTime = 2f; });
        EngineLoop.Run(1.9f);
        // Current2 has no stored value, so its text is empty.
        Assert.Equal(("Sara", "", "Omid"), (board.Current1.text, board.Current2.text, board.Last3.text));
        // A Unity object converts to false once destroyed, so this checks it still exists at 1.9 s
        // and is gone by 2.1 s.
        Assert.True(board.gameObject);
        EngineLoop.Run(0.2f);
        Assert.False(board.gameObject);
    }

    [Fact]
    public void J34_WithoutTurnOff_Stays()
    {
        // TurnOff keeps its default, so TurnOffTime alone never removes the board.
        BilboardTop1 board = Make<BilboardTop1>(b => b.TurnOffTime = 1f);
        EngineLoop.Run(5f);
        Assert.True(board.gameObject);
    }
}
