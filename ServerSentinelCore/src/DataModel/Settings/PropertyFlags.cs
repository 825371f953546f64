using System;

namespace Cysaren.DataModel.Settings
{
  /// <summary>
  /// Flags to set the properties which should be considered
  /// </summary>
  [Flags]
  public enum PropertyFlags
  {
    Active = 1,
    Visible = 2,
    All = -1,
  }
}
