using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System;
using System.Globalization;
using System.Net.Sockets;
using Cysaren.DataModel.WMI;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Properties;

namespace Cysaren.ServerSentinel.Core.WMI
{
	/// <summary>
	/// This class provides fundamental WMI functionalities like creating a management scope and executing WMI queries.
	/// </summary>
	public class WmiHelper
	{
		/// <summary>
		/// Default constructor to initializes a new instance of the <see cref="WmiHelper"/> class.
		/// </summary>
		/// <param name="pHost">Host name or ip address.</param>
		/// <param name="pNamespacePath">Namespace path.</param>
		/// <param name="pUsername">User name.</param>
		/// <param name="pPassword">Password.</param>
		/// <param name="pDomain">Domain name.</param>
		public WmiHelper(string pHost, string pNamespacePath, string pUsername, string pPassword, string pDomain)
		{
			if (string.IsNullOrEmpty(pHost))
				throw new ArgumentNullException("pHost");

			if (string.IsNullOrEmpty(pNamespacePath))
				throw new ArgumentNullException("pNamespacePath");

			// Remove host name or ip address back slashes.
			if (pHost.StartsWith(Properties.Resources.SlashSlash, StringComparison.Ordinal))
				pHost = pHost.Substring(2);

			// Create a management scope.
			m_ManagementScope = CreateManagementScope(pHost, pNamespacePath, pUsername, pPassword, pDomain);

			CheckAvailabilityAndDCOM(pHost);

			try
			{
				m_ManagementScope.Connect();
			}
			catch (ManagementException ex)
			{
				if (ex.ErrorCode == ManagementStatus.AccessDenied)
					throw new WmiException(WmiErrorCode.AccessDenied, m_ManagementScope, WmiResources.Error_AccessDenied, ex);

				throw new WmiException(WmiErrorCode.UnknownHostError, m_ManagementScope, WmiResources.Error_UnknownHostError, ex);
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
				// 0x800706BA RPC Host is unavailable.
				if (ex.ErrorCode == -2147023174)
					throw new WmiException(WmiErrorCode.RPCServerUnavailable, m_ManagementScope, WmiResources.Error_RPCServerUnavailable, ex);

				// 0x800706D2 The RPC packet size exceeds the maximum completed bind time.
				if (ex.ErrorCode == -2147023838)
					throw new WmiException(WmiErrorCode.ServiceDisabled, m_ManagementScope, WmiResources.Error_ServiceDisabled, ex);

				throw new WmiException(WmiErrorCode.UnknownHostError, m_ManagementScope, WmiResources.Error_UnknownHostError, ex);
			}
			catch (UnauthorizedAccessException ex)
			{
				throw new WmiException(WmiErrorCode.UnauthorizedAccess, m_ManagementScope, WmiResources.Error_UnauthorizedAccess, ex);
			}
		}

		/// <summary>
		/// Executes an AssociatorsOf WMI query and returns a <see cref="IList{ResultSet}"/> that contains the results.
		/// </summary>
		/// <param name="pClass">The reference class to start the query.</param>
		/// <param name="pProperty">Name of the property.</param>
		/// <param name="pValue">The value of the property.</param>
		/// <param name="pWhere">The where clause.</param>
		/// <returns></returns>
		public IList<ResultSet> AssociatorsOf(string pClass, string pProperty, string pValue, string pWhere)
		{
			if (string.IsNullOrEmpty(pClass))
				throw new ArgumentNullException("pClass");

			if (string.IsNullOrEmpty(pProperty))
				throw new ArgumentNullException("pProperty");

			if (string.IsNullOrEmpty(pValue))
				throw new ArgumentNullException("pValue");

			var query = new ObjectQuery(string.Format(CultureInfo.InvariantCulture, "associators of {{{0}.{1}={2}}}{3}", pClass, pProperty, pValue, pWhere));

			return ExecuteQuery(query, null, false);
		}

		/// <summary>
		/// Checks the availability using a TCP socket connection.
		/// </summary>
		/// <param name="pHostname">
		/// Hostname.
		/// </param>
		private void CheckAvailabilityAndDCOM(string pHostname)
		{
			using (TcpClient tcpClient = new TcpClient())
			{
				try
				{
					pHostname = pHostname.Trim(new[] {
													  '\\',
													  '/'
												  });
					tcpClient.Connect(pHostname, 135); // DCOM Port = 135
				}
				catch (System.Net.Sockets.SocketException ex)
				{
					switch (ex.SocketErrorCode)
					{
						case SocketError.TimedOut:
							throw new WmiException(WmiErrorCode.TimedOut, m_ManagementScope, WmiResources.Error_TimedOut, ex);

						case SocketError.ConnectionRefused:
							throw new WmiException(WmiErrorCode.ConnectionRefused, m_ManagementScope, WmiResources.Error_ConnectionRefused, ex);

						case SocketError.HostNotFound:
							throw new WmiException(WmiErrorCode.HostNotFound, m_ManagementScope, WmiResources.Error_HostNotFound, ex);

						case SocketError.NoData:
							throw new WmiException(WmiErrorCode.NoData, m_ManagementScope, WmiResources.Error_NoData, ex);

						default:
							{
								throw new WmiException(WmiErrorCode.UnknownHostError, m_ManagementScope, WmiResources.Error_UnknownHostError, ex);
							}
					}
				}
			}
		}

		/// <summary>
		/// Helper method for obtaining the user domain name.
		/// </summary>
		/// <param name="pUsername">Use name.</param>
		/// <returns></returns>
		[Obsolete("Don't use this stupid method.")]
		public static string GetDomain(string pUsername)
		{
			var split = pUsername.Split('\\');
			return split[0];
		}

		/// <summary>
		/// Helper method for obtaining the user account name.
		/// </summary>
		/// <param name="pUsername"></param>
		/// <returns></returns>
		[Obsolete("Don't use this stupid method.")]
		public static string GetUserAccount(string pUsername)
		{
			var split = pUsername.Split('\\');
			return split[1];
		}

		/// <summary>
		/// Helper method for obtaining the ManagementScope with the specified "authority".
		/// </summary>
		/// <param name="pUncHost">Machine UNC name</param>
		/// <param name="pUsername"></param>
		/// <param name="pPassword"></param>
		/// <param name="pManagementPath">MGMT namespace</param>
		/// <returns></returns>
		[Obsolete("Don't use this stupid method.")]
		public static ManagementScope AcquireManagementScopeWithAuthority(string pUncHost, string pUsername, string pPassword, string pManagementPath)
		{
			var connection = new ConnectionOptions();
			if (string.IsNullOrEmpty(pUsername))
			{
				connection.Impersonation = ImpersonationLevel.Impersonate;
				connection.EnablePrivileges = true;
			}
			else
			{
				connection.Username = pUsername;
				connection.Password = pPassword;
				connection.Authority = Properties.Resources.NTLM_NONE;
			}

			return new ManagementScope(pUncHost + pManagementPath, connection);
		}

		/// <summary>
		/// Returns a new instance of a <see cref="ManagementScope"/> class.
		/// </summary>
		/// <param name="pHost">Host name or IP address.</param>
		/// <param name="pManagementPath">Management path (\\root\cimv2).</param>
		/// <param name="pUsername">User name.</param>
		/// <param name="pPassword">Password.</param>
		/// <param name="pDomain">Domain name.</param>
		/// <returns></returns>
		[Obsolete("Don't use this stupid method.")]
		public static ManagementScope AcquireManagementScope(string pHost, string pManagementPath, string pUsername, string pPassword, string pDomain)
		{
			var connection = new ConnectionOptions();

			if (pUsername != null && pPassword != null && pUsername.Length > 0)
			{
				connection.Username = pUsername;
				connection.Password = pPassword;

				if (string.IsNullOrEmpty(pDomain) == false)
					connection.Authority = Properties.Resources.NTLM + pDomain;
			}

			return new ManagementScope(pHost + pManagementPath, connection);
		}

		/// <summary>
		/// Returns a fresh instance of the <see cref="ManagementScope"/> class.
		/// </summary>
		/// <param name="pHost">The host name or IP address.</param>
		/// <param name="pNamespacePath">Namespace path (\\root\cimv2).</param>
		/// <param name="pUsername">User name.</param>
		/// <param name="pPassword">Password</param>
		/// <param name="pDomain">Domain name.</param>
		/// <returns></returns>
		private static ManagementScope CreateManagementScope(string pHost, string pNamespacePath, string pUsername, string pPassword, string pDomain)
		{
			if (string.IsNullOrEmpty(pHost))
				throw new ArgumentNullException("pHost");

			if (string.IsNullOrEmpty(pNamespacePath))
				throw new ArgumentNullException("pNamespacePath");

			ConnectionOptions connection = new ConnectionOptions();
			{
				if (string.IsNullOrEmpty(pUsername) == false)
				{
					connection.Username = pUsername;
					connection.Password = pPassword;
				}

				if (string.IsNullOrEmpty(pDomain) == false)
					connection.Authority = Properties.Resources.NTLM + pDomain;
			}

			var managementPath = new ManagementPath { Server = pHost, NamespacePath = pNamespacePath };
			return new ManagementScope(managementPath, connection);
		}

		/// <summary>
		/// Returns all properties of a WMI class based on an optional where clause.
		/// </summary>
		/// <param name="pFromClass">The WMI class.</param>
		/// <param name="pWhereClause">Optional where close.</param>
		/// <param name="pProperties">Properties to retrieve. If empty, all properties are retrieved</param>
		/// <returns>A <see cref="IList{ResultSet}"/> with the requested properties.</returns>
		public IList<ResultSet> Select(string pFromClass, string pWhereClause, params string[] pProperties)
		{
			if (string.IsNullOrEmpty(pFromClass))
				throw new ArgumentNullException("pFromClass");

			if (pProperties == null)
				throw new ArgumentNullException("pProperties");

			string whereClause = string.IsNullOrEmpty(pWhereClause) == false ? " WHERE " + pWhereClause : "";

			var query = new ObjectQuery(string.Format(CultureInfo.InvariantCulture, "SELECT {0} FROM {1}{2}", pProperties.Any() ? pProperties.ToString(Properties.Resources.Comma) : Properties.Resources.Star, pFromClass, whereClause));
			return ExecuteQuery(query, pProperties, false);
		}

		/// <summary>
		/// Returns the value for the given property. The first found ResultSet of the query is used.
		/// </summary>
		/// <param name="pFromClass">FROM WMI clause.</param>
		/// <param name="pPropertyName">Name of the property.</param>
		/// <returns>Value for the given property, default(T) if the expected return type <see cref="T"/> doesn't match the acutal type.</returns>
		public object SelectFirstValue(string pFromClass, string pPropertyName)
		{
			return SelectFirstValue<object>(pFromClass, pPropertyName);
		}

		/// <summary>
		/// Returns the value for the given property. The first found ResultSet of the query is used.
		/// </summary>
		/// <param name="pFromClass">From WMI clause.</param>
		/// <param name="pPropertyName">Name of the property.</param>
		/// <returns>Value for the given property, default(T) if the expected return type <see cref="T"/> doesn't match the acutal type.</returns>
		public T SelectFirstValue<T>(string pFromClass, string pPropertyName)
		{
			return SelectFirstValue<T>(pFromClass, null, pPropertyName);
		}

		/// <summary>
		/// Returns the value for the given property. The first found ResultSet of the query is used.
		/// </summary>
		/// <param name="pFromClass">From WMI clause.</param>
		/// <param name="pWhereClause">Where WMI clause.</param>
		/// <param name="pPropertyName">Name of the property.</param>
		/// <returns>Value for the given property, default(T) if the expected return type <see cref="T"/> doesn't match the acutal type.</returns>
		public object SelectFirstValue(string pFromClass, string pWhereClause, string pPropertyName)
		{
			return SelectFirstValue<object>(pFromClass, pWhereClause, pPropertyName);
		}

		/// <summary>
		/// Returns the value for the given property. The first found <see cref="ResultSet"/> of the query is used.
		/// </summary>
		/// <param name="pFromClass">From WMI clause.</param>
		/// <param name="pWhereClause">Where WMI clause.</param>
		/// <param name="pPropertyName">Name of the property.</param>
		/// <returns>Value for the given property, default(T) if the expected return type <see cref="T"/> doesn't match the acutal type.</returns>
		public T SelectFirstValue<T>(string pFromClass, string pWhereClause, string pPropertyName)
		{
			if (string.IsNullOrEmpty(pFromClass))
				throw new ArgumentNullException("pFromClass");

			if (string.IsNullOrEmpty(pPropertyName))
				throw new ArgumentNullException("pPropertyName");

			ResultSet result = SelectFirst(pFromClass, pWhereClause, pPropertyName);
			if(result == null)
				return default(T);

			if (result.Any() == false)
				return default(T);

			object value = result[pPropertyName];
			return value is T ? (T)value : default(T);
		}

		/// <summary>
		/// Queries the <see cref="ManagementObject"/> of the given class based on the where clause and return only the first <see cref="ManagementObject"/>.
		/// </summary>
		/// <param name="pFromClass">From WMI clause.</param>
		/// <param name="pWhereClause">Where WMI clause.</param>
		/// <param name="pProperties">Properties to retrieve. If empty, all properties are retrieved.</param>
		/// <returns>The first <see cref="ManagementObject"/> of a <see cref="ManagementObjectCollection"/> or <c>null</c>.</returns>
		public ResultSet SelectFirst(string pFromClass, string pWhereClause, params string[] pProperties)
		{
			if (string.IsNullOrEmpty(pFromClass))
				throw new ArgumentNullException("pFromClass");

			if (pProperties == null)
				throw new ArgumentNullException("pProperties");

			string whereClause = string.IsNullOrEmpty(pWhereClause) == false ? " WHERE " + pWhereClause : "";

			var query = new ObjectQuery(string.Format(CultureInfo.InvariantCulture, "SELECT {0} FROM {1}{2}",  pProperties.Any() ? pProperties.ToString(Properties.Resources.Comma) : Properties.Resources.Star, pFromClass, whereClause));
			var resultSets = ExecuteQuery(query, pProperties, true);

			if (resultSets.Any() == false) return null;

			ResultSet result = resultSets[0];
			if (result.Any() == false) return null;

			return result;
		}

		private IList<ResultSet> ExecuteQuery(ObjectQuery pQuery, string[] pProperties, bool pOnlyFirst)
		{
			var options = new EnumerationOptions();
            options.Rewindable = true;

			var searcher = new ManagementObjectSearcher(m_ManagementScope, pQuery, options);

			try
			{
				// Get the results of the query.
			    IList<ResultSet> resultSets = new List<ResultSet>();

				// Get the collection of ManagementObjects.
				using (var result = searcher.Get())
				{

				// If no results (empty collection), return an empty resultSet list.
				if (result.Count == 0)
					return resultSets;

				using (var enumerator = result.GetEnumerator())
				{
				    while (true)
				    {
				        if (enumerator.MoveNext() == false) break;

				        ManagementBaseObject managementObject = enumerator.Current;

				        if (pProperties == null || pProperties.Any() == false)
				        {
				            resultSets.Add(new ResultSet(managementObject.Properties.Cast<PropertyData>().ToDictionary(property => property.Name, property => property.Value)));
				        }
				        else
				        {
				            resultSets.Add(new ResultSet(pProperties.ToDictionary(property => property, property => managementObject[property])));
				        }

				        managementObject.Dispose();

				        if (pOnlyFirst) break;
				    }
				}

			    return resultSets;
				}
			}
			catch (ManagementException ex)
			{
				if (ex.ErrorCode == ManagementStatus.InvalidQuery)
					throw new WmiException(WmiErrorCode.InvalidQuery, m_ManagementScope, pQuery, ex.Message, ex);

				if (ex.ErrorCode == ManagementStatus.InvalidClass)
					throw new WmiException(WmiErrorCode.InvalidClass, m_ManagementScope, pQuery, WmiResources.Error_InvalidClass, ex);

				if (ex.ErrorCode == ManagementStatus.NotFound)
					throw new WmiException(WmiErrorCode.PropertyNotFound, m_ManagementScope, pQuery, ex.Message, ex);

				throw new WmiException(WmiErrorCode.UnknownQueryError, m_ManagementScope, ex.Message, ex);
			}
			finally
			{
				if (searcher != null)
					searcher.Dispose();
			}
		}

		private readonly ManagementScope m_ManagementScope;
	}
}
