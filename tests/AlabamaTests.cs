/*
 * Checks that LongBeach returns a time close to now after SanFrancisco, and that a second Dispose
 * call throws nothing.
 */
using System;
using torneTec.Common.Licensing;
using Xunit;

namespace torneTec.Common.Licensing.Tests;

public class AlabamaTests
{
    [Fact]
    public void LongBeachGivesTheTimeThatSanFranciscoStamped()
    {
        using var alabama = new Alabama();
        alabama.SanFrancisco();
        DateTime stamped = alabama.LongBeach();
        // Duration makes the difference non-negative, so the five-second bound holds whether the
        // stamp lies before or after now.
        Assert.InRange((DateTime.Now - stamped).Duration(), TimeSpan.Zero, TimeSpan.FromSeconds(5));
    }

    [Fact]
    public void SecondDisposeDoesNothing()
    {
        var alabama = new Alabama();
        alabama.Dispose();
        alabama.Dispose();
    }
}
