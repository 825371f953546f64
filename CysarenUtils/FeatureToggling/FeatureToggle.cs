using System;
using System.Configuration;

namespace Cysaren.FeatureToggling
{
    /// <summary>
    /// Features that are switched on separately.
    /// </summary>
    public enum SentinelFeature
    {
        None,
        SmsOperators,
        Firebird,
    }

    /// <summary>
    /// Feature switches: a feature is on when the application configuration has <c>&lt;add key="Feature.Name" value="true"/&gt;</c>
    /// in appSettings, or the environment variable <c>CYSAREN_FEATURE_NAME</c> is "true" or "1".
    /// </summary>
    public static class FeatureToggle
    {
        public static bool IsEnabled(SentinelFeature pFeature)
        {
            if (pFeature == SentinelFeature.None)
                return true;
            string vValue = null;
            try
            {
                vValue = ConfigurationManager.AppSettings["Feature." + pFeature];
            }
            catch (ConfigurationErrorsException) { }
            if (string.IsNullOrEmpty(vValue))
                vValue = Environment.GetEnvironmentVariable("CYSAREN_FEATURE_" + pFeature.ToString().ToUpperInvariant());
            return vValue != null && (vValue.Trim() == "1" || string.Equals(vValue.Trim(), "true", StringComparison.OrdinalIgnoreCase));
        }
    }
}
