/*
 * Strings of the mail-flow sensor that the code reads and the generated class does not list; the texts are in MailFlowSensor.resx: the subject prefix of the test mail (Q), the header lines the mail settings ask for (D: no backup, U: no processing, N: generator), the IMAP folder searched (T) and the POP3 capability of STLS (B).
 */
namespace Cysaren.ServerSentinel.MailLibrary.Resources {
    internal partial class MailFlowSensor {
        
        internal static string B {
            get {
                return ResourceManager.GetString("B", resourceCulture);
            }
        }
        
        internal static string D {
            get {
                return ResourceManager.GetString("D", resourceCulture);
            }
        }
        
        internal static string N {
            get {
                return ResourceManager.GetString("N", resourceCulture);
            }
        }
        
        internal static string Q {
            get {
                return ResourceManager.GetString("Q", resourceCulture);
            }
        }
        
        internal static string T {
            get {
                return ResourceManager.GetString("T", resourceCulture);
            }
        }
        
        internal static string U {
            get {
                return ResourceManager.GetString("U", resourceCulture);
            }
        }
    }
}
