namespace Cysaren.ServerSentinel.MailLibrary.Sensors
{
  /// <summary>
  /// The IMAP message class
  /// </summary>
  public class ImapMessage
  {
    /// <summary>
    /// Gets or sets the size.
    /// </summary>
    /// <value>The size.</value>
    public decimal Size { get; set; }

    /// <summary>
    /// Gets or sets the UID.
    /// </summary>
    /// <value>The UID.</value>
    public string Uid { get; set; }
  }
}
