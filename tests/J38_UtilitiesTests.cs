/*
 * Checks that NetworkController returns either "empty" or upper-case hex byte pairs, and that
 * TimeController returns Unix milliseconds between two UTC readings taken around the call.
 */
using System;
using Utils;
using Xunit;

public class J38_UtilitiesTests : Scene
{
    [Fact]
    public void J38_Utilities_MacAddressOrEmpty_AndMillisSince1970()
    {
        Assert.Matches("^(empty|([0-9A-F]{2})+)$", NetworkController.GetMacAddress());
        long before = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        long now = TimeController.CurrentTimeMillis();
        Assert.InRange(now, before, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
    }
}
