/*
 * Sorts performance counters by counter name, ignoring case, with an ordinal comparison; if either
 * counter is null, the two count as equal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Cysaren.ServerSentinel.Core.Sensors
{
  public class IComparePerformanceCounter
    : IComparer<PerformanceCounter>
  {
    public int Compare(PerformanceCounter x, PerformanceCounter y)
    {
      if (x == null)
      {
        return 0;
      }

      if (y == null)
      {
        return 0;
      }

      return String.Compare(x.CounterName, y.CounterName, StringComparison.OrdinalIgnoreCase);
    }
  }
}
