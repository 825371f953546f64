/*
 * Size formatting options that take their limit and decimal count from ApplicationSettings, and
 * their mode and target unit unless the caller supplies them.
 */
using Cysaren.ServerSentinel.Core.Settings;
using Cysaren.Utils;

namespace Cysaren.DataModel
{
  public class SentinelSizeFormattingOptions : SizeFormattingOptions
  {
    /// <summary>
    /// Uses the configured formatting mode and casts the stored target unit setting to SizeUnit.
    /// </summary>
    public SentinelSizeFormattingOptions(object pValue)
      : base(pValue, ApplicationSettings.FormattingMode, ApplicationSettings.FormattedSizeLimit, ApplicationSettings.NumberOfDecimal, (SizeUnit)ApplicationSettings.TargetSizeUnit)
    {
    }

    /// <summary>
    /// An explicit unit forces TargetUnit mode and ignores the configured mode.
    /// </summary>
    public SentinelSizeFormattingOptions(object pValue, SizeUnit pSizeUnit)
      : base(pValue, FormattingMode.TargetUnit, ApplicationSettings.FormattedSizeLimit, ApplicationSettings.NumberOfDecimal, pSizeUnit)
    {
    }
  }
}
