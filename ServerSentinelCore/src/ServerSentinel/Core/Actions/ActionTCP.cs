using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO;
using NHibernate.Mapping.Attributes;
using log4net;
using System.Xml.Serialization;
using System.ComponentModel;
using Cysaren.Utils;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.actioncontrols;

namespace Cysaren.ServerSentinel.Core.Actions
{
	/// <summary>
	/// Action that sends a list of commands to a host via TCP.
	/// </summary>
	[KeyAttribute(1, Column = "Action_Id")]
	[JoinedSubclassAttribute(0, ExtendsType = typeof(ActionNotification))]
	[SentinelObject(HelpUrl = "Actions_TcpAction.html")]
	public class ActionTCP : ActionNotification, IProvideInitialSetup, IProvideAssistance, IRespond {
		
		private static new readonly ILog logger = LogManager.GetLogger(typeof(ActionTCP));

		#region Const-declarations
		
        private const string 														cPropertyCommands				= "Commands";
		private const string 														cPropertyHost 					= "TcpActionHost";
		private const string 														cPropertyPort 					= "TcpActionPort";
		private const string 														cPropertyDelay 					= "Delay";
        private const string                                                        cPropertyWaitForInput           = "WaitForInput";
		private const string 														cPropertyResult 				= "ResultTCPAction";

		private const string 														cDelayCommand					= "Perform delay for|";
		#endregion

		#region Members

		private string 																m_Host;
        private string                                                              m_Commands;
		private int 																m_Port = 80;
		private int 																m_Delay = 250;
		private bool 																m_WaitForInput;
		private StringCollectionEx 													m_Result;
		#endregion

		#region Properties

		/// <summary>
		/// Gets an individual description of the current action and its internal state.
		/// </summary>
		public override string 														ExecuteDescription => Core.Properties.Resources.ActionTCP_ExecuteDescription.FormatString(m_Host, m_Port, (Environment.NewLine) + (m_Commands));

		/// <summary>
		/// The host to send the commands to.
		/// </summary>
		[LocalizedDisplayName(typeof(ActionTCP) , cPropertyHost),
		PropertyAttribute,
		LocalizedDescription(typeof(ActionTCP), cPropertyHost + "_Description")]
		public virtual string 														Host { 
			get{ return m_Host; } 
			set{
				m_Host = value.Truncate(1024);
				OnPropertyChanged(cPropertyHost);
			}
		}

		/// <summary>
		/// The port to send the commands to.
		/// </summary>
		[PropertyAttribute,
		LocalizedDisplayName( typeof(ActionTCP), cPropertyPort),
		LocalizedDescription(typeof(ActionTCP), cPropertyPort + "_Description")]
		public virtual int 															Port { 
			get{ return m_Port; } 
			set {
				m_Port = value;
                OnPropertyChanged(cPropertyPort);
			} 
		}

        /// <summary>
        /// The commands to send to <see cref="Port"/> at host <see cref="Host"/>.
        /// </summary>
		[PropertyAttribute(Length=2048),
		LocalizedDisplayName(typeof(ActionTCP), cPropertyCommands),
		LocalizedDescription(typeof(ActionTCP), cPropertyCommands + "_Description")]
		public virtual string 														Commands { 
			get{ return m_Commands; } 
			set{ m_Commands = value.Truncate(2048); } 
		}
		
		/// <summary>
		/// Delay between connecting, sending, waiting for input, closing 
		/// to the host in msecs.
		/// </summary>
		[PropertyAttribute,
		LocalizedDisplayName(typeof(ActionTCP), cPropertyDelay),
		LocalizedDescription(typeof(ActionTCP), cPropertyDelay + "_Description")]
		public virtual int 															Delay { 
			get{ return m_Delay; } 
			set{ m_Delay = value; } 
		}

		/// <summary>
		/// Gets or sets whether to wait for the response of the host after each command.
		/// </summary>
		[PropertyAttribute,
		LocalizedDisplayName(typeof(ActionTCP), cPropertyWaitForInput),
		LocalizedDescription(typeof(ActionTCP), cPropertyWaitForInput + "_Description")]
		public virtual bool 														WaitForInput { 
			get { return m_WaitForInput; } 
			set { m_WaitForInput=value; } 
		}

        /// <summary>
        /// Gets the HostCommands string converted to a string-array.
        /// </summary>
        [Browsable(false),
         XmlIgnore]
		public virtual StringCollectionEx 											StringList {
			get {
				return new StringCollectionEx(Commands, new string[] { Environment.NewLine , Properties.Resources.CCRLFConversion , Properties.Resources.CCRConversion } , StringSplitOptions.None );
			}
		}

		#endregion

        public override void 														SetupInitialValues() {
			Host				= Core.Resources.ActionTCP.hostInputDefaultValue;
			Port 				= 80;
			Delay 				= 250;
			WaitForInput 		= false;
		}

		#region AssistedInput handling

		public virtual DialogResult 												ShowAssistant(IWin32Window pOwner) {
			using( AssistanceFormActionTCP form = new AssistanceFormActionTCP() ) {
				return form.ShowDialog(pOwner , this );
			}
		}

		public virtual string 														PerformDelay(int pDelay) {
			return cDelayCommand + pDelay;
		}

		#endregion

		#region Core work...

		/// <summary>
		/// Performs the commands as they are written in the passed 'pCommandList'.
		/// </summary>
		/// <param name="pCommandList">Commands to perform.</param>
		/// <param name="pWaitForInput">Wait for the input from 'Host' after each command.</param>
		private void 																PerformSimpleTCPCommands(StringCollectionEx pCommandList, bool pWaitForInput) {
			NetworkStream 															ns;
			StreamWriter 															sw;
			StreamReader 															sr;
			string 																	res;
			int 																	delay;

			using( var tcpClient = new TcpClient( Host , Port ) ) {
				ns				= tcpClient.GetStream();
				ns.ReadTimeout	= Delay;
	
				sw 				= new StreamWriter(ns);
				sr 				= new StreamReader(ns);
				Result			= new StringCollectionEx();
				Result.Add( Core.Properties.Resources.OutputReturnedByTheTCPServer );
	
				// check for first input input
				res = string.Empty;
            
				if( pWaitForInput ) {
					try {
						while ( (res = sr.ReadLine())!=null ) {
							Result.Add( res );
						}
						logger.DebugFormat(Core.Resources.ActionNotificationNetSend.MessageBoxTitle , Host, Port, res);
					} catch ( IOException ex ) {
						logger.DebugFormat(Core.Resources.ActionTCP.doNotLogYet, Host, Port, ex ); // NOT ERROR, because it is normal behavior!
					}
				}
				// execute commands
				foreach (string command in pCommandList ) {
					if( command != null ) {
						if( command.StartsWith(cDelayCommand, StringComparison.OrdinalIgnoreCase) ) {
							if( int.TryParse( command.Split('|')[1] , System.Globalization.NumberStyles.Any , System.Globalization.CultureInfo.CurrentCulture , out delay ) ) {
								System.Threading.Thread.Sleep( delay );
							}
							continue;
						}
						sw.WriteLine( command );
						sw.Flush();
				
						// if needed, wait for inputs from target server...
						if( pWaitForInput ) {
							System.Threading.Thread.Sleep( Delay );
							try {
								while ( (res = sr.ReadLine())!=null ) {
									Result.Add( res );
								}
								logger.DebugFormat(Core.Resources.ActionNotificationNetSend.MessageBoxTitle, Host, Port, res);
							} catch ( IOException ex ) {
								logger.DebugFormat(Core.Resources.ActionTCP.doNotLogYet, Host, Port, ex);// NOT ERROR, because it is normal behavior!
							}
						} else {
							System.Threading.Thread.Sleep( Delay );
						}
					}
				} // @each value 'command'
				if( pWaitForInput ) {
					System.Threading.Thread.Sleep(Delay);
					try {
						while ( (res = sr.ReadLine())!=null ) {
							Result.Add( res );
						}
						logger.DebugFormat(Core.Resources.ActionNotificationNetSend.MessageBoxTitle, Host, Port, res);
					} catch ( IOException ex ) {
						logger.DebugFormat(Core.Resources.ActionTCP.doNotLogYet, Host, Port, ex); // NOT ERROR, because it is normal behavior!
					}
				}
			}
		}

		/// <summary>
		/// Performs the commands as they are written in the passed 'pCommandList'.
		/// </summary>
		/// <param name="pCommandList">Comands to perform.</param>
		public virtual string 														PerformSimpleTCPCommandsWithResult(StringCollectionEx pCommandList) {
			string resultLine;
			PerformSimpleTCPCommands( pCommandList , true );
			// result mustn't be null!
			if( Result==null ) {
				return string.Empty;
			}
			if(Result.Count > 3) {
				resultLine = Result[3];
			} else {
				return string.Empty;
			}
			string[] parts = resultLine.Split(' ');
			return parts.Length > 1 ? parts[1] : string.Empty;
		}

		#endregion

		#region Action-Implementations...

		public override ActionResult 												Execute(Sensor pSensor, Condition pActionCondition) {
        	PerformSimpleTCPCommands( StringList , WaitForInput );
			return ActionResult.Successful();
		}

		#endregion

		[LocalizedDisplayName(typeof(ActionTCP), cPropertyResult),
		LocalizedDescription(typeof(ActionTCP), cPropertyResult + "_Description")]
		public virtual StringCollectionEx 											Result { 
        	get {
				if (m_Result == null) {
					m_Result = new StringCollectionEx();
				}
				return m_Result;
			}
			set{
				m_Result=value;
			}
		}
	}
}
