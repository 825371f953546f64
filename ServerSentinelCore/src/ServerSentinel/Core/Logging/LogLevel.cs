namespace Cysaren.ServerSentinel.Core.Logging
{
    /// <summary>
    /// The log levels of the settings, turned into log4net levels by <see cref="Extensions.AsLog4NetLevel"/>.
    /// </summary>
    public enum LogLevel
    {
        Off,
        Fatal,
        Error,
        Warn,
        Info,
        Debug,
        All,
    }
}
