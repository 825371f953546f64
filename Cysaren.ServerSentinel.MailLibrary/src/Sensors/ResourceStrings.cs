/*
 * Names of the servers in the SMTP sensor's messages, from the library's resources.
 */
namespace Cysaren.ServerSentinel.MailLibrary.Sensors
{
    internal static class ResourceStrings
    {
        public static string ServerName
        {
            get { return Properties.Resources.ServerName; }
        }

        public static string SmtpServerName
        {
            get { return Properties.Resources.SmtpServerName; }
        }
    }
}
