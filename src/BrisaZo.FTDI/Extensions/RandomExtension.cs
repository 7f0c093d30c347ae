/*
 * Provides random delays used for retry waits and listing pauses.
 */
using System;
using System.Threading;

namespace BrisaZo.FTDI.Extensions;

public static class RandomExtension
{
    public static TimeSpan NextTimeSpan(this Random random, TimeSpan minimumDelay, TimeSpan maximumDelay)
    {
        if (minimumDelay.Ticks > maximumDelay.Ticks)
        {
            throw new ArgumentException(_T.NT("maximumDelay must be grater than minimumDelay"));
        }

        var diff = maximumDelay.Ticks - minimumDelay.Ticks;

        // Picks a value from minimum up to, but not including, maximum. Example: 40 and 60 ms with
        // NextDouble 0.5 gives 50 ms.
        return TimeSpan.FromTicks(minimumDelay.Ticks + (long)(diff * random.NextDouble()));
    }

    public static void Sleep(this Random random, TimeSpan minimumTimeout, TimeSpan maximumTimeout)
    {
        Thread.Sleep(random.NextTimeSpan(minimumTimeout, maximumTimeout));
    }
}
