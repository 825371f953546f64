namespace Cysaren.ServerSentinel.Core.Properties {
    internal sealed partial class Resources {

		internal static System.Drawing.Bitmap Branding_SplashScreen
		{
			get
			{
				object obj = ResourceManager.GetObject(
					Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494604019, 6),
					resourceCulture);
				Cysaren.DataModel.ListView.AllocatedSizeColumnDefinition.Ⴃ[6] = (byte)((uint)
				                                                                   Cysaren.DataModel.ListView.
				                                                                   AllocatedSizeColumnDefinition.
				                                                                   Ⴃ[6]*
				                                                                   Cysaren.DataModel.ListView.
				                                                                   AllocatedSizeColumnDefinition.
				                                                                   Ⴃ[47] & 180);
				return (System.Drawing.Bitmap) obj;
			}
		}

		internal static System.Drawing.Bitmap cancel16
		{
			get
			{
				object obj = null;
				char[] table = Cysaren.DataModel.Utils.ReflectiveAccess.ႠႷ;
				int state = 4;
				while (state != 2 && state != 3)
				{
					if (state != 0)
					{
						obj = ResourceManager.GetObject(
							Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(
								typeof (Cysaren.ServerSentinel.Core.Sensors.NetworkAuthenticateSensor), 383476801, 4),
							resourceCulture);
					}
					state = table[60] - 1416;
				}
				System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap) obj;
				Cysaren.DataModel.ListView.AllocatedSizeColumnDefinition.Ⴃ[110] = (byte)(((uint)
				                                                                    Cysaren.DataModel.ListView.
				                                                                    AllocatedSizeColumnDefinition.Ⴃ[110
				                                                                    ] |
				                                                                    Cysaren.DataModel.ListView.
				                                                                    AllocatedSizeColumnDefinition.Ⴃ[115
				                                                                    ]) & 112);
				return bitmap;
			}
		}

		internal static System.Drawing.Bitmap cancel32
		{
			get
			{
				object obj = null;
				int[] table = Cysaren.ServerSentinel.Core.Configuration.MailSettingsForm.ႨႨ;
				int state;
				do
				{
					obj = ResourceManager.GetObject(
						Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(8, 'U', 485220510, 6), resourceCulture);
					state = table[37] - 24458;
				} while (state != 1 && state != 2 && state != 3);
				return (System.Drawing.Bitmap) obj;
			}
		}

		internal static string CertificateError0
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(7, 5, 109655140, null), resourceCulture);
			}
		}

		internal static string CheckExceptionMessage
		{
			get { return ResourceManager.GetString(Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321254050, 30, 8), resourceCulture); }
		}

		internal static string CheckExceptionMessage_Description
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675992177, 0, 5), resourceCulture);
			}
		}

		internal static string CheckInterval
		{
			get { return ResourceManager.GetString(Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(0, 'ã', 485227627, 5), resourceCulture); }
		}

		internal static string CheckInterval_Description
		{
			get { return ResourceManager.GetString(Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(3, 30, 823742389), resourceCulture); }
		}

		internal static string CheckPerfMonServicesOnRemote
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(28, 181018266, 0,
					                                                    typeof (Cysaren.DataModel.SentinelHelpProvider)),
					resourceCulture);
			}
		}

		internal static string Checksum
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281415149, 8, null), resourceCulture);
			}
		}

		internal static string Checksum_Description
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494604009, 4), resourceCulture);
			}
		}

		internal static string ChecksumAsString
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(
						typeof (Cysaren.DataModel.actioncontrols.AssistanceStepNetSendTarget), 383476790, 8), resourceCulture);
			}
		}

		internal static string ChecksumAsString_Description
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(14, 'Þ', 485220496, 3), resourceCulture);
			}
		}

		internal static string CheckTime
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('=', 1747554364, 0, null), resourceCulture);
			}
		}

		internal static string CheckTime_Description
		{
			get { return ResourceManager.GetString(Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321248820, 2, 0), resourceCulture); }
		}

		internal static string ClassspecifierDatabasePrefix
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675992211, 18, 3), resourceCulture);
			}
		}

		internal static string ClassspecifierExecPrefix
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('z', 1747551177, 1, null), resourceCulture);
			}
		}

		internal static string ClassspecifierParsedHTTPPrefix
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(1, 13, 823742291), resourceCulture);
			}
		}

		internal static string ClassspecifierXmlPrefix
		{
			get
			{
				var obj = ResourceManager.GetString(
					Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(16, 181018291, 8,
					                                                    typeof (
					                                                    	Cysaren.ServerSentinel.Core.Resources.
					                                                    	ActionNetworkPowerSocket)), resourceCulture);
				Cysaren.DataModel.ListView.ResultDefinition.Ⴐ[448] = (byte)((uint)Cysaren.DataModel.ListView.ResultDefinition.Ⴐ[448
				                                                       ]*
				                                                       Cysaren.DataModel.ListView.ResultDefinition.Ⴐ[466] & 68);
				return (string) obj;
			}
		}

		internal static System.Drawing.Bitmap Clock16
		{
			get
			{
				object obj = ResourceManager.GetObject(
					Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281415147, 1, null), resourceCulture);
				return (System.Drawing.Bitmap) obj;
			}
		}

		internal static System.Drawing.Bitmap close16
		{
			get
			{
				object obj = ResourceManager.GetObject(
					Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494603534, 8), resourceCulture);
				return (System.Drawing.Bitmap) obj;
			}
		}

		internal static string Commands
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(
						typeof (Cysaren.DataModel.ListView.SensorListSorter), 383476769, 2), resourceCulture);
			}
		}

		internal static string Commands_Description
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(13, '\a', 485220730, 8), resourceCulture);
			}
		}

		internal static string Comment
		{
			get { return ResourceManager.GetString(Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321251154, 3, 5), resourceCulture); }
		}

		internal static string Comment_Description
		{
			get { return ResourceManager.GetString(Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321248858, 11, 6), resourceCulture); }
		}

		internal static string CommonDefaultConditionFor
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675992241, 24, 6), resourceCulture);
			}
		}

		internal static string CommonDefaultConditionNameDnsSensor
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('2', 1747551108, 8, null), resourceCulture);
			}
		}

		internal static string CommonDefaultConditionNameHTTPSensor
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(1, 14, 823742322), resourceCulture);
			}
		}

		internal static string CommonDefaultConditionNameICMPSensor
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(11, 181018212, 7,
					                                                    typeof (Cysaren.ServerSentinel.GUI.HelperForms.
					                                                      	BrandingSplashForm.bb)), resourceCulture);
			}
		}

		internal static string CommonDefaultConditionNameNetworkSensor
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281415124, 4, null), resourceCulture);
			}
		}

		internal static string CommonError
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494603596, 4), resourceCulture);
			}
		}

		internal static string CommonNewString
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(
						typeof (Cysaren.DataModel.TemplateEngineWrapper), 383476748, 0), resourceCulture);
			}
		}

		internal static string CommonNullValue
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(4, 'p', 485220688, 7), resourceCulture);
			}
		}

		internal static string CommonUndefinedValue
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(16, 3, 109655189, null), resourceCulture);
			}
		}

		internal static string CommonUnspecifiedValue
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321248876, 30, 6), resourceCulture);
			}
		}

		internal static string Computers
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675992259, 17, 8), resourceCulture);
			}
		}

		internal static string Computers_Description
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('Â', 1747551150, 4, null), resourceCulture);
			}
		}

		internal static string ConditionDerivationOperatorCHANGING
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(8, 8, 823742226), resourceCulture);
			}
		}

		internal static string ConditionDerivationOperatorFALLING
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(19, 181018121, 1,
					                                                    typeof (
					                                                    	Cysaren.ServerSentinel.Core.Sensorcontrols.
					                                                    	EditSensorPerformanceCounter.av)),
					resourceCulture);
			}
		}

		internal static string ConditionDerivationOperatorRISING
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281414702, 8, null), resourceCulture);
			}
		}

		internal static string ConditionEvaluationExceptionFound
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494603640, 2), resourceCulture);
			}
		}

		internal static string ConditionName
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(
						typeof (Cysaren.DataModel.actioncontrols.AssistanceStepEmail4Attachments), 383477238, 8), resourceCulture);
			}
		}

		internal static string ConditionName_Description
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(4, '¢', 485220671, 6), resourceCulture);
			}
		}

		internal static string ConditionOperatorCHANGED
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(0, 5, 109655290, null), resourceCulture);
			}
		}

		internal static string ConditionOperatorCONTAINS
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321248910, 23, 3), resourceCulture);
			}
		}

		internal static string ConditionOperatorEQUAL
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675992283, 20, 4), resourceCulture);
			}
		}

		internal static string ConditionOperatorGREATER
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('î', 1747551050, 8, null), resourceCulture);
			}
		}

		internal static string ConditionOperatorGREATER_EQUAL
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(5, 29, 823742245), resourceCulture);
			}
		}

		internal static string ConditionOperatorLESSER
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(29, 181017044, 3,
					                                                    typeof (
					                                                    	Cysaren.DataModel.ListView.
					                                                    	CodeGenerationDefinition)), resourceCulture);
			}
		}

		internal static string ConditionOperatorLESSER_EQUAL
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281414657, 3, null), resourceCulture);
			}
		}

		internal static string ConditionOperatorMATCHES_REGEX
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494603651, 5), resourceCulture);
			}
		}

		internal static string ConditionOperatorNOT_CHANGED
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(
						typeof (Cysaren.ServerSentinel.Core.Resources.DatabaseSensor), 383477231, 1), resourceCulture);
			}
		}

		internal static string ConditionOperatorNOT_CONTAINS
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(6, '8', 485220643, 6), resourceCulture);
			}
		}

		internal static string ConditionOperatorNOT_EQUAL
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(6, 2, 109655270, null), resourceCulture);
			}
		}

		internal static string ConditionOperatorOLDER
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321248912, 27, 1), resourceCulture);
			}
		}

		internal static string ConditionOperatorYOUNGER
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675992306, 8, 2), resourceCulture);
			}
		}

		internal static string ConfigTestConnectionCaptionFirebird
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('·', 1747551074, 7, null), resourceCulture);
			}
		}

		internal static string ConfigTestConnectionCaptionMsSQL
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(2, 16, 823742147), resourceCulture);
			}
		}

		internal static string ConfigTestConnectionCaptionMySQL
		{
			get
			{
				var obj = ResourceManager.GetString(
					Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(7, 181017034, 3,
					                                                    typeof (
					                                                    	Cysaren.ServerSentinel.Core.Configuration.
					                                                    	Evaluation)), resourceCulture);
				Cysaren.DataModel.ExecHelperData.ႭႠ[169] = (Cysaren.DataModel.ExecHelperData.ႭႠ[169]|
				                                         Cysaren.DataModel.ExecHelperData.ႭႠ[270])&179;
				return (string) obj;
			}
		}

		internal static string ConfigTestConnectionError
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281414759, 5, null), resourceCulture);
			}
		}

		internal static string ConfigTestConnectionSuccess
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494603682, 7), resourceCulture);
			}
		}

		internal static string Configuration_DatabaseSizeReminder
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(
						typeof (Cysaren.DataModel.Database.DatabaseOperationDetermineSensorAttribute), 383477196, 3),
					resourceCulture);
			}
		}

		internal static string Configuration_DatabaseSizeReminder_Caption
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(6, 'Q', 485220621, 8), resourceCulture);
			}
		}

		internal static string Configuration_DatabaseSizeReminder_DoNotAskAgain
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(17, 5, 109655234, null), resourceCulture);
			}
		}

		internal static string ConfigurationFactoryCouldNotSaveFile
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321248953, 2, 1), resourceCulture);
			}
		}

		internal static string ConfigurationFactoryCouldNotSaveFileCaption
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675992332, 8, 7), resourceCulture);
			}
		}

		internal static string ConfigurationFactoryUnableToLoadFile
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('\u001A', 1747550987, 8, null), resourceCulture);
			}
		}

		internal static string ConfigurationFactoryUnableToLoadFileFileNotFound
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(2, 3, 823742182), resourceCulture);
			}
		}

		internal static string ConfigureDatabaseSettings
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(26, 181017070, 4,
					                                                    typeof (
					                                                    	Cysaren.ServerSentinel.Management.DEFAULT.
					                                                    	RestorePointType)), resourceCulture);
			}
		}

		internal static string ConfigureDB2SettingsHintText
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281414836, 0, null), resourceCulture);
			}
		}

		internal static string ConfiguredDiskWasNotFoundOnTheHost
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494603764, 3), resourceCulture);
			}
		}

		internal static string ConfiguredObjectsDeletedNObjects
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(
						typeof (Cysaren.DataModel.Management.IQuerySensorData), 383477153, 3), resourceCulture);
			}
		}

		internal static string ConfiguredObjectsDeletionOfSensorXInProgress
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(7, 'F', 485220822, 4), resourceCulture);
			}
		}

		internal static string ConfiguredObjectsSensorDataFilterUpdatePending
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(6, 7, 109655422, null), resourceCulture);
			}
		}

		internal static string ConfigureFirebirdSettingsHintText
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321248983, 3, 6), resourceCulture);
			}
		}

		internal static string ConfigureMsAccessSettingsHintText
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675992381, 4, 4), resourceCulture);
			}
		}

		internal static string ConfigureMsSQLSettings_SqlServer2014Caption
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('\u000F', 1747551017, 3, null), resourceCulture);
			}
		}

		internal static string ConfigureMsSQLSettings_SqlServer2014Message
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(5, 5, 823742130), resourceCulture);
			}
		}

		internal static string ConfigureMsSQLSettingsHintText
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(13, 181016966, 8,
					                                                    typeof (
					                                                    	Cysaren.ServerSentinel.Core.Notification.
					                                                    	INotifyStatus)), resourceCulture);
			}
		}

		internal static string ConfigureMySQLSettingsHintText
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281414805, 0, null), resourceCulture);
			}
		}

		internal static string ConfigurePostGreSqlSettingsHintText
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494603287, 5), resourceCulture);
			}
		}

		internal static string ConfigureSqLiteSettingsHintText
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(
						typeof (Cysaren.ServerSentinel.Core.Configuration.ServiceSettings), 383477121, 6), resourceCulture);
			}
		}

		internal static string ConfigureTheAccountSettingsToExecuteTheScrip
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(15, '\0', 485220768, 1), resourceCulture);
			}
		}

		internal static string ConfirmationRemoveCondition
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(23, 2, 109655370, null), resourceCulture);
			}
		}

		internal static string ConfirmationRemoveType
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321250574, 3, 3), resourceCulture);
			}
		}

		internal static string ConfirmDeletion
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675992429, 19, 8), resourceCulture);
			}
		}

		internal static string ConnectionOk
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('u', 1747550928, 8, null), resourceCulture);
			}
		}

		internal static string ConnectionOk_Description
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(2, 13, 823742023), resourceCulture);
			}
		}

		internal static string ConnectionWasRefused
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(22, 181017004, 5,
					                                                    typeof (Cysaren.DataModel.Sensors.FTPFileSensor)),
					resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap connector16
		{
			get
			{
				object obj = ResourceManager.GetObject(
					Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281414901, 1, null), resourceCulture);
				return (System.Drawing.Bitmap) obj;
			}
		}

		internal static string Content
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494603320, 4), resourceCulture);
			}
		}

		internal static string Content_Description
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(
						typeof (Cysaren.DataModel.Sensors.CheckEventArgs), 383477085, 4), resourceCulture);
			}
		}

		internal static string ContentEncoding
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(9, '¼', 485222000, 0), resourceCulture);
			}
		}

		internal static string ContentEncoding_Description
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(27, 7, 109655469, null), resourceCulture);
			}
		}

		internal static string ContentLength
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321250576, 3, 4), resourceCulture);
			}
		}

		internal static string ContentLength_Description
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675992438, 4, 1), resourceCulture);
			}
		}

		internal static string ContentNumeric
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('2', 1747550870, 4, null), resourceCulture);
			}
		}

		internal static string ContentNumeric_Description
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(4, 20, 823742052), resourceCulture);
			}
		}

		internal static string ContentType
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(21, 181016901, 3,
					                                                    typeof (
					                                                    	Cysaren.DataModel.
					                                                    	ImpersonationExecuteResult)),
					resourceCulture);
			}
		}

		internal static string ContentType_Description
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281414859, 4, null), resourceCulture);
			}
		}
		
        internal static System.Drawing.Icon SelvibexUG {
            get {
                object obj = ResourceManager.GetObject(
					Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494603345, 8), resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
		internal static System.Drawing.Bitmap SelvibexUGLogo {
			get {
				object obj = ResourceManager.GetObject(
					Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(
						typeof (Cysaren.DataModel.MegaByteSizeDoubleGroup), 383477071, 0), resourceCulture);
				return (System.Drawing.Bitmap) obj;
			}
		}

		internal static string CouldNotImportAction0Reason1
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(2, 'Þ', 485221913, 5), resourceCulture);
			}
		}

		internal static string CouldNotImportCondition0Reason1
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(29, 1, 109655518, null), resourceCulture);
			}
		}

		internal static string CouldNotImportSensor0Reason1
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321250783, 5, 7), resourceCulture);
			}
		}

		internal static string CouldNotImportSensorGroup0Reason1
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675992538, 7, 5), resourceCulture);
			}
		}

		internal static string CouldNotLoadSOS
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('3', 1747550897, 8, null), resourceCulture);
			}
		}

		internal static string CouldNotObtainReturnValue
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(5, 4, 823740885), resourceCulture);
			}
		}

		internal static string CouldNotResolveHostFor
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(1, 181016841, 7,
					                                                    typeof (
					                                                    	Cysaren.DataModel.actioncontrols.
					                                                    	AssistanceStepEmail1Account)), resourceCulture);
			}
		}

		internal static string CouldNotStart0
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281415432, 2, null), resourceCulture);
			}
		}

		internal static string CountCurrentStatus
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494603449, 1), resourceCulture);
			}
		}

		internal static string CreationTime
		{
			get
			{
				return ResourceManager.GetString(
					Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(
						typeof (Cysaren.DataModel.Database.IndexSort), 383483040, 4), resourceCulture);
			}
		}
    }
}
