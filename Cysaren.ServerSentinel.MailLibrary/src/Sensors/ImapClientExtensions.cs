/*
 * Extends the LumiSoft IMAP client with a helper that fetches the RFC 822 size and UID of messages
 * in the folder currently selected on the client, and returns them as ImapMessage objects. The
 * sequence set is parsed from a resource string. A callback receives each untagged response and
 * fills a local list. The caller must already be connected, logged in, and have selected or
 * examined a folder.
 */
using System.Collections.Generic;
using System.Globalization;
using LumiSoft.Net;
using LumiSoft.Net.IMAP;
using LumiSoft.Net.IMAP.Client;
using Cysaren.ServerSentinel.MailLibrary.Properties;
using log4net;

namespace Cysaren.ServerSentinel.MailLibrary.Sensors
{
  /// <summary>
  /// extension class for ImapClient
  /// </summary>
  public static class ImapClientExtensions
  {
    #region Methodss

    /// <summary>
    /// Gets all messages in actual selected folder.
    /// </summary>
    /// <param name="pImapClient">An already connected ImapClient class.</param>
    public static IEnumerable<ImapMessage> GetMessages(this IMAP_Client pImapClient)
    {
      IMAP_t_SeqSet seqSet = IMAP_t_SeqSet.Parse(Properties.Resources.ImapClientExtensions_GetMessages);
      var messages = new List<ImapMessage>();
      IMAP_t_Fetch_i[] dataItems = {new IMAP_t_Fetch_i_Rfc822Size(), new IMAP_t_Fetch_i_Uid()};
      // The callback fills the list while Fetch runs, and the list is returned after Fetch
      // finishes. Any response that is not a fetch result is only logged as a warning with its
      // type name and adds nothing.
      pImapClient.Fetch(true,
                        seqSet,
                        dataItems,
                        delegate(object sender, EventArgs<IMAP_r_u> eventArgs)
                        {
                          var fetchResult = eventArgs.Value as IMAP_r_u_Fetch;
                          if (fetchResult != null)
                          {
                            messages.Add(new ImapMessage()
                            {
                              Size = fetchResult.Rfc822Size.Size,
                              Uid = fetchResult.UID.UID.ToString(CultureInfo.CurrentCulture)
                            });
                          }
                          else
                          {
                            cLogger.WarnFormat(Properties.Resources.ImapClientExtensions_GetMessages_idle_result__0_, eventArgs.Value.GetType().Name);
                          }
                        });
      return messages;
    }

    #endregion

    #region Logging

    /// <summary>The logger instance for this class.</summary>
    private static readonly ILog cLogger = log4net.LogManager.GetLogger(typeof(ImapClientExtensions));

    #endregion
  }
}
