using System;
using log4net;
using Cysaren.ServerSentinel.Core.Sensors;
using NHibernate.Mapping.Attributes;
using System.Xml.Serialization;
using System.ComponentModel;
using Cysaren.Forms;
using Cysaren.ExtensionMethods;
using Cysaren.Utils;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Interfaces;
using System.Drawing.Design;
using Cysaren.DataModel.Editors.Grid;

namespace Cysaren.ServerSentinel.Core.Actions
{
	/// <summary>
	/// Baseclass which any action can inherit from 
	/// that wants to send a Notification of some sort.
	/// </summary>
	[KeyAttribute(1, Column = "Action_Id")]
	[Serializable]
	[JoinedSubclassAttribute(0, ExtendsType = typeof(Action))]
	[Visibility(Visibility.None)]
	public abstract class ActionNotification : Action, IProvideInitialSetup
	{
		internal static readonly ILog logger = LogManager.GetLogger(typeof(ActionNotification));
		
		#region Const-declarations
		
		private const string 														cPropertyMessageTemplate = "MessageTemplate";

		#endregion

		#region constructors and destructor...

		/// <summary>
		/// protected constructor needed for serialization
		/// </summary>
        protected ActionNotification()
		{
			
		}

		#endregion

		#region Members...

		private bool 																m_FixedDefinedMessage;
		private string 																m_MessageTemplate = Core.Resources.ActionNotificationNetSend.MessageBoxHeader;

		#endregion

		#region Properties
		
		/// <summary>
		/// Gets or sets the message text to be 
		/// send to the recipient.
		/// </summary>
		[EditorAttribute(typeof(UITextBoxEditor), typeof(UITypeEditor)), 
		NHibernate.Mapping.Attributes.PropertyAttribute(Length = 3999),
		Category("2 ActionNotification"), 
		LocalizedDescription(typeof(ActionNotification), cPropertyMessageTemplate + "_Description"),
		LocalizedDisplayName(typeof(ActionNotification), cPropertyMessageTemplate),
		TypeConverter(typeof(MultilineStringConverter))]
		public virtual string 														MessageTemplate 
		{ 
			get{ return m_MessageTemplate; } 
			set{ m_MessageTemplate = value.Truncate(3999); } 
		}
		
		/// <summary>
		/// Gets or sets the resulting message text to be 
		/// send to the recipient.
		/// Note: Will be processed first into its 'final' version.
		/// </summary>
		[Browsable(false), 
		
		 XmlIgnore]
		public virtual string 														Message { get; set; }

		/// <summary>
		/// Gets or sets the HTML message text to be 
		/// send to the recipient.
		/// </summary>
		[Browsable(false), 
		
		 XmlIgnore]
		public virtual string 														HTMLMessage { get; set; }

		/// <summary>
		/// Gets or sets whether the the message to be send is 
		/// allowed to be changed (by the sensor or anyone else).
		/// </summary>
		[Browsable(false)]
		public virtual bool 														FixedDefinedMessage { get => m_FixedDefinedMessage; set => m_FixedDefinedMessage = value; }

		#endregion

		#region Static methods

		private static string 														GenerateTemplate(Type pSensorDataType ) {
			return GenerateTemplate( pSensorDataType, null );
		}

		private static string 														GenerateTemplate(SensorData pSensorData) {
			if( pSensorData == null ) {
				throw new ArgumentNullException(); 
			}

			return GenerateTemplate(pSensorData.GetType(), pSensorData );
		}

		private static string 														GenerateTemplate( Type pSensorDataType, SensorData pSensorData ) {
			Cysaren.DataModel.Sensors.SensorDataItemFactory itemFactory		= Cysaren.DataModel.Sensors.SensorDataItemFactory.GetSensorDataItemFactory( pSensorDataType );
			return itemFactory.CreateSensorDataNotificationTemplate( pSensorData );
		}

		#endregion

		/// <summary>
		/// Prepares the given template by replacing all available tags with their actual values
		/// (in the context of the given sensor, which is necessary for the extraction of the corresponding sensor data.)
		/// </summary>
		protected virtual string 													PrepareTemplate( Sensor pSensor , Condition pCondition, string pTemplate, Action pAction ) {
			return PrepareTemplate( pSensor, pCondition, pTemplate, pAction, false );
		}

		protected virtual string 													PrepareTemplate( Sensor pSensor , Condition pCondition, string pTemplate, Action pAction, bool pHTML ) {
			return TemplateEngineWrapper.AccessibleEvents(pTemplate, pSensor, pSensor.SensorData, pCondition, pAction, pHTML );
		}

		#region IProvideInitialSetup Members
		public virtual void 														SetupInitialValues() {
			MessageTemplate = Core.Configuration.Settings.Template.NotificationBodyTemplate;
		}
		#endregion

		#region Action-Implementations...

		public override ActionResult 												Execute(Sensor pSensor, Condition pActionCondition) {
			base.Execute(pSensor, pActionCondition);

			logger.Debug( Core.Resources.ActionNotificationNetSend.MessageBoxTitle );

			if( this is ActionNotificationEmail ) {
			} else {
				Message = this.PrepareTemplate( pSensor, pActionCondition, MessageTemplate, this );
			}

			return ActionResult.Successful();
		}

		#endregion
	}
}
