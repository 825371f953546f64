/*
 * Time formatting options built the same way as the size options, but with time units taken from
 * ApplicationSettings.
 */
using Cysaren.ServerSentinel.Core.Settings;
using Cysaren.Utils;

namespace Cysaren.DataModel
{
  public class SentinelTimeFormattingOptions : TimeFormattingOptions
  {
    /// <summary>
    /// Casts the stored TargetTimeUnit setting to TimeUnit and uses the configured formatting mode.
    /// </summary>
    public SentinelTimeFormattingOptions(object pValue)
      : base(pValue, ApplicationSettings.FormattingMode, ApplicationSettings.FormattedSizeLimit, ApplicationSettings.NumberOfDecimal, (TimeUnit)ApplicationSettings.TargetTimeUnit)
    {
    }

    /// <summary>
    /// Passing an explicit unit always selects TargetUnit mode.
    /// </summary>
    public SentinelTimeFormattingOptions(object pValue, TimeUnit pSizeUnit)
      : base(pValue, FormattingMode.TargetUnit, ApplicationSettings.FormattedSizeLimit, ApplicationSettings.NumberOfDecimal, pSizeUnit)
    {
    }
  }
}
