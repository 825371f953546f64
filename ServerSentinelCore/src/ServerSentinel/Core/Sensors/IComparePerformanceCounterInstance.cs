/*
 * Sorts counter instance names ordinally, ignoring case; a null or empty name on either side
 * counts as equal to the other.
 */
using System;
using System.Collections.Generic;

namespace Cysaren.ServerSentinel.Core.Sensors
{
  public class IComparePerformanceCounterInstance
    : IComparer<String>
  {
    public int Compare(string x, string y)
    {
      if (String.IsNullOrEmpty(x))
      {
        return 0;
      }

      if (String.IsNullOrEmpty(y))
      {
        return 0;
      }

      return String.Compare(x, y, StringComparison.OrdinalIgnoreCase);
    }
  }
}
