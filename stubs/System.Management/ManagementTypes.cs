/*
 * Stand-in for the WMI host (System.Management). Mono's System.Management throws NotImplementedException,
 * so this plain, unsigned assembly of the same name carries the members the project calls and answers the
 * WQL queries from this machine (see Repository.cs and LocalProviders.cs). Remote hosts are not reachable:
 * a connection to another machine fails as an unavailable RPC server does.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace System.Management
{
    public enum CimType
    {
        None = 0, SInt16 = 2, SInt32 = 3, Real32 = 4, Real64 = 5, String = 8, Boolean = 11, Object = 13,
        SInt8 = 16, UInt8 = 17, UInt16 = 18, UInt32 = 19, SInt64 = 20, UInt64 = 21,
        DateTime = 101, Reference = 102, Char16 = 103
    }

    public enum ManagementStatus
    {
        NoError = 0,
        Timedout = 262148,
        Failed = -2147217407,
        NotFound = -2147217406,
        AccessDenied = -2147217405,
        InvalidParameter = -2147217400,
        InvalidClass = -2147217392,
        InvalidNamespace = -2147217394,
        NotSupported = -2147217396,
        InvalidQuery = -2147217385,
        InvalidMethod = -2147217363,
        InvalidMethodParameters = -2147217362
    }

    public enum ImpersonationLevel { Default, Anonymous, Identify, Impersonate, Delegate }

    public enum AuthenticationLevel { Default, None, Connect, Call, Packet, PacketIntegrity, PacketPrivacy, Unchanged }

    [Serializable]
    public class ManagementException : SystemException
    {
        public ManagementException(ManagementStatus pStatus, string pMessage) : base(pMessage)
        {
            ErrorCode = pStatus;
            HResult = (int)pStatus;
        }

        public ManagementStatus ErrorCode { get; private set; }
    }

    public class ConnectionOptions
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Authority { get; set; }
        public bool EnablePrivileges { get; set; }
        public ImpersonationLevel Impersonation { get; set; } = ImpersonationLevel.Impersonate;
        public AuthenticationLevel Authentication { get; set; } = AuthenticationLevel.Unchanged;
        public TimeSpan Timeout { get; set; } = TimeSpan.MaxValue;
    }

    public class ObjectGetOptions
    {
        public bool UseAmendedQualifiers { get; set; }
    }

    public class EnumerationOptions
    {
        public bool Rewindable { get; set; } = true;
        public bool ReturnImmediately { get; set; } = true;
        public int BlockSize { get; set; } = 1;
    }

    public class EventWatcherOptions
    {
        public TimeSpan Timeout { get; set; } = TimeSpan.MaxValue;
    }

    public class InvokeMethodOptions
    {
    }

    /// <summary>
    /// A WMI object path: \\server\namespace:Class.Key="value".
    /// </summary>
    public class ManagementPath
    {
        public ManagementPath()
        {
        }

        public ManagementPath(string pPath)
        {
            Path = pPath;
        }

        public string Server { get; set; }

        public string NamespacePath { get; set; }

        public string ClassName { get; set; }

        public string RelativePath { get; set; }

        public bool IsClass
        {
            get { return !string.IsNullOrEmpty(ClassName) && RelativePath == ClassName; }
        }

        public string Path
        {
            get
            {
                var lPath = string.Empty;
                if (!string.IsNullOrEmpty(Server)) lPath = @"\\" + Server;
                if (!string.IsNullOrEmpty(NamespacePath)) lPath += (lPath.Length > 0 ? @"\" : string.Empty) + NamespacePath.TrimStart('\\');
                if (!string.IsNullOrEmpty(RelativePath)) lPath += (lPath.Length > 0 ? ":" : string.Empty) + RelativePath;
                return lPath;
            }
            set
            {
                Server = null;
                NamespacePath = null;
                ClassName = null;
                RelativePath = null;
                if (string.IsNullOrEmpty(value)) return;
                var lRest = value;
                var lColon = lRest.IndexOf(':');
                if (lColon >= 0)
                {
                    var lNamespace = lRest.Substring(0, lColon);
                    lRest = lRest.Substring(lColon + 1);
                    if (lNamespace.StartsWith(@"\\", StringComparison.Ordinal))
                    {
                        var lSlash = lNamespace.IndexOf('\\', 2);
                        Server = lSlash < 0 ? lNamespace.Substring(2) : lNamespace.Substring(2, lSlash - 2);
                        lNamespace = lSlash < 0 ? string.Empty : lNamespace.Substring(lSlash + 1);
                    }
                    NamespacePath = lNamespace;
                }
                else if (!lRest.Contains(".") && !lRest.Contains("=") && lRest.Contains("\\"))
                {
                    // A namespace only (\\server\root\cimv2 or root\cimv2).
                    if (lRest.StartsWith(@"\\", StringComparison.Ordinal))
                    {
                        var lSlash = lRest.IndexOf('\\', 2);
                        Server = lSlash < 0 ? lRest.Substring(2) : lRest.Substring(2, lSlash - 2);
                        lRest = lSlash < 0 ? string.Empty : lRest.Substring(lSlash + 1);
                    }
                    NamespacePath = lRest;
                    return;
                }
                RelativePath = lRest;
                var lEnd = lRest.IndexOfAny(new[] { '.', '=' });
                ClassName = lEnd < 0 ? lRest : lRest.Substring(0, lEnd);
            }
        }

        public override string ToString()
        {
            return Path;
        }
    }

    public class ManagementScope
    {
        public ManagementScope()
            : this(new ManagementPath(@"root\cimv2"), null)
        {
        }

        public ManagementScope(string pPath)
            : this(new ManagementPath(pPath), null)
        {
        }

        public ManagementScope(string pPath, ConnectionOptions pOptions)
            : this(new ManagementPath(pPath), pOptions)
        {
        }

        public ManagementScope(ManagementPath pPath, ConnectionOptions pOptions)
        {
            Path = pPath ?? new ManagementPath(@"root\cimv2");
            Options = pOptions ?? new ConnectionOptions();
        }

        public ManagementPath Path { get; set; }

        public ConnectionOptions Options { get; set; }

        public bool IsConnected { get; private set; }

        /// <summary>
        /// Only the host and the namespace are checked here. Options, which holds the username,
        /// password, authority and impersonation settings, is never read, whereas System.Management
        /// uses them to connect.
        /// </summary>
        public void Connect()
        {
            Repository.CheckHost(Path.Server);
            Repository.CheckNamespace(NamespaceName);
            IsConnected = true;
        }

        internal string NamespaceName
        {
            get { return Repository.NormalizeNamespace(Path.NamespacePath); }
        }

        internal void EnsureConnected()
        {
            if (!IsConnected) Connect();
        }
    }

    public class ObjectQuery
    {
        public ObjectQuery()
        {
        }

        public ObjectQuery(string pQuery)
        {
            QueryString = pQuery;
        }

        public virtual string QueryString { get; set; }

        public virtual string QueryLanguage
        {
            get { return "WQL"; }
            // The setter ignores its value, so QueryLanguage always reads "WQL". In
            // System.Management the setter stores the value given.
            set { }
        }

        public override string ToString()
        {
            return QueryString;
        }
    }

    public class WqlObjectQuery : ObjectQuery
    {
        public WqlObjectQuery()
        {
        }

        public WqlObjectQuery(string pQuery) : base(pQuery)
        {
        }
    }

    public class EventQuery : ObjectQuery
    {
        public EventQuery()
        {
        }

        public EventQuery(string pQuery) : base(pQuery)
        {
        }
    }

    /// <summary>
    /// SELECT * FROM EventClass [WITHIN seconds] [WHERE condition], built from its parts.
    /// </summary>
    public class WqlEventQuery : EventQuery
    {
        private string m_QueryString;

        public WqlEventQuery()
        {
        }

        public WqlEventQuery(string pQueryOrEventClassName)
        {
            // A full query string is kept as it is, and EventClassName, Condition and
            // WithinInterval stay unset. System.Management instead parses the string into those
            // properties.
            if (pQueryOrEventClassName != null && pQueryOrEventClassName.TrimStart().StartsWith("select", StringComparison.OrdinalIgnoreCase))
                m_QueryString = pQueryOrEventClassName;
            else
                EventClassName = pQueryOrEventClassName;
        }

        public WqlEventQuery(string pEventClassName, string pCondition)
        {
            EventClassName = pEventClassName;
            Condition = pCondition;
        }

        public WqlEventQuery(string pEventClassName, TimeSpan pWithinInterval, string pCondition)
        {
            EventClassName = pEventClassName;
            WithinInterval = pWithinInterval;
            Condition = pCondition;
        }

        public string EventClassName { get; set; }

        public string Condition { get; set; }

        public TimeSpan WithinInterval { get; set; }

        public override string QueryString
        {
            get
            {
                if (m_QueryString != null) return m_QueryString;
                var lQuery = "select * from " + EventClassName;
                if (WithinInterval != TimeSpan.Zero)
                    lQuery += " within " + WithinInterval.TotalSeconds.ToString(CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(Condition))
                    lQuery += " where " + Condition;
                return lQuery;
            }
            set { m_QueryString = value; }
        }
    }

    public class QualifierData
    {
        internal QualifierData(string pName, object pValue)
        {
            Name = pName;
            Value = pValue;
        }

        public string Name { get; private set; }

        public object Value { get; set; }
    }

    public class QualifierDataCollection : ICollection, IEnumerable
    {
        private readonly List<QualifierData> m_Items = new List<QualifierData>();

        internal QualifierDataCollection(IEnumerable<QualifierData> pItems)
        {
            if (pItems != null) m_Items.AddRange(pItems);
        }

        public QualifierData this[string pName]
        {
            get
            {
                var lItem = m_Items.FirstOrDefault(x => string.Equals(x.Name, pName, StringComparison.OrdinalIgnoreCase));
                if (lItem == null) throw new ManagementException(ManagementStatus.NotFound, "Not found");
                return lItem;
            }
        }

        public int Count { get { return m_Items.Count; } }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }
        public void CopyTo(Array pArray, int pIndex) { ((ICollection)m_Items).CopyTo(pArray, pIndex); }
        public IEnumerator GetEnumerator() { return m_Items.GetEnumerator(); }
    }

    public class PropertyData
    {
        private object m_Value;

        internal PropertyData(string pName, CimType pType, bool pIsArray, object pValue, string pOrigin)
        {
            Name = pName;
            Type = pType;
            IsArray = pIsArray;
            m_Value = pValue;
            Origin = pOrigin;
        }

        public string Name { get; private set; }

        public CimType Type { get; private set; }

        public bool IsArray { get; private set; }

        /// <summary>
        /// This is always true in this stub. In System.Management it is false for a property
        /// inherited from a base class.
        /// </summary>
        public bool IsLocal { get { return true; } }

        public string Origin { get; private set; }

        public QualifierDataCollection Qualifiers
        {
            // This always returns an empty collection. System.Management returns the qualifiers
            // declared on the property.
            get { return new QualifierDataCollection(null); }
        }

        public object Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }

    public class PropertyDataCollection : ICollection, IEnumerable
    {
        private readonly List<PropertyData> m_Items = new List<PropertyData>();

        internal PropertyDataCollection()
        {
        }

        internal void Set(PropertyData pData)
        {
            m_Items.RemoveAll(x => string.Equals(x.Name, pData.Name, StringComparison.OrdinalIgnoreCase));
            m_Items.Add(pData);
        }

        internal PropertyData Find(string pName)
        {
            return m_Items.FirstOrDefault(x => string.Equals(x.Name, pName, StringComparison.OrdinalIgnoreCase));
        }

        public PropertyData this[string pName]
        {
            get
            {
                var lItem = Find(pName);
                if (lItem == null) throw new ManagementException(ManagementStatus.NotFound, "Not found");
                return lItem;
            }
        }

        public void Add(string pName, object pValue)
        {
            Set(new PropertyData(pName, CimTypes.Of(pValue), pValue is Array && !(pValue is string), pValue, null));
        }

        public void Remove(string pName)
        {
            m_Items.RemoveAll(x => string.Equals(x.Name, pName, StringComparison.OrdinalIgnoreCase));
        }

        public int Count { get { return m_Items.Count; } }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }
        public void CopyTo(Array pArray, int pIndex) { ((ICollection)m_Items).CopyTo(pArray, pIndex); }
        public IEnumerator GetEnumerator() { return m_Items.ToList().GetEnumerator(); }
    }

    public class MethodData
    {
        internal MethodData(string pName, ManagementBaseObject pInParameters, ManagementBaseObject pOutParameters, string pOrigin)
        {
            Name = pName;
            InParameters = pInParameters;
            OutParameters = pOutParameters;
            Origin = pOrigin;
        }

        public string Name { get; private set; }
        public ManagementBaseObject InParameters { get; private set; }
        public ManagementBaseObject OutParameters { get; private set; }
        public string Origin { get; private set; }

        public QualifierDataCollection Qualifiers
        {
            // This always returns an empty collection, unlike System.Management, which returns the
            // method's declared qualifiers.
            get { return new QualifierDataCollection(null); }
        }
    }

    public class MethodDataCollection : ICollection, IEnumerable
    {
        private readonly List<MethodData> m_Items;

        internal MethodDataCollection(IEnumerable<MethodData> pItems)
        {
            m_Items = pItems.ToList();
        }

        public MethodData this[string pName]
        {
            get
            {
                var lItem = m_Items.FirstOrDefault(x => string.Equals(x.Name, pName, StringComparison.OrdinalIgnoreCase));
                if (lItem == null) throw new ManagementException(ManagementStatus.InvalidMethod, "Invalid method");
                return lItem;
            }
        }

        public int Count { get { return m_Items.Count; } }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }
        public void CopyTo(Array pArray, int pIndex) { ((ICollection)m_Items).CopyTo(pArray, pIndex); }
        public IEnumerator GetEnumerator() { return m_Items.GetEnumerator(); }
    }

    /// <summary>
    /// A WMI object: its properties, system properties (__CLASS, __NAMESPACE, __PATH, …) and qualifiers.
    /// </summary>
    public class ManagementBaseObject : Component, ICloneable
    {
        private PropertyDataCollection m_Properties = new PropertyDataCollection();
        private PropertyDataCollection m_SystemProperties = new PropertyDataCollection();

        internal ManagementBaseObject()
        {
        }

        internal WmiClass WmiClass { get; set; }

        internal string NamespaceName { get; set; }

        public PropertyDataCollection Properties
        {
            get { return m_Properties; }
        }

        public PropertyDataCollection SystemProperties
        {
            get { return m_SystemProperties; }
        }

        public QualifierDataCollection Qualifiers
        {
            get { return new QualifierDataCollection(WmiClass == null ? null : WmiClass.Qualifiers); }
        }

        public virtual ManagementPath ClassPath
        {
            get
            {
                var lClass = WmiClass == null ? null : WmiClass.Name;
                return new ManagementPath { NamespacePath = NamespaceName, ClassName = lClass, RelativePath = lClass };
            }
        }

        public object this[string pPropertyName]
        {
            get { return GetPropertyValue(pPropertyName); }
            set { SetPropertyValue(pPropertyName, value); }
        }

        public object GetPropertyValue(string pPropertyName)
        {
            if (pPropertyName != null && pPropertyName.StartsWith("__", StringComparison.Ordinal))
                return m_SystemProperties[pPropertyName].Value;
            return m_Properties[pPropertyName].Value;
        }

        public void SetPropertyValue(string pPropertyName, object pValue)
        {
            m_Properties[pPropertyName].Value = pValue;
        }

        internal void SetProperty(string pName, CimType pType, bool pIsArray, object pValue)
        {
            m_Properties.Set(new PropertyData(pName, pType, pIsArray, pValue, WmiClass == null ? null : WmiClass.Name));
        }

        internal void SetSystemProperty(string pName, CimType pType, bool pIsArray, object pValue)
        {
            m_SystemProperties.Set(new PropertyData(pName, pType, pIsArray, pValue, "___SYSTEM"));
        }

        internal void CopyFrom(ManagementBaseObject pSource)
        {
            WmiClass = pSource.WmiClass;
            NamespaceName = pSource.NamespaceName;
            // The clone is given the same property collections as its source, not copies. A value
            // set on either object therefore shows in both, whereas a System.Management clone has
            // its own copy.
            m_Properties = pSource.m_Properties;
            m_SystemProperties = pSource.m_SystemProperties;
        }

        public virtual object Clone()
        {
            var lClone = new ManagementBaseObject();
            lClone.CopyFrom(this);
            return lClone;
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        private ManagementPath m_Path;

        public ManagementObject()
        {
        }

        public ManagementObject(string pPath)
            : this(null, new ManagementPath(pPath), null)
        {
        }

        public ManagementObject(ManagementScope pScope, ManagementPath pPath, ObjectGetOptions pOptions)
        {
            m_Path = pPath;
            Scope = pScope ?? new ManagementScope(new ManagementPath { Server = pPath == null ? null : pPath.Server, NamespacePath = pPath == null || string.IsNullOrEmpty(pPath.NamespacePath) ? @"root\cimv2" : pPath.NamespacePath }, null);
            Options = pOptions ?? new ObjectGetOptions();
        }

        public ManagementScope Scope { get; set; }

        public ObjectGetOptions Options { get; set; }

        public virtual ManagementPath Path
        {
            get { return m_Path; }
            set { m_Path = value; }
        }

        public override ManagementPath ClassPath
        {
            get
            {
                if (WmiClass == null && m_Path != null && !string.IsNullOrEmpty(m_Path.ClassName))
                    return new ManagementPath { NamespacePath = Scope.Path.NamespacePath, ClassName = m_Path.ClassName, RelativePath = m_Path.ClassName };
                return base.ClassPath;
            }
        }

        /// <summary>
        /// Binds this object to the instance (or class) its path names.
        /// </summary>
        public void Get()
        {
            Scope.EnsureConnected();
            var lFound = Repository.Resolve(Scope.NamespaceName, m_Path);
            CopyFrom(lFound);
        }

        public ManagementBaseObject GetMethodParameters(string pMethodName)
        {
            EnsureBound();
            var lMethod = WmiClass.FindMethod(pMethodName);
            if (lMethod == null)
                throw new ManagementException(ManagementStatus.InvalidMethod, "Invalid method");
            return lMethod.CreateInParameters(NamespaceName);
        }

        public ManagementBaseObject InvokeMethod(string pMethodName, ManagementBaseObject pInParameters, InvokeMethodOptions pOptions)
        {
            EnsureBound();
            var lMethod = WmiClass.FindMethod(pMethodName);
            if (lMethod == null)
                throw new ManagementException(ManagementStatus.InvalidMethod, "Invalid method");
            return lMethod.Invoke(this, pInParameters);
        }

        public object InvokeMethod(string pMethodName, object[] pArguments)
        {
            EnsureBound();
            var lMethod = WmiClass.FindMethod(pMethodName);
            if (lMethod == null)
                throw new ManagementException(ManagementStatus.InvalidMethod, "Invalid method");
            var lIn = lMethod.CreateInParameters(NamespaceName);
            if (lIn != null && pArguments != null)
            {
                var i = 0;
                foreach (PropertyData lParameter in lIn.Properties)
                    if (i < pArguments.Length) lParameter.Value = pArguments[i++];
            }
            var lOut = lMethod.Invoke(this, lIn);
            return lOut == null || lOut.Properties.Find("ReturnValue") == null ? null : lOut["ReturnValue"];
        }

        private void EnsureBound()
        {
            if (WmiClass == null) Get();
        }

        public override object Clone()
        {
            var lClone = new ManagementObject(Scope, m_Path, Options);
            lClone.CopyFrom(this);
            return lClone;
        }
    }

    public class ManagementClass : ManagementObject
    {
        public ManagementClass()
        {
        }

        public ManagementClass(string pPath)
            : base(pPath)
        {
        }

        public ManagementClass(string pScope, string pPath, ObjectGetOptions pOptions)
            : base(new ManagementScope(pScope), new ManagementPath(pPath), pOptions)
        {
        }

        public ManagementClass(ManagementScope pScope, ManagementPath pPath, ObjectGetOptions pOptions)
            : base(pScope, pPath, pOptions)
        {
        }

        public MethodDataCollection Methods
        {
            get
            {
                if (WmiClass == null) Get();
                return new MethodDataCollection(WmiClass.Methods.Select(x => new MethodData(x.Name, x.CreateInParameters(NamespaceName), x.CreateOutParameters(NamespaceName), WmiClass.Name)));
            }
        }

        public ManagementObjectCollection GetInstances()
        {
            if (WmiClass == null) Get();
            return new ManagementObjectCollection(WmiClass.Instances(NamespaceName).Cast<ManagementBaseObject>().ToList());
        }
    }

    public class ManagementObjectCollection : ICollection, IEnumerable, IDisposable
    {
        private readonly List<ManagementBaseObject> m_Items;

        internal ManagementObjectCollection(List<ManagementBaseObject> pItems)
        {
            m_Items = pItems;
        }

        public int Count { get { return m_Items.Count; } }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }
        public void CopyTo(Array pArray, int pIndex) { ((ICollection)m_Items).CopyTo(pArray, pIndex); }

        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(m_Items);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// The body is empty. In System.Management, Dispose releases the underlying WMI enumerator.
        /// </summary>
        public void Dispose()
        {
        }

        public class ManagementObjectEnumerator : IEnumerator, IDisposable
        {
            private readonly List<ManagementBaseObject> m_Items;
            private int m_Index = -1;

            internal ManagementObjectEnumerator(List<ManagementBaseObject> pItems)
            {
                m_Items = pItems;
            }

            public ManagementBaseObject Current
            {
                get { return m_Items[m_Index]; }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                return ++m_Index < m_Items.Count;
            }

            public void Reset()
            {
                m_Index = -1;
            }

            public void Dispose()
            {
            }
        }
    }

    public class ManagementObjectSearcher : Component
    {
        public ManagementObjectSearcher()
            : this(new ManagementScope(), new ObjectQuery(), null)
        {
        }

        public ManagementObjectSearcher(string pQuery)
            : this(new ManagementScope(), new ObjectQuery(pQuery), null)
        {
        }

        public ManagementObjectSearcher(string pScope, string pQuery)
            : this(new ManagementScope(pScope), new ObjectQuery(pQuery), null)
        {
        }

        public ManagementObjectSearcher(ObjectQuery pQuery)
            : this(new ManagementScope(), pQuery, null)
        {
        }

        public ManagementObjectSearcher(ManagementScope pScope, ObjectQuery pQuery)
            : this(pScope, pQuery, null)
        {
        }

        public ManagementObjectSearcher(ManagementScope pScope, ObjectQuery pQuery, EnumerationOptions pOptions)
        {
            Scope = pScope ?? new ManagementScope();
            Query = pQuery;
            Options = pOptions ?? new EnumerationOptions();
        }

        public ManagementScope Scope { get; set; }

        public ObjectQuery Query { get; set; }

        public EnumerationOptions Options { get; set; }

        /// <summary>
        /// Options is stored by the constructors but never read here, so Rewindable,
        /// ReturnImmediately and BlockSize change nothing. System.Management passes them to the
        /// query.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            Scope.EnsureConnected();
            var lQuery = Wql.Parse(Query == null ? null : Query.QueryString);
            return new ManagementObjectCollection(Repository.Execute(Scope.NamespaceName, lQuery));
        }
    }

    public class EventArrivedEventArgs : EventArgs
    {
        internal EventArrivedEventArgs(ManagementBaseObject pNewEvent)
        {
            NewEvent = pNewEvent;
        }

        public ManagementBaseObject NewEvent { get; private set; }
    }

    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class StoppedEventArgs : EventArgs
    {
        internal StoppedEventArgs(ManagementStatus pStatus)
        {
            Status = pStatus;
        }

        public ManagementStatus Status { get; private set; }
    }

    public delegate void StoppedEventHandler(object sender, StoppedEventArgs e);

    public class ManagementDateTimeConverter
    {
        private ManagementDateTimeConverter()
        {
        }

        /// <summary>
        /// yyyymmddHHMMSS.mmmmmmsUUU (UUU: minutes from UTC).
        /// </summary>
        public static DateTime ToDateTime(string pDmtfDate)
        {
            if (pDmtfDate == null) throw new ArgumentOutOfRangeException("pDmtfDate");
            if (pDmtfDate.Length != 25 || pDmtfDate[14] != '.')
                throw new ArgumentOutOfRangeException("pDmtfDate");
            try
            {
                var lTime = new DateTime(
                    int.Parse(pDmtfDate.Substring(0, 4), CultureInfo.InvariantCulture),
                    int.Parse(pDmtfDate.Substring(4, 2), CultureInfo.InvariantCulture),
                    int.Parse(pDmtfDate.Substring(6, 2), CultureInfo.InvariantCulture),
                    int.Parse(pDmtfDate.Substring(8, 2), CultureInfo.InvariantCulture),
                    int.Parse(pDmtfDate.Substring(10, 2), CultureInfo.InvariantCulture),
                    int.Parse(pDmtfDate.Substring(12, 2), CultureInfo.InvariantCulture), DateTimeKind.Unspecified);
                lTime = lTime.AddTicks(long.Parse(pDmtfDate.Substring(15, 6), CultureInfo.InvariantCulture) * 10);
                var lOffset = int.Parse(pDmtfDate.Substring(22, 3), CultureInfo.InvariantCulture) * (pDmtfDate[21] == '-' ? -1 : 1);
                return new DateTime(lTime.AddMinutes(-lOffset).Ticks, DateTimeKind.Utc).ToLocalTime();
            }
            catch (FormatException)
            {
                throw new ArgumentOutOfRangeException("pDmtfDate");
            }
        }

        public static string ToDmtfDateTime(DateTime pDate)
        {
            var lLocal = pDate.Kind == DateTimeKind.Utc ? pDate.ToLocalTime() : pDate;
            var lOffset = (int)TimeZoneInfo.Local.GetUtcOffset(lLocal).TotalMinutes;
            return lLocal.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + "." +
                   (lLocal.Ticks % TimeSpan.TicksPerSecond / 10).ToString("000000", CultureInfo.InvariantCulture) +
                   (lOffset < 0 ? "-" : "+") + Math.Abs(lOffset).ToString("000", CultureInfo.InvariantCulture);
        }
    }
}
