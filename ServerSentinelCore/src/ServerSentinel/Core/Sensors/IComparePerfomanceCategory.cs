/*
 * Sorts performance counter categories by name, ignoring case, with an ordinal comparison; if
 * either category is null, the two count as equal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Cysaren.ServerSentinel.Core.Sensors
{
  public class IComparePerfomanceCategory
    : IComparer<PerformanceCounterCategory>
  {
    public int Compare(PerformanceCounterCategory x, PerformanceCounterCategory y)
    {
      if (x == null)
      {
        return 0;
      }

      if (y == null)
      {
        return 0;
      }

      return String.Compare(x.CategoryName, y.CategoryName, StringComparison.OrdinalIgnoreCase);
    }
  }
}
