using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Cysaren.DataModel;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.ServerSentinel.Core.Logging;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Utils;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cysaren.ServerSentinel.Model;

using log4net;

using NHibernate;
using NHibernate.Linq;

using Action = Cysaren.ServerSentinel.Core.Actions.Action;

namespace Cysaren.ServerSentinel.Core.Configuration
{
	using Resources = Cysaren.ServerSentinel.Core.Properties.Resources;

	/// <summary>
	/// Provides default objects that make up the basic configuration. E.g. Actions, Sensors, Conditions.
	/// </summary>
	public static class DefaultConfiguration
	{
		/// <summary>
		/// Identifier used to set the setting 'CreatedDefaultMailToAdmin'
		/// </summary>
		private const string cMailToAdminIdentifier = "CreatedDefaultMailToAdmin";

		/// <summary>
		/// An instance of 'ActionSetStatus' that sets the status to 'Warning' when invoked.
		/// </summary>
		private static ActionSetStatus	m_SetStatusWarningAction;

		/// <summary>
		/// An instance of 'ActionSetStatus' that sets the status to 'Error' when invoked.
		/// </summary>
		private static ActionSetStatus	m_SetStatusErrorAction;

		/// <summary>
		/// An instance of 'DiskSensor' to monitor disk space.
		/// </summary>
		private static DiskSensor	m_DiskSensor;

		/// <summary>
		/// An instance of 'ConditionRelation' that checks how much space are allocated.
		/// </summary>
		private static ConditionRelation	m_ConditionSize;

		/// <summary>
		/// An instance of 'ActionNotificationEmail' that sends an e-mail containing status information.
		/// </summary>
		private static ActionNotificationEmail	m_DefaultMailAction;

		/// <summary>
		/// An instance of 'ActionNotificationEmail' that sends a warning by mail if size is below a configured value.
		/// </summary>
		private static ActionNotificationEmail	m_MailActionSizeWarning;

		#region Public Data Members

		/// <summary>
		/// An instance of 'ActionSetStatus' that sets the status to 'Warning' when invoked.
		/// </summary>
		public static ActionSetStatus SetStatusWarningAction
		{
			get
			{
				if( m_SetStatusWarningAction == null )
					m_SetStatusWarningAction = new ActionSetStatus();

				m_SetStatusWarningAction.Description = string.Empty;
				m_SetStatusWarningAction.Name = Resources.DefaultActionWarningName;
				m_SetStatusWarningAction.StatusToSet = SensorStatus.WARNING;

				m_SetStatusWarningAction.NonEditable = true;

				return m_SetStatusWarningAction;
			}
		}

		/// <summary>
		/// An instance of 'ActionSetStatus' that sets the status to 'Error' when invoked.
		/// </summary>
		public static ActionSetStatus SetStatusErrorAction
		{
			get
			{
				if( m_SetStatusErrorAction == null )
				{
					m_SetStatusErrorAction = new ActionSetStatus();
					m_SetStatusErrorAction.Description = string.Empty;
				}

				m_SetStatusErrorAction.Name = Resources.DefaultActionErrorName;
				m_SetStatusErrorAction.StatusToSet = SensorStatus.ERROR;

				m_SetStatusErrorAction.NonEditable = true;

				return m_SetStatusErrorAction;
			}
		}

		/// <summary>
		/// An instance of 'DiskSensor' to monitor the 'SYSTEM' partition.
		/// </summary>
		public static DiskSensor DiskSensor
		{
			get
			{
				if( m_DiskSensor == null )
				{
					m_DiskSensor = new DiskSensor
										{
											Active = true,
											CheckIntervalMillis = 1800000,
											Description = string.Empty,
											Name = Resources.MonitorsTheSystemPartition
										};
					m_DiskSensor.Rules.Add( ConditionSize );

					m_DiskSensor.SetupInitialValues();
				}

				return m_DiskSensor;
			}
		}

		/// <summary>
		/// An instance of 'ConditionRelation' used by 'DiskSensor'.
		/// </summary>
		public static ConditionRelation ConditionSize
		{
			get
			{
				if( m_ConditionSize == null )
				{
					m_ConditionSize = new ConditionRelation
											{
												ConsecutiveMatches = -1,
											};
				}

				m_ConditionSize.PropertyName = DiskSensorData.OnePercentAvailableKey;;
				m_ConditionSize.Operator = ConditionOperator.LESSER_EQUAL;
				m_ConditionSize.Value = RegistrySettings.Default.OnePercentAvailable.ToString();
				m_ConditionSize.Active = true;

				m_ConditionSize.AssociatedActions.Add( MailActionSizeWarning );

				return m_ConditionSize;
			}
			set { m_ConditionSize = value; }
		}

		/// <summary>
		/// Gets an instance of 'ActionNotificationEmail' that sends an e-mail containing status information.
		/// </summary>
		public static ActionNotificationEmail DefaultMailAction
		{
			get
			{
				if( m_DefaultMailAction == null )
				{
					var action = DefaultMailActionAleadyCreated();
					if( action != null )
					{
						m_DefaultMailAction = action as ActionNotificationEmail;
						return m_DefaultMailAction;
					}

					m_DefaultMailAction = new ActionNotificationEmail
											{
												Description = Resources.SendsAnMailToTheAdministrator,
												Name = Resources.MailToAdmin,
												InternalId = RegistrySettings.Default.DefaultMailId	//Id that is fixed for default mailaction
											};

					m_DefaultMailAction.SMTPServer = Settings.Template.SmtpServer;
					m_DefaultMailAction.SMTPPort = Settings.Template.SmtpPort;
					m_DefaultMailAction.SslMode = Settings.Template.SmtpEncryptionMode;
					m_DefaultMailAction.SMTPUsername = Settings.Template.SmtpUsername;
					m_DefaultMailAction.SMTPPassword = Settings.Template.SmtpPassword;
					m_DefaultMailAction.Recipients = Settings.Template.EmailRecipients;
					m_DefaultMailAction.MailFrom = Settings.Template.EmailFrom;
				}

				return m_DefaultMailAction;
			}

			set
			{
				m_DefaultMailAction = value;
			}
		}

		/// <summary>
		/// An instance of 'ActionNotificationEmail' that sends a warning by mail if there is only 1% free space.
		/// </summary>
		public static ActionNotificationEmail MailActionSizeWarning
		{
			get
			{
				if( m_MailActionSizeWarning == null )
				{
					m_MailActionSizeWarning = new ActionNotificationEmail
												{
													Description = Resources.SendMailIfTheSizeIsLesserThan,
													Name = Resources.SizeWarningMail,
													SMTPServer = Settings.Template.SmtpServer,
													SMTPPort = Settings.Template.SmtpPort,
													SslMode = Settings.Template.SmtpEncryptionMode,
													SMTPUsername = Settings.Template.SmtpUsername,
													SMTPPassword = Settings.Template.SmtpPassword,
													Recipients = Settings.Template.EmailRecipients,
													MailFrom = Settings.Template.EmailFrom,
													SubjectTemplate = string.Format( CultureInfo.CurrentCulture, Resources.DefaultMailSubject )
												};
				}

				#region SetupMessage
				string	htmlMessage = Resources.HtmlPrefix;
							htmlMessage += string.Format( CultureInfo.CurrentCulture, Resources.DefaultMail1, '%' + DiskSensorData.OnePercentAvailableKey + '%' + "<br />" );
							htmlMessage += '%' + ActionNotificationEmail.IdentifierSize + '%' + "<br />";
							htmlMessage += Resources.DefaultMail2HTML;
							htmlMessage += '%' + GenericSensorReplacementsForm.DefaultReplacement.CurrentValue + '%' + "<br />";
							htmlMessage += Resources.DefaultMail3HTML;
							htmlMessage += '%' + ActionNotificationEmail.IdentifierThreshold + '%' + "<br />";
							htmlMessage += Resources.DefaultMail4HMTL;
							htmlMessage += Resources.HmtlPostfix;

				string	plainMessage = string.Format( CultureInfo.CurrentCulture, Resources.DefaultMail1, '%' + DiskSensorData.OnePercentAvailableKey + '%' );
							plainMessage += Environment.NewLine;
							plainMessage += Environment.NewLine;
							plainMessage += Resources.DefaultMail2Plain;
							plainMessage += Environment.NewLine;
							plainMessage += Resources.DefaultMail3Plain;
							plainMessage += Environment.NewLine;
							plainMessage += Environment.NewLine;
							plainMessage += Resources.DefaultMail4Plain;
							#endregion SetupMessage

				m_MailActionSizeWarning.MessageTemplate = string.Empty;
				m_MailActionSizeWarning.FixedDefinedMessage = true;
				m_MailActionSizeWarning.HTMLMessage = htmlMessage;
				m_MailActionSizeWarning.Message = plainMessage;
				m_MailActionSizeWarning.MessageTemplate = plainMessage;

				return m_MailActionSizeWarning;
			}
		}
		#endregion Public Data Members

		#region Public Methods

		/// <summary>
		/// Creates the default configuration.  i.e fill the pool of actions with default actions
		/// </summary>
		public static void CreateDefaultConfiguration()
		{
			#region Create Action DefaultMail and SendMailSizeWarning if needed
			DialogResult dresult = DialogResult.None;
			if( string.IsNullOrEmpty( Settings.Template.EmailRecipients ) )
			{
				using( var form = new MailSettingsForm() )
				{
					dresult = form.ShowDialog();
				}
			}

			if( dresult == DialogResult.OK )
			{
				if( ApplicationSettings.NeedMigration )
				{
					AddDefaultAction( ApplicationSettings.ApplicationVersion );
				}

				ConfiguredObjects.Instance.Actions.Add( MailActionSizeWarning );
				if( DefaultMailActionAleadyCreated() == null )
				{
					ConfiguredObjects.Instance.Actions.Add( DefaultMailAction );
				}

				using( var session = WatchConfig.Instance.SessionFactory.OpenSession() )
				using( var transaction = session.BeginTransaction( IsolationLevel.ReadCommitted ) )
				{
					new DatabaseOperationSaveSensor( DiskSensor, ConfiguredObjects.Instance.SensorsDictionary ).PerformOperation( session );
				}

				ConfiguredObjects.Instance.Sensors.Add( DiskSensor );
			}
			#endregion Create Action DefaultMail and SendMailSizeWarning if needed

			if( !ActionAlreadyCreated( SetStatusErrorAction.StatusToSet ) )
			{
				ConfiguredObjects.Instance.Actions.Add( SetStatusErrorAction );
			}

			if( !ActionAlreadyCreated( SetStatusWarningAction.StatusToSet ) )
			{
				ConfiguredObjects.Instance.Actions.Add( SetStatusWarningAction );
			}
		}

		/// <summary>
		/// Adds a new 'ActionNotificationEmail' to the available pool of actions.
		/// </summary>
		/// <param name="pVersion">The version we are upgrading to.</param>
		private static void AddDefaultAction( Version pVersion )
		{
			if( pVersion.Major == 2 && pVersion.Minor == 1 )
			{
				var action = DefaultMailActionAleadyCreated();
				if( action != null )
				{
					DefaultMailAction = action as ActionNotificationEmail;
					return;
				}

				ConfiguredObjects.Instance.Actions.Add( DefaultMailAction );
			}
		}

		/// <summary>
		/// Checks to see if there already exists an 'ActionNotificationEmail'.
		/// </summary>
		public static Action DefaultMailActionAleadyCreated()
		{
			foreach( var action in ConfiguredObjects.Instance.Actions )
			{
				if( action.InternalId == RegistrySettings.Default.DefaultMailId )
				{
					return action;
				}
			}

			return null;
		}

		/// <summary>
		/// Checks to see if there already exists an 'ActionSetStatus'.
		/// </summary>
		private static bool ActionAlreadyCreated( SensorStatus pStatus )
		{
			foreach( var action in ConfiguredObjects.Instance.Actions )
			{
				if( action.GetType().Equals( typeof( ActionSetStatus ) ) )
				{
					if( !action.NonEditable )
					{
						continue;
					}

					if( ( action as ActionSetStatus ).StatusToSet == pStatus )
					{
						return true;
					}
				}
			}

			// At start the model's thread may not have loaded the stored actions into the pool yet
			using( var session = WatchConfig.Instance.SessionFactory.OpenSession() )
			{
				return session.Query<ActionSetStatus>().Any( x => x.NonEditable && x.StatusToSet == pStatus );
			}
		}
	}
	#endregion Public Methods
}
