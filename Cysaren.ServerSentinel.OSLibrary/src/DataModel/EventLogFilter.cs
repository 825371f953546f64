using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Management;

namespace Cysaren.DataModel
{
	/// <summary>
///  Defines a filter for searching event log entries on local or remote machines.
/// </summary>
public class EventLogFilter
	{
		#region Private Member Variables

		private bool m_Exclude;

		private IList<EventLogEntryType> m_EventTypes;
		private IList<string> m_Computers;
		private IList<string> m_EventCategories;
		private IList<int> m_EventIDsInclude;
		private IList<string> m_EventLogs;
		private IList<string> m_EventSources;
		private IList<string> m_Usernames;
		private string m_Host;

		#endregion
		#region Public Properties

		/// <summary>
/// 	Gets / sets Computers to Computers.
/// </summary>
public IList<string> Computers
		{
			get
			{
				if (m_Computers == null)
					return new List<string>(   );
					return m_Computers;
			}

			set { m_Computers = value; }
		}

		/// <summary>
/// 	Gets / sets category to categories filter.
/// </summary>
public IList<string> EventCategories
		{
			get
			{
				if (m_EventCategories == null)
					return new List<string>(   );
					return m_EventCategories;
			}

			set { m_EventCategories = value; }
		}

		/// <summary>
/// 	Gets / sets Event IDs to Event IDs.
/// </summary>
public IList<int> EventIDs
		{
			get
			{
				if (m_EventIDsInclude == null)
					return new List<int>(   );
					return m_EventIDsInclude;
			}

			set { m_EventIDsInclude = value; }
		}

		/// <summary>
/// 	Gets / sets Log to Event Logs.
/// </summary>
public IList<string> EventLogs
		{
			get
			{
				if (m_EventLogs == null)
					return new List<string>(   );
					return m_EventLogs;
			}

			set { m_EventLogs = value; }
		}

		/// <summary>
/// 	Gets / sets Event sources filter.
/// </summary>
public IList<string> EventSources
		{
			get
			{
				if (m_EventSources == null)
					return new List<string>(   );
					return m_EventSources;
			}

			set { m_EventSources = value; }
		}

		/// <summary>
/// 	Gets / sets EventType to EventTypes.
/// </summary>
public IList<EventLogEntryType> EventTypes
		{
			get
			{
				if (m_EventTypes == null)
					return new List<EventLogEntryType>(   );
					return m_EventTypes;
			}

			set { m_EventTypes = value; }
		}

		/// <summary>
/// 	Gets / sets Exclude Match to exclude.
/// </summary>
public bool Exclude
		{
			get { return m_Exclude; }
			set { m_Exclude = value; }
		}

		/// <summary>
/// 	Gets / sets Usernames to Users.
/// </summary>
public IList<string> Usernames
		{
			get
			{
				if (m_Usernames == null)
					return new List<string>(   );
					return m_Usernames;
			}

			set { m_Usernames = value; }
		}

		/// <summary>
/// 	Gets / sets Host to Computer Hostname.
/// </summary>
public string Host
		{
			get { return m_Host; }
			set { m_Host = value; }
		}

		#endregion
		#region Public Methods

		/// <summary>
///  Converts this class (filter) into a WMI EventLogchange WMI query.
/// </summary>
///  <returns>The WMI EventLogchange WMI query.</returns>
public WqlEventQuery CreateWMIQuery()
		{
			WqlEventQuery query = default(WqlEventQuery);
			string criteria = default(string);

			query = new WqlEventQuery("__InstanceCreationEvent", "TargetInstance ISA \"Win32_NTLogEvent\"");

			criteria = CreateIn(EventLogs, "Logfile");
			criteria += CreateIn(EventSources, "SourceName");
			criteria += CreateIn((from x in EventIDs
			                      select x.ToString( CultureInfo.InvariantCulture )).ToList(), "EventCode");
			criteria += CreateInEventType(EventTypes);
			criteria += CreateIn(EventCategories, "CategoryString");
			criteria += CreateIn(Usernames, "User");
			query.Condition += m_Exclude && criteria.Length > 0 ? " AND NOT (" + criteria.Substring(" AND ".Length) + ")" : criteria;

			return query;
		}

		/// <summary>
///  Determines if the specified event log matches this settings / filter (the entry does not name its log, so the logs are not checked).
/// </summary>
///  <param name="pEventLogEntry">Event Log Entry to match.</param>
///  <returns>True if event log entry matches this filter (with Exclude: does not match it). False otherwise.</returns>
public bool IsMatch(EventLogEntry pEventLogEntry)
		{
			if (EventTypes.Count > 0 && !EventTypes.Contains(pEventLogEntry.EntryType))
				return m_Exclude;

			if (EventSources.Count > 0 && !EventSources.Contains(pEventLogEntry.Source))
				return m_Exclude;

			if (EventIDs.Count > 0 && !EventIDs.Contains((int)(pEventLogEntry.InstanceId & 0xFFFF)))
				return m_Exclude;

			if (EventCategories.Count > 0 && !EventCategories.Contains(pEventLogEntry.Category))
				return m_Exclude;

			if (Usernames.Count > 0 && !Usernames.Contains(pEventLogEntry.UserName))
				return m_Exclude;

			return !m_Exclude;
		}
		#endregion
		#region Private Methods

		private static string CreateIn(IList<string> pList, string pProperty)
		{
			string result = default(string);
			int index = default(int);

			if (pList.Count == 0)
				return string.Empty;
			result = string.Format(CultureInfo.InvariantCulture, " AND (TargetInstance.{0} = '{1}'", pProperty, EscapeWql(pList[0]));
			for (index = 1; index < pList.Count; index++)
				result = result + string.Format(CultureInfo.InvariantCulture, " OR TargetInstance.{0} = '{1}'", pProperty, EscapeWql(pList[index]));
			return result + ")";
		}

		private static string EscapeWql(string pValue)
		{
			if (pValue == null)
				return null;
			return pValue.Replace("\\", "\\\\").Replace("'", "\\'");
		}

		private static string CreateInEventType(IList<EventLogEntryType> pList)
		{
			string result = default(string);
			int index = default(int);

			if (pList.Count == 0)
				return string.Empty;
			result = string.Format(CultureInfo.InvariantCulture, " AND (TargetInstance.EventType = '{0}'", GetWMILogEventType(pList[0]));
			for (index = 1; index < pList.Count; index++)
				result = result + string.Format(CultureInfo.InvariantCulture, " OR TargetInstance.EventType = '{0}'", GetWMILogEventType(pList[index]));
			result = result + ")";
			return result;
		}

		private static int GetWMILogEventType(EventLogEntryType pEventType)
		{
			switch (pEventType)
			{
				case EventLogEntryType.Error: return 1;
				case EventLogEntryType.Warning: return 2;
				case EventLogEntryType.Information: return 3;
				case EventLogEntryType.SuccessAudit: return 4;
				case EventLogEntryType.FailureAudit: return 5;
				default: return -1;
			}
		}

		#endregion
	}
}
