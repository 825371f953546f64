/*
 * Implements an e-mail notification action, mapped by NHibernate attributes as a joined subclass
 * of ActionNotification. Execute renders the subject and body from templates for the triggering
 * sensor and condition, then PerformOperation hands every setting to MailUtils.SendMail. Send
 * failures, socket failures and SMTP authentication rejections come back as failed ActionResults.
 * Settings live in flat properties: SMTP credentials sit in a NetworkCredentials object created on
 * first write, and SslMode is derived from the UseSSL and UseTLS booleans. Recipient lists are
 * separator-delimited strings split on demand, and only the primary list is validated.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel;

using NHibernate.Mapping.Attributes;
using NHibernate.Exceptions;

using LumiSoft.Net.SMTP.Client;
using LumiSoft.Net;


using Cysaren.Forms;
using Cysaren.IO;
using Cysaren.Net;
using Cysaren.Net.LumiSoft;
using Cysaren.Utils;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Net;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.DataModel.Utils;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.actioncontrols;
using Cysaren.DataModel.Editors;


namespace Cysaren.ServerSentinel.Core.Actions
{
	using Resources = Cysaren.ServerSentinel.Core.Properties.Resources;

	/// <summary>
	/// The joined-subclass mapping stores this type's columns in their own table, joined to the
	/// ActionNotification row through the NotificationAction_Id key column.
	/// </summary>
	[SentinelObject(HelpUrl = "Actions_EmailNotification.html"), Serializable, JoinedSubclass(0, ExtendsType = typeof(ActionNotification)), Key(1, Column = "NotificationAction_Id")]
	public class ActionNotificationEmail: ActionNotification, IProvideInitialSetup, IProvideAssistance, IQueuedObjects
	{
		#region Fields

		/// <summary>
		/// These constants are keys for the LocalizedDisplayName and LocalizedDescription
		/// attributes; each description key is the same name with "_Description" appended.
		/// </summary>
		private const string cPropertyHostName = "HostName";
		public const string IdentifierSize = "Size";
		public const string IdentifierThreshold = "Threshold";
		private const string cPropertyRecipients = "Recipients";
		private const string cPropertyRecipientsCC = "RecipientsCC";
		private const string cPropertyRecipientsBcc = "RecipientsBcc";
		private const string cPropertyMailFrom = "MailFrom";
		private const string cPropertyMailSenderName = "MailSender";
		private const string cPropertyDirectSMTPDelivery = "DirectSMTPDelivery";
		private const string cPropertySMTPServer = "SMTPServer";
		private const string cPropertySMTPPort = "SMTPPort";
		private const string cPropertyUseSSL = "UseSSL";
		private const string cPropertyUseTLS = "UseTLS";
		private const string cPropertySslMode = "SslMode";
		private const string cPropertySMTPUsername = "SMTPUsername";
		private const string cPropertySMTPPassword = "SMTPPassword";
		private const string cPropertySubjectTemplate = "SubjectTemplate";
		private const string cPropertyAttachment = "Attachments";
		private const string cPropertyPriority = "Priority";
		private const string cPropertySensivity = "SensitivityEnum";
		/// <summary>
		/// One of the three separators accepted when parsing the Attachments string.
		/// </summary>
		private const string cSeparator = "|";

		/// <summary>
		/// Holds the certificate validation callback. The constructor sets it to
		/// ValidateRemoteCertificate, and PerformOperation passes it to MailUtils.SendMail.
		/// </summary>
		private RemoteCertificateValidationCallback m_CertificateValidationCallback;
		/// <summary>
		/// The rendered subject, which the Subject setter keeps to a single line.
		/// </summary>
		private string m_Subject;
		private string m_Recipients;
		private string m_RecipientsCC;
		private string m_RecipientsBCC;
		private string m_MailFrom;
		private string m_MailSenderName;
		private bool m_DirectSMTPDelivery;
		private string m_HostName;
		private NetworkCredentials m_NetworkCredentials;
		private string m_SMTPServer;
		private bool m_UseSSL;
		private bool m_UseTLS;
		private string m_SubjectTemplate;
		/// <summary>
		/// Created on first read of AttachmentsList, so it is null until then.
		/// </summary>
		private StringCollectionEx m_AttachmentsList;
		/// <summary>
		/// Sensitivity and priority are persisted as plain ints; SensitivityEnum and PriorityEnum
		/// are cast views over them.
		/// </summary>
		private int m_SensitivityInternal;
		private int m_PriorityInternal;

		#endregion

		#region Internal Properties

		/// <summary>
		/// Shared by the three recipient array getters, so semicolons and commas can be mixed in
		/// one list.
		/// </summary>
		internal static readonly char[] cSplitChars = new char[] { ';',',' };

		/// <summary>
		/// Callback method to receive information about the status of the network server certificate.
		/// Default implementation accepts only certificates without policy errors.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		protected virtual RemoteCertificateValidationCallback CertificateValidationCallback
		{
			get 
			{
				return m_CertificateValidationCallback;
			}
			set 
			{
				m_CertificateValidationCallback = value;
			}
		}
		#endregion

#region Properties

		public override string ExecuteDescription
		{
			get
			{
				return Resources.ActionEmail_ExecuteDescription.FormatString(
									new object[] { m_Subject, m_SMTPServer, m_SMTPPort, m_Recipients });
			}
		}


		#region Construction

		[Browsable(false)]
		public virtual string Subject
		{
			get { return m_Subject; }
			set 
			{
				// Only the first line is kept: "Disk full\r\nDetails" becomes "Disk full". A value
				// that begins with a line break gives an empty subject.
				string[] _lines = value.Split(new char[] { '\r', '\n' });
				m_Subject = (_lines.Length > 0) ? _lines[0] : string.Empty;
			}
		}

		/// <summary>
		/// List of recipients separated by ';' (semicolon) or ',' (comma)
		/// </summary>
		[Browsable(false)]
		public virtual string[] RecipientsArray
		{
			get 
			{ 
				if (Recipients != null) 
					return Recipients.Split(cSplitChars, StringSplitOptions.RemoveEmptyEntries); 
				else 
					return new string[0];
			}
		}

		[Browsable(false)]
		public virtual string[] RecipientsCCArray
		{
			get
			{
                if (RecipientsCC != null)
                    return RecipientsCC.Split(cSplitChars, StringSplitOptions.RemoveEmptyEntries);
                else
                    return new string[0];
			}
		}

		[Browsable(false)]
		public virtual string[] RecipientsBccArray
		{
			get
			{
				if (RecipientsBcc != null)
					return RecipientsBcc.Split(cSplitChars, StringSplitOptions.RemoveEmptyEntries);
				else
					return new string[0];
			}
		}
		#endregion

		#region Settings

		/// <summary>
		/// Returns false when Recipients is null or empty, or when any split entry fails
		/// StringUtils.ValidateEmailAddress. CC and BCC are never checked. A string made only of
		/// separators, such as ";;", splits to nothing and passes.
		/// </summary>
		private bool CheckRecipientsField
		{
			get
			{
				bool _res;
				if ((Recipients == null) || (Recipients.Length == 0))
					return false;

				{
					string[] _lines = RecipientsArray;
					for (int i = 0; i < _lines.Length; i++)
					{
						string _mail = _lines[i];
						if (!StringUtils.ValidateEmailAddress(_mail))
						{
							_res = false;
							return _res;
						}
					}
				}
				return true;
			}
		}


		[Browsable(false)]
		public override SettingsStatus SettingsInvalid
		{
			get
			{
				SettingsStatus _res;
				// Starts from the base status and can only lower it to Invalid; it never raises a
				// status the base already reports.
				_res = base.SettingsInvalid;

				if (!CheckRecipientsField)
					_res = SettingsStatus.Invalid;
				return _res;
			}
		}

		[XmlIgnore, Browsable(false)]
		public override IEnumerable<string> SettingsHints
		{
			get
			{
				// Copies the base hints into a new list and appends the mandatory-recipients hint
				// under the same check that SettingsInvalid uses.
				List<string> _res = new List<string>(base.SettingsHints);

				if (!CheckRecipientsField)
					_res.Add(Resources.ActionEmailNotificationRecipientsFieldIsMandatory);

				return _res;
			}
		}

		/// <summary>
		/// List of recipients separated by ';' (semicolon) or ',' (comma)
		/// </summary>
		[
		Property(Length = 1024),
		LocalizedDisplayName(typeof(ActionNotificationEmail), cPropertyRecipients),
		LocalizedDescription(typeof(ActionNotificationEmail), cPropertyRecipients + "_Description"),
		Category("3 ActionNotificationEmail"),
		]
		public virtual string Recipients
		{
			get { return m_Recipients; }
			set 
			{
				// The value is cut to 1024 characters to match the mapped column length. Among
				// these setters, only this one raises OnPropertyChanged.
				m_Recipients = value.Truncate(1024);
				OnPropertyChanged("Recipients");
			}
		}

		[
		Property(Length = 1024),
		LocalizedDisplayName(typeof(ActionNotificationEmail), cPropertyRecipientsCC),
		LocalizedDescription(typeof(ActionNotificationEmail), cPropertyRecipientsCC + "_Description"),
		Category("3 ActionNotificationEmail"),
		]
		public virtual string RecipientsCC
		{
			get { return m_RecipientsCC; }
			set { m_RecipientsCC = value.Truncate(1024); }
		}

		[
		Browsable(false), Property(Length = 1024),
		LocalizedDisplayName(typeof(ActionNotificationEmail), cPropertyRecipientsBcc),
		LocalizedDescription(typeof(ActionNotificationEmail), cPropertyRecipientsBcc + "_Description"),
		Category("3 ActionNotificationEmail")
		]
		public virtual string RecipientsBcc
		{
			get { return m_RecipientsBCC; }
			set { m_RecipientsBCC = value.Truncate(1024); }
		}

		[
		Property(Length = 1024),
		LocalizedDisplayName(typeof(ActionNotificationEmail), cPropertyMailFrom),
		LocalizedDescription(typeof(ActionNotificationEmail), cPropertyMailFrom + "_Description"),
		Category("3 ActionNotificationEmail"),
		]
		public virtual string MailFrom
		{
			get { return m_MailFrom; }
			set { m_MailFrom = value.Truncate(1024); }
		}

		[
		Browsable(false), Property(Length = 1024),
		LocalizedDisplayName(typeof(ActionNotificationEmail), cPropertyMailSenderName),
		LocalizedDescription(typeof(ActionNotificationEmail), cPropertyMailSenderName + "_Description"),
		]
		public virtual string MailSenderName
		{
			get { return m_MailSenderName; }
			set { m_MailSenderName = value.Truncate(1024); }
		}

		[
		Property,
		TypeConverter(typeof(BooleanToStringConverter)),
		LocalizedDisplayName(typeof(ActionNotificationEmail), cPropertyDirectSMTPDelivery),
		LocalizedDescription(typeof(ActionNotificationEmail), cPropertyDirectSMTPDelivery + "_Description"),
		]
		public virtual bool DirectSMTPDelivery
		{
			get { return m_DirectSMTPDelivery; }
			set { m_DirectSMTPDelivery = value; }
		}

		[
		Property(Length = 255),
		LocalizedDisplayName(typeof(ActionNotificationEmail), cPropertyHostName),
		LocalizedDescription(typeof(ActionNotificationEmail), cPropertyHostName + "_Description"),
		]
		public virtual string HostName
		{
			get { return m_HostName; }
			set { m_HostName = value; }
		}

		/// <summary>
		/// Loaded as a lazy proxy with cascade "all", so saving the action also saves its
		/// credentials. It is hidden from the grid and exposed only through SMTPUsername, Password
		/// and SMTPPassword.
		/// </summary>
		[ManyToOne(0, Name = "NetworkCredentials", ClassType = typeof(Cysaren.DataModel.Net.NetworkCredentials), Lazy = Laziness.Proxy, Cascade="all"), Visibility(Visibility.None)]
		[Browsable(false)]
		protected virtual NetworkCredentials NetworkCredentials
		{
			get { return m_NetworkCredentials; }
			set { m_NetworkCredentials = value; }
		}

		[Browsable(false)]
		public virtual bool NetworkCredentialsAssigned
		{
			get
			{
				// Counts as assigned only when the object exists and has a non-empty username; the
				// password is not considered.
				if (m_NetworkCredentials == null)
					return false;
				if (String.IsNullOrEmpty(NetworkCredentials.Username))
					return false;
				return true;
			}
		}

		[
			Property(Column="Host", Length = 255),
			LocalizedDisplayName(typeof(ActionNotificationEmail), cPropertySMTPServer),
			LocalizedDescription(typeof(ActionNotificationEmail), cPropertySMTPServer + "_Description"),
			Category("3 ActionNotificationEmail"),
		]
		public virtual string SMTPServer
		{
			get { return m_SMTPServer; }
			set { m_SMTPServer = value.Truncate(255); }
		}

		/// <summary>
		/// Port 25 is the initial value and matches the DefaultValue(25) attribute.
		/// </summary>
		private int m_SMTPPort = 25;
		[
		Property(0),
		DefaultValue(25),
		LocalizedDisplayName(typeof(ActionNotificationEmail), cPropertySMTPPort),
		LocalizedDescription(typeof(ActionNotificationEmail), cPropertySMTPPort + "_Description"),
		]
		public virtual int SMTPPort
		{
			get { return m_SMTPPort; }
			set { m_SMTPPort = value; }
		}

		[
		Property(0),
		LocalizedDisplayName(typeof(ActionNotificationEmail), cPropertyUseSSL),
		LocalizedDescription(typeof(ActionNotificationEmail), cPropertyUseSSL + "_Description"),
		Browsable(false),
		]
		public virtual bool UseSSL
		{
			get { return m_UseSSL; }
			set { m_UseSSL = value; }
		}

		[
		Property(0),
		Browsable(false),
		LocalizedDisplayName(typeof(ActionNotificationEmail), cPropertyUseTLS),
		LocalizedDescription(typeof(ActionNotificationEmail), cPropertyUseTLS + "_Description"),
		]
		public virtual bool UseTLS
		{
			get { return m_UseTLS; }
			set { m_UseTLS = value; }
		}

		[
		DefaultValue(SslMode.None),
		LocalizedDisplayName(typeof(ActionNotificationEmail), cPropertySslMode),
		LocalizedDescription(typeof(ActionNotificationEmail), cPropertySslMode + "_Description"),
		]
		public virtual SslMode SslMode
		{
			get 
			{ 
				// UseSSL is checked first, so if both flags are true the mode reads as SSL.
				if (UseSSL) return SslMode.SSL;
                if (UseTLS) return SslMode.TLS;
				return SslMode.None;
			}
			set 
			{
				// An unchanged value is ignored. Otherwise both flags are rewritten, so at most
				// one stays true: TLS clears UseSSL, and None clears both.
				if (SslMode == value) return;

				UseSSL = (value == SslMode.SSL);
                UseTLS = (value == SslMode.TLS);
			}
		}

		[
		LocalizedDisplayName(typeof(ActionNotificationEmail), cPropertySMTPUsername),
		LocalizedDescription(typeof(ActionNotificationEmail), cPropertySMTPUsername + "_Description"),
		Category("3 ActionNotificationEmail"),
		]
		public virtual string SMTPUsername
		{
			get 
			{ 
				// Reads return an empty string when no credentials exist.
				if (NetworkCredentials == null) 
					return string.Empty; 
				return NetworkCredentials.Username; 
			}
			set 
			{
				// The first write creates the credentials object even for an empty username; the
				// cascade then persists it with the action.
				if (NetworkCredentials == null)
					NetworkCredentials = new NetworkCredentials();
				NetworkCredentials.Username = value; 
			}
		}

		[
		XmlIgnore,
		LocalizedDisplayName(typeof(ActionNotificationEmail), cPropertySMTPPassword),
		LocalizedDescription(typeof(ActionNotificationEmail), cPropertySMTPPassword + "_Description"),
		Category("3 ActionNotificationEmail"),
		PasswordPropertyText(true),
		]
		public virtual string Password
		{
			get 
			{ 
				if (NetworkCredentials == null) 
					return string.Empty; 
				return NetworkCredentials.Password; 
			}
			set 
			{
				if (NetworkCredentials == null)
					NetworkCredentials = new NetworkCredentials();
				NetworkCredentials.Password = value; 
			}
		}

		/// <summary>
		/// Exposes the encrypted form of the same password. It is public and lacks XmlIgnore, so
		/// XML serialization carries it in place of Password.
		/// </summary>
		[Browsable(false)]
		public virtual string SMTPPassword
		{
			get 
			{ 
				if (NetworkCredentials == null) 
					return string.Empty; 
				return NetworkCredentials.PasswordEncrypted; 
			}
			set 
			{
				if (NetworkCredentials == null)
					NetworkCredentials = new NetworkCredentials();
				NetworkCredentials.PasswordEncrypted = value; 
			}
		}

		#endregion

		#region Message settings

		[
		Property(Length = 1024),
		LocalizedDisplayName(typeof(ActionNotificationEmail), cPropertySubjectTemplate),
		LocalizedDescription(typeof(ActionNotificationEmail), cPropertySubjectTemplate + "_Description"),
		Category("3 ActionNotificationEmail"),
		]
		public virtual string SubjectTemplate
		{
			get { return m_SubjectTemplate; }
			set { m_SubjectTemplate = value.Truncate(1024); }
		}

		
		[
		Property(Type = "StringClob"), 
		LocalizedDisplayName(typeof(ActionNotificationEmail), cPropertyAttachment),
		LocalizedDescription(typeof(ActionNotificationEmail), cPropertyAttachment + "_Description"),
		Category("3 ActionNotificationEmail"),
		]
		public virtual string Attachments
		{
			get 
			{ 
				// The getter joins entries with the first separator, Environment.NewLine. The
				// setter parses with all three, so "a.txt|b.txt;c.txt" becomes three entries and
				// reads back one per line.
				return AttachmentsList.ToString(cAvaibleSeparator[0]); 
			}
			set 
			{
				AttachmentsList = new StringCollectionEx(value, cAvaibleSeparator); 
			}
		}

		private static string[] cAvaibleSeparator = new string[] {
								Environment.NewLine,
								cSeparator,
								";",
							};

		[XmlIgnore, Browsable(false)]
		public virtual StringCollectionEx AttachmentsList
		{
			get 
			{
				// A newly created list gets the same separators that the Attachments setter uses,
				// so both ways of filling it parse alike.
				if (m_AttachmentsList == null)
				{
					m_AttachmentsList = new StringCollectionEx();
					m_AttachmentsList.Separators = cAvaibleSeparator;
				}
				
				return m_AttachmentsList; 
			}
			set { m_AttachmentsList = value; }
		}

		[Browsable(false), Property, XmlIgnore]
		public virtual int Sensitivity
		{
			get { return m_SensitivityInternal; }
			set { m_SensitivityInternal = value; }
		}

		[
		LocalizedDisplayName(typeof(ActionNotificationEmail), cPropertySensivity),
		LocalizedDescription(typeof(ActionNotificationEmail), cPropertySensivity + "_Description"),
		]
		public virtual SensitivityFlag SensitivityEnum
		{
			// Cast directly with no default mapping, so a stored 0 becomes whatever
			// SensitivityFlag value is 0.
			get { return (SensitivityFlag)Sensitivity; }
			set { Sensitivity = (int)value; }
		}
		
		[Browsable(false), Property, XmlIgnore]
		public virtual int Priority
		{
			get { return m_PriorityInternal; }
			set { m_PriorityInternal = value; }
		}

		[
		LocalizedDisplayName(typeof(ActionNotificationEmail), cPropertyPriority),
		LocalizedDescription(typeof(ActionNotificationEmail), cPropertyPriority + "_Description"),
		]
		public virtual PriorityFlag PriorityEnum
		{
			get 
			{
				// A stored 0, meaning priority was never set, reads as Normal. Any other value is
				// cast directly, and the setter stores the enum's own integer value.
				if (Priority == 0)
					return PriorityFlag.Normal;
				return (PriorityFlag)Priority;
			}
			set { Priority = (int)value; }
		}

		#endregion

		#endregion

		public ActionNotificationEmail()
		{
			// Installs the default validation callback; subclasses can replace it through the
			// property or by overriding ValidateRemoteCertificate.
			m_CertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateRemoteCertificate);
		}


		#region MailSend
		protected virtual bool ValidateRemoteCertificate(
			object pSender,
			X509Certificate pCertificate,
			X509Chain pChain,
			SslPolicyErrors pPolicyErrors)
		{
			// A certificate is accepted only when there are no policy errors, so name mismatches,
			// chain errors and missing certificates all fail the connection.
			return pPolicyErrors == SslPolicyErrors.None;
		}

		public virtual void FailureReporting(Exception pExc)
		{
			// An NHibernate GenericADOException is unwrapped to its underlying database exception
			// when the helper finds one, so the report shows the database's own message.
			if (pExc is GenericADOException)
			{
				Exception _adoExc = ADOExceptionHelper.ExtractDbException(pExc);
				if (_adoExc != null)
					pExc = _adoExc;
			}

			ErrorReport.WriteErrorToRegistry(
				String.Format(CultureInfo.CurrentCulture
							, Resources.ActionError
							, this.Name
							, pExc.Message
							)
							, pExc
						);
			logger.ErrorFormat("Error sending mail: {0}; {1}; {2}", this, GetType(), pExc.Message);
		}

		public virtual void PerformOperation()
		{
			// Passes the plain Password rather than SMTPPassword, and passes UseSSL and UseTLS as
			// they stand. Exceptions are not caught here and propagate to Execute.
			MailUtils.SendMail(MailFrom, RecipientsArray, RecipientsCCArray, RecipientsBccArray, Subject, Message, HTMLMessage, AttachmentsList
								, SMTPServer, SMTPPort, SMTPUsername, Password
								, UseSSL, UseTLS, CertificateValidationCallback
								, false, PriorityEnum, SensitivityEnum, DirectSMTPDelivery, HostName
								);
		}

		#endregion

		#region IAction Members

		public override ActionResult Execute(Sensor pSensor, Condition pCondition)
		{
			ActionResult res;
			string _msgStr;

			// The base Execute runs before any template is rendered, and its return value is
			// discarded.
			base.Execute(pSensor, pCondition);

			// initialize the message template
			if (String.IsNullOrEmpty(SubjectTemplate))
				SubjectTemplate = Resources.UserSettingsDefaultNotificationSubject;
			Subject = PrepareTemplate(pSensor, pCondition, SubjectTemplate, this);
			// With a fixed message, Message and HTMLMessage keep whatever values they already
			// hold.
			if (!FixedDefinedMessage)
			{
				_msgStr = PrepareTemplate(pSensor, pCondition, MessageTemplate, this, false);
				
				// just an assumption, is it an HTML message?
				if (_msgStr.StartsWith("<html", StringComparison.OrdinalIgnoreCase))
				{
					HTMLMessage = _msgStr;
					Message = Converting.HTMLToTxt(_msgStr);
				}
				else
				{
					Message = _msgStr;
					// For a plain-text body the template is rendered a second time, with the final
					// argument true, to produce the HTML alternative.
					HTMLMessage = PrepareTemplate(pSensor, pCondition, MessageTemplate, this, true);
				}
			}

			logger.DebugFormat("ActionNotificationEmail: {0}, id= {1} ", this.Name, this.Id);

			try
			{
				// SendMailFailedException, SocketException and an SMTP 535 reply become failed
				// results. Other SMTP replies are rethrown, and any other exception propagates to
				// the caller.
				this.PerformOperation();
			}
			catch (SendMailFailedException _sendMailExc)
			{
				logger.Error("Error sending mail", _sendMailExc);
				ErrorReport.WriteErrorToRegistry("Error sending mail", _sendMailExc);
				res = ActionResult.Failed(_sendMailExc.Message, _sendMailExc);
				return res;
			}
			catch (SocketException _sockExc)
			{
				// Occurs if the configured SMTP connection refuses(tcp connection) the activity e.g. SMTP not enabled
				string _msg = String.Format(CultureInfo.CurrentCulture
											, "{0}{1}{2}"
											, Resources.UnableToConnectToConfiguredMailServer01.FormatString(new object[] { SMTPServer, SMTPPort })
											, Environment.NewLine
											, Resources.PleaseCheckIfTheSettingsOfYourActionAreValidAndIfThe
											);
				logger.Error(_msg);

				ErrorReport.WriteErrorToRegistry(_msg);
				res = ActionResult.Failed(_msg, _sockExc);
				return res;
			}
			catch (SMTP_ClientException _smtpExc)
			{

				// Only the first reply line is examined. 535 is the SMTP reply for rejected
				// authentication credentials.
				if (_smtpExc.ReplyLines[0].ReplyCode == 535)
				{
					string _msg = String.Format(CultureInfo.CurrentCulture
												, "{0}{1}{2}"
												, Resources.TheProvidedAuthenticationCredentialsAreInvalid
												, Environment.NewLine
												, Resources.PleaseCheckIfTheSettingsOfYourActionAreValidAndIfThe
												);
					logger.Error(_msg);

					ErrorReport.WriteErrorToRegistry(_msg);
					res = ActionResult.Failed(_msg, _smtpExc);
				}
				else
					throw;
				return res;
			}

			return ActionResult.Successful();
		}
		#endregion

		#region IUserAssistance Members

		public virtual DialogResult ShowAssistant(IWin32Window pOwner)
		{
			DialogResult res;
			// The assistant form is disposed once its modal dialog closes.
			using (AssistanceFormActionEmail _assist = new AssistanceFormActionEmail())
			{
				res = _assist.ShowDialog(pOwner, this);
			}
			return res;
		}

		#endregion

		#region IProvideInitialSettings Members

		public override void SetupInitialValues()
		{
			// These values go through the property setters: SslMode rewrites both encryption
			// flags, the username and password create the credentials object, and the string
			// setters apply truncation.
			this.SMTPServer = Configuration.Settings.Template.SmtpServer;
			this.SMTPPort = Configuration.Settings.Template.SmtpPort;
			this.SslMode = Configuration.Settings.Template.SmtpEncryptionMode;
			this.SMTPUsername = Configuration.Settings.Template.SmtpUsername;
			this.Password = Configuration.Settings.Template.SmtpPassword;
			this.MailFrom = Configuration.Settings.Template.EmailFrom;
			this.Recipients = Configuration.Settings.Template.EmailRecipients;
			this.SubjectTemplate = Configuration.Settings.Template.NotificationSubjectTemplate;
		}
		#endregion
	}
}
