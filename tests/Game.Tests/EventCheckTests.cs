using System;
using Xunit;

public class EventCheckTests
{
    [Fact]
    public void SeasonStartIsInclusiveAndEndExclusive()
    {
        DateTime now = DateTime.Now;
        DateTime hour = now.Date.AddHours(now.Hour);
        DateTime next = hour.AddHours(1);
        DateTime last = now.Date.AddDays(-1);

        // A season that starts at this very hour has begun.
        Assert.True(EventCheck.CheckInEventSeason(hour.Year, hour.Month, hour.Day, hour.Hour, next.Year, next.Month, next.Day, next.Hour));
        // A season that ends at this very hour is already over.
        Assert.False(EventCheck.CheckInEventSeason(last.Year, last.Month, last.Day, 0, hour.Year, hour.Month, hour.Day, hour.Hour));
        // Not yet begun.
        Assert.False(EventCheck.CheckInEventSeason(next.Year, next.Month, next.Day, next.Hour, next.Year + 1, 1, 1, 0));
    }
}
