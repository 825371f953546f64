using log4net;
using log4net.Config;
using SnmpSource;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Cysaren.DataModel.Actions.Snmp;
using Cysaren.DataModel.Snmp;
using Cysaren.ServerSentinel.NetworkLibrary.Properties;

namespace Cysaren.DataModel.Sensors.Snmp
{
	/// <summary>
	/// This class provides some general methods to work with snmp
	/// and defines some attributes.
	/// </summary>
	public static class SnmpUtils
	{
		/// <summary>
		/// Initialize the logger.
		/// </summary>
		private static readonly ILog logger = LogManager.GetLogger( typeof(SnmpUtils) );
		private static bool          m_DoBackgroundWork;

        /// <summary>
        /// Checks if the application runs in the test environment.
        /// </summary>
        /// <returns>Returns true if the startup path contains the test path.</returns>
        public static bool IsTestEnvironment()
        {
            String testPath = Resources.TestPath;

            if(Application.StartupPath.Contains( testPath ))
                return true;
            return false;
        }

		/// <summary>
		/// Defines a list of possible TrapModes.
		/// </summary>
		/// <param name="pValue">Defines which element of the list should be used.</param>
		public static Boolean GetTrapMode( Int32 pValue )
		{
			switch(pValue)
			{
				case 0:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Indicates if there is a background worker.
		/// </summary>
		public static Boolean DoBackgroundWork
		{
			get { return m_DoBackgroundWork;}
			set { m_DoBackgroundWork = value;}
		}

		/// <summary>
		/// Converts a text string in an SnmpVarType.
		/// </summary>
		/// <param name="pText">Defines which snmpvalue will be returned.</param>
		/// <returns>Returns a existing snmptype.</returns>
		public static SnmpVarType ConvertStringToSnmpVar( String pText )
		{
				if(pText.Equals( SnmpVarType.Counter.ToString() )) return SnmpVarType.Counter;
				if(pText.Equals( SnmpVarType.CounterLarge.ToString() )) return SnmpVarType.CounterLarge;
				if(pText.Equals( SnmpVarType.Gauge.ToString() )) return SnmpVarType.Gauge;
				if(pText.Equals( SnmpVarType.Integer.ToString() )) return SnmpVarType.Integer;
				if(pText.Equals( SnmpVarType.IP.ToString() )) return SnmpVarType.IP;
				if(pText.Equals( SnmpVarType.Null.ToString() )) return SnmpVarType.Null;
				if(pText.Equals( SnmpVarType.OID.ToString() )) return SnmpVarType.OID;
				if(pText.Equals( SnmpVarType.Binary.ToString() )) return SnmpVarType.Binary;
				if(pText.Equals( SnmpVarType.TimeTicks.ToString() )) return SnmpVarType.TimeTicks;
				if(pText.Equals( SnmpVarType.UInt.ToString() )) return SnmpVarType.UInt;
				
			return SnmpVarType.String;
		}

		/// <summary>
		/// Removes all dots from the pText.
		/// </summary>
		/// <param name="pText">Defines the string from which the dots shell be removed.</param>
		/// <returns>Returns the new text string.</returns>
		public static String RemoveDots( String pText )
		{
			String text = String.Empty;
			char character;
			char[] textChars = pText.ToCharArray();
			
			for(int i=0; i<textChars.Length; i++)
			{
				character = textChars[i];
				if(!character.Equals('.'))
				{
					text += character;
				}
			}
			return text;
		}

		/// <summary>
		/// Remove all chars which aren't supported in C#.
		/// </summary>
		/// <param name="pText">Defines which chars shell be removed from.</param>
		/// <returns>Returns the modified string.</returns>
		public static String CleanupTypeString( String pText )
		{
			if(pText == null) return String.Empty;
			Regex regex = new Regex(Resources.RegExCleanupTypeString, RegexOptions.Compiled);
			return regex.Replace(pText, String.Empty);
		}

		/// <summary>
		/// Checks if the given string is a number. 
		/// </summary>
		/// <param name="pText">Text should be checked which should be used to check.</param>
		/// <returns>Returns true if the text includes a number and false when not.</returns>
		public static bool IsNumber( String pText )
		{
			String testNumber;
			int resultNumber;
			
			if(String.IsNullOrEmpty(pText)) return false;
			testNumber = pText[0].ToString();

			if(!Int32.TryParse( testNumber, out resultNumber ))
			{
				return false;
			}
			return true;
	}

		/// <summary>
		/// Adds zero if it's necessary for ip calculation.
		/// </summary>
		/// <param name="pValue">Defines the string which should be changed.</param>
		/// <returns>Returns the new string with zero's.</returns>
		public static String FormatSubnet( String pValue )
		{
			String correctFormat = String.Empty;
			String number = pValue.Split(new[] { '/' })[1];
			String[] pre_numbers = pValue.Split(new[] { '/' })[0].Split(new[] { '.' });

			if(pre_numbers.Length == 1)
			{
				correctFormat = pre_numbers[0] + Resources.StrpointZero;
			}
			else if(pre_numbers.Length == 2)
			{
				correctFormat = pre_numbers[0] + Resources.StrPoint + pre_numbers[1] + Resources.strPoint;
			}
			else if(pre_numbers.Length == 3)
			{
				correctFormat = String.Concat(new[]
				{
					pre_numbers[0],
					Resources.StrBackPoint,
					pre_numbers[1],
					Resources.strBackPoint,
					pre_numbers[2],
					Resources.StrBackZero
				});
			}
			else if(pre_numbers.Length == 4)
			{
				correctFormat = String.Concat(new[]
				{
					pre_numbers[0],
					Resources.StrBackPoint,
					pre_numbers[1],
					Resources.strBackPoint,
					pre_numbers[2],
					Resources.strBackPoint,
					pre_numbers[3]
				});
			}

			return correctFormat + Resources.Underline + number;
		}
    
		/// <summary>
		/// Removes 0 if necessary. 
		/// </summary>
		/// <param name="pOid">Defines the string which will be modified. </param>
		/// <returns>Returns the new oid string.</returns>
		public static String RemoveZero( String pOid )
		{
			return pOid.EndsWith( Resources.StrPointZero, StringComparison.CurrentCulture ) ? pOid.Substring( 0, pOid.Length - 2 ) : pOid;
		}

		/// <summary>
		/// Removes the quotes from string.
		/// </summary>
		/// <param name="pValue">The value.</param>
		/// <returns></returns>
		public static string RemoveQuotesFromString(string pValue)
		{
			const string quoteDelim = "\"";
			String temp = pValue;
			Int32 index;

			try
			{
				index = temp.IndexOf(quoteDelim, StringComparison.CurrentCulture);
				if(index >= 0)
				{
					if(index < 2)
					{
						temp = temp.Substring(index + 1, temp.Length - index - 1);
					}

					index = -1;
					index = temp.LastIndexOf(quoteDelim, StringComparison.CurrentCulture);
					if(index >= temp.Length - 2)
					{
						temp = temp.Substring(0, index);
					}
				}
				return temp;
			}
			catch (ArgumentOutOfRangeException)
			{
				return pValue;
			}
		}

		#region Snmp Mapping Methods


		#region Convertmethods
		/// <summary>
		/// Converts a given SnmpV1TrapType to a SnmpSource.GenericTrap.
		/// </summary>
		/// <param name="pValue">Defines which value should be converted.</param>
		/// <returns>Returns a SnmpSource.GenericTrap.</returns>
		public static GenericTrap ConvertGenericTrap( SnmpSource.SnmpV1TrapType pValue )
		{
			SnmpSource.SnmpV1TrapType convertGeneric = pValue;
			switch(convertGeneric)
			{
				case SnmpV1TrapType.AuthenticationFailure:
					return GenericTrap.AuthenticationFailure;
				case SnmpV1TrapType.ColdStart:
					return GenericTrap.ColdStart;
				case SnmpV1TrapType.EGPNeighborLoss:
					return GenericTrap.EgpNeighborLoss;
				case SnmpV1TrapType.EnterpriseSpecific:
					return GenericTrap.EnterpriseSpecific;
				case SnmpV1TrapType.LinkDown:
					return GenericTrap.LinkDown;
				case SnmpV1TrapType.LinkUp:
					return GenericTrap.LinkUp;
				case SnmpV1TrapType.WarmStart:
					return GenericTrap.WarmStart;
		default:
					return GenericTrap.ColdStart;
			}
		}

		/// <summary>
		/// Converts a given value to a snmpversion.
		/// </summary>
		/// <param name="pValue">Defines which int should be used to get a snmpversion.</param>
		/// <returns>Returns a snmpversion. </returns>
		public static SnmpVersion GetVersion( Int32 pValue )
		{
			switch(pValue)
			{
				case 1:
					return SnmpVersion.One;
				case 2:
					return SnmpVersion.Two;
				case 3:
					return SnmpVersion.Three;
		default:
					return SnmpVersion.Two;
			}
		}

		/// <summary>
		/// Defines which snmpencryptionmethod should be returned.
		/// </summary>
		/// <param name="pValue">Defines which SnmpEncryptionMethod should be used.</param>
		/// <returns>Returns the possibility SnmpEncryptionMethod.</returns>
		public static EncryptionsMethod GetEncMethod(String pValue)
		{
			if(pValue.ToUpper(CultureInfo.CurrentCulture).Equals(Resources.EncryptionMethodDES))
			return EncryptionsMethod.DES;
			if(pValue.ToUpper(CultureInfo.CurrentCulture).Equals(Resources.EncryptionMethodAES))
			return EncryptionsMethod.AES;

			return EncryptionsMethod.None;
		}

		/// <summary>
		/// Converts an Snmp4WatchMethod in an SnmpSource.SnmpV3EncryptionMethods.
		/// </summary>
		/// <param name="pValue">Defines which Encryptionmethod should be converted.</param>
		/// <returns>Returns an existing SnmpSource.SnmpV3EncryptionMethods.</returns>
		public static SnmpV3EncryptionMethods ConvertedEncryptionMethods(EncryptionsMethod pValue)
		{
			if( pValue == EncryptionsMethod.AES)
				return SnmpV3EncryptionMethods.AES;
			if(pValue == EncryptionsMethod.DES)
				return SnmpV3EncryptionMethods.DES;
		return SnmpV3EncryptionMethods.AES;
		}

		/// <summary>
		/// Converts an Snmp4WatchMethod in an SnmpSource.SnmpV3AuthenticationMethods.
		/// </summary>
		/// <param name="pValue">Defines which Authenticationmethod should be converted.</param>
		/// <returns>Returns an existing SnmpSource.SnmpV3AuthenticationMethods.</returns>
		public static SnmpV3AuthenticationMethods ConvertedAuthenticationMethods(AuthenticationMethod pValue)
		{
			if(pValue == AuthenticationMethod.MD5)
				return SnmpV3AuthenticationMethods.MD5;
			if(pValue == AuthenticationMethod.SHA)
				return SnmpV3AuthenticationMethods.SHA;
			return SnmpV3AuthenticationMethods.MD5;
		}

		/// <summary>
		/// Gets an existing AuthenticationMethod.
		/// </summary>
		/// <param name="pValue">Defines which AuthenticationMethod should be returned.</param>
		/// <returns>Returns the possibility AuthenticationMethod.</returns>
		public static AuthenticationMethod GetAuthMethod(String pValue)
		{
			if(pValue.ToUpper(CultureInfo.CurrentCulture).Equals(Resources.AuthenticationMD5))
				return AuthenticationMethod.MD5;
			if(pValue.ToUpper(CultureInfo.CurrentCulture).Equals(Resources.AuthenticationSHA))
				return AuthenticationMethod.SHA;

			return AuthenticationMethod.MD5;
		}

		/// <summary>
		/// Converts a int to a string.
		/// </summary>
		/// <param name="pValue">Defines which int should be converted in a string.</param>
		/// <returns>Returns a string.</returns>
		public static string MapSnmpDataTyp(Int32 pValue)
		{
			switch (pValue)
			{
				case (int)GeneralAsn1.SnmpInteger:
					return Resources.SNMPInteger;
				case (int)GeneralAsn1.SnmpOctetString:
					return Resources.SNMPOctetString;
				case (int)GeneralAsn1.SnmpNull:
					return Resources.SNMPNull;
				case (int)GeneralAsn1.SnmpOid:
					return Resources.SNMPOid;
				case (int)GeneralAsn1.SnmpIP:
					return Resources.SNMPIP;
				case (int)GeneralAsn1.SnmpCounter:
					return Resources.SNMPCounter;
				case (int)GeneralAsn1.SnmpGauge:
					return Resources.SNMPGauge;
				case (int)GeneralAsn1.SnmpTimeTick:
					return Resources.SNMPTimeTick;
				case (int)GeneralAsn1.SnmpOpaque:
					return Resources.SNMPOpaque;
				case (int)GeneralAsn1.SnmpCounter64:
					return Resources.SNMPCounter64;
				case (int)GeneralAsn1.SnmpUInt:
					return Resources.SNMPUInt;
            }
            return Resources.SNMPOctetString;
		}
		#endregion

		#region List-/SnmpState-methods
		/// <summary>
		/// Converts an OidAccessState in a string.
		/// </summary>
		/// <param name="pState">Defines which OidAccessState should be converted.</param>
		/// <returns>Returns the equivalent string of a OidAccessState.</returns>
		public static string ConvertOidAccessStateToString(OidAccessState pState)
		{
			switch (pState)
			{
				case OidAccessState.NOK:
					return Resources.AccessNRW;
				case OidAccessState.OK:
					return Resources.AccessRW;
				case OidAccessState.ProbablyOK:
					return Resources.AccessNK;
				case OidAccessState.Unknown:
					return String.Empty;
			}
			return String.Empty;
		}

		/// <summary>
		/// Converts a string to an existing accessstate.
		/// </summary>
		/// <param name="pTemp">Defines which string should be converted in an existing accessstate.</param>
		/// <returns>Returns an oidaccessstate.</returns>
		public static OidAccessState ConvertStringToOidAccessState(String pTemp)
		{
			if(pTemp.Equals(Resources.AccessNRW)) return OidAccessState.NOK;
			if(pTemp.Equals(Resources.AccessRW)) return OidAccessState.OK;
			if(pTemp.Equals(Resources.AccessNK)) return OidAccessState.Unknown;

			return OidAccessState.Unknown;
		}
		#endregion
		#endregion



		#region IO-Operations
		/// <summary>
		/// Serializes the object list in an xml file.
		/// </summary>
		/// <typeparam name="T">Defines which object typ the list has.</typeparam>
		/// <param name="pList">Defines which snmpdata should be serialized.</param>
		public static void SerializeWalkList<T>(IList<T> pList)
		{
			if(pList is List<SnmpSensor_SnmpData>)
			{
				XmlExport(pList, Resources.SerializeSnmpFile);
			}
			else if(pList is List<SnmpSensor_ActionOidSet>)
			{
				XmlExport(pList, Resources.SerializeActionFile);
			}
			else
			{
				logger.ErrorFormat(CultureInfo.CurrentCulture, Resources.ErrorSnmpTypeNotSupported);
				throw new SnmpException(Resources.ErrorSnmpTypeNotSupported);
			}	
		}

		/// <summary>
		/// Deserializes the object list from an xml file.
		/// </summary>
		/// <typeparam name="T">Defines which object typ the list contains.</typeparam>
		/// <param name="pList">Defines which snmpdata should be deserialized.</param>
		public static void DeserializeWalkList<T>(out IList<T> pList)
		{
			pList = new List<T>();

			if(pList is List<SnmpSensor_SnmpData>)
			{
				XmlImport(Resources.SerializeSnmpFile, out pList);
			}
			else if(pList is List<SnmpSensor_ActionOidSet>)
			{
				XmlImport(Resources.SerializeActionFile, out pList);
			}
			else throw new SnmpException(Resources.ErrorSnmpTypeNotSupported);
		}

		/// <summary>
		/// Does the standard xml export.
		/// </summary>
		/// <typeparam name="T">Object of a list typ.</typeparam>
		/// <param name="pList">Defines which list will be exported.</param>
		/// <param name="pFileName">Defines the complete file path where the list will be saved.</param>
		public static void XmlExport<T>(IList<T> pList, String pFileName)
		{
			if(pList == null) throw new SnmpException(Resources.ErrorSnmpGeneral);
			if(pList.Count == 0) throw new SnmpException(Resources.ErrorSnmpGeneral);
            if(File.Exists(pFileName))
            {
                File.Copy(pFileName, pFileName + Resources.StrBackslash_bak, true);
            }
            XmlSerializer serializer = new XmlSerializer(pList.GetType());
            using (XmlTextWriter writer = new XmlTextWriter(pFileName, Encoding.Default))
            {
            	writer.Formatting = Formatting.Indented;
            	serializer.Serialize(writer, pList);
            }
        }

		/// <summary>
		/// Defines which file should be checked.
		/// </summary>
		/// <typeparam name="T">Defines which datatype the serialized file has. Only test-variant should be used.</typeparam>
		/// <param name="pData">Test-variant to check the type of the file.</param>
		/// <returns>Returns true if the file exists otherwise false.</returns>
		public static bool FileExists<T>(T pData)
		{
		    FileInfo file;

			if(pData is SnmpSensor_SnmpData) file = new FileInfo(Resources.SerializeSnmpFile);
			else if(pData is SnmpSensor_ActionOidSet) file = new FileInfo(Resources.SerializeActionFile);
			else file = new FileInfo(String.Empty);

			if(file.Exists)
			{
				if(file.Length > 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Does the standard xml import.
		/// </summary>
		/// <typeparam name="T">Object of a list typ.</typeparam>
		/// <param name="pFileName">Defines the complete file path where the list was saved.</param>
		/// <param name="pList"> Defines the list which should be imported.</param>
		public static void XmlImport<T>(String pFileName, out IList<T> pList)
		{
			pList = new List<T>();

			FileInfo file = new FileInfo(pFileName);
			if(file.Exists)
			{
				if(file.Length > 0)
				{
		            XmlSerializer serializer = new XmlSerializer(typeof(List<T>));
		            using (XmlTextReader reader = new XmlTextReader(pFileName))
		            {
		                reader.DtdProcessing = DtdProcessing.Prohibit;
		                pList = serializer.Deserialize(reader) as List<T>;
		            }
				}
			}

		    if(pList == null) throw new SnmpException(string.Format( CultureInfo.CurrentCulture, Resources.ErrorCantReadFile, pFileName ));
		    if(pList.Count == 0) throw new SnmpException(Resources.ErrorUnknown);
        }
		#endregion

		#region Position-Calculation
		/// <summary>
		/// Calculates the x and y-position for a child.
		/// </summary>
		/// <param name="pParentWidth">Defines the with of the parent.</param>
		/// <param name="pParentHeight">Defines the height of the parent.</param>
		/// <param name="pX">Defines the x-Pos of the parent.</param>
		/// <param name="pY">defines the y-pos of the parent.</param>
		/// <param name="pChildWidth">Defines the width of the child.</param>
		/// <param name="pChildHeight">Defines the height of the child.</param>
		/// <returns>Returns the calculated point in the parent for the child.</returns>
		public static Point CalculatePosition(int pParentWidth, int pParentHeight, int pX, int pY, int pChildWidth, int pChildHeight)
		{
			int parentWidth = pParentWidth;
			int parentHeight = pParentHeight;
			int parentPoint_X = pX;
			int parentPoint_Y = pY;
			int childWidth = pChildWidth;
			int childHeight = pChildHeight;
			int point_X = (parentWidth - childWidth) / 2 + parentPoint_X;
			int point_Y = (parentHeight - childHeight) / 2 + parentPoint_Y;
			return new Point(point_X, point_Y);
		}

		/// <summary>
		/// Calculates the x and y-position for a child.
		/// </summary>
		/// <param name="pParent">Defines the parent.</param>
		/// <param name="pChild">Defines the child.</param>
		/// <returns>Returns the calculated point in the parent for the child.</returns>
		public static Point CalculatePosition( System.Windows.Forms.Control pParent, System.Windows.Forms.Control pChild )
		{
			return CalculatePosition(pParent.Width, pParent.Height, pParent.Location.X, pParent.Location.Y, pChild.Width, pChild.Height);
		}

		/// <summary>
		/// Calculates the x and y-position for a child.
		/// </summary>
		/// <param name="pParentWidth"> Defines the width of the child.</param>
		/// <param name="pParentHeight">Defines the height of the parent.</param>
		/// <param name="pX">Defines the x-Pos of the parent.</param>
		/// <param name="pY">Defines the y-Pos of the parent.</param>
		/// <param name="pChild">Defines the child.</param>
		/// <returns>Returns the calculated point in the parent for the child.</returns>
		public static Point CalculatePosition( int pParentWidth, int pParentHeight, int pX, int pY, System.Windows.Forms.Control pChild )
		{
			return CalculatePosition(pParentWidth, pParentHeight, pX, pY, pChild.Width, pChild.Height);
		}
		#endregion
	}
}
