using Xunit;

public class BigWheelAngleTests
{
    [Fact]
    public void SpeedsUpCoastsAndSlowsOntoThePrize()
    {
        // 3 turns onto prize 2 of 8: 1170 degrees, a sixth to speed up, a sixth to slow down.
        BigWheelAngle wheel = new BigWheelAngle(3, 8, 2, 0, false);

        Assert.Equal(0f, wheel.GetAngleAtTime(0), 0.01f);
        Assert.Equal(195f, wheel.GetAngleAtTime(0.26f), 0.1f);
        Assert.Equal(975f, wheel.GetAngleAtTime(0.78f), 0.1f);
        Assert.Equal(1170f, wheel.GetAngleAtTime(1.04f), 0.1f);
        Assert.Equal(1170f, wheel.GetAngleAtTime(5), 0.01f);
        Assert.False(wheel.IsTurnOver(1.03f));
        Assert.True(wheel.IsTurnOver(1.05f));
    }

    [Fact]
    public void ClockwiseRunsDownFromTheStartAngle()
    {
        BigWheelAngle wheel = new BigWheelAngle(3, 8, 2, 90, true);

        Assert.Equal(90f, wheel.GetAngleAtTime(0), 0.01f);
        Assert.Equal(-1170f, wheel.GetAngleAtTime(5), 0.01f);
    }

    [Fact]
    public void AStartPastThePrizeAddsOneTurn()
    {
        // 0.25 - 0.5 of a turn wraps to 0.75, so the wheel ends at 180 + 3.75 * 360.
        BigWheelAngle wheel = new BigWheelAngle(3, 8, 2, 180, false);

        Assert.Equal(1530f, wheel.GetAngleAtTime(5), 0.01f);
    }
}
