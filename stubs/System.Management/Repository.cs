/*
 * Stand-in for the WMI host: the class repository of this machine. Each class lists its properties
 * ("Name:type", type uint32, string[], datetime, …), its keys and a provider that reads the instances
 * from this machine when asked; methods act here where harmless and are otherwise recorded in the journal.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace System.Management
{
    /// <summary>
    /// Builds the class repository lazily from LocalProviders.CreateClasses under a lock on first
    /// use, then answers queries, path lookups and method calls against it. A WmiClass turns each
    /// dictionary from its provider into a ManagementObject whose properties are typed by their
    /// "Name:type" specs and whose relative path is made from its key values, quoted and escaped
    /// when a value is a string. Resolve goes the other way, splitting that key text and matching
    /// each instance's values as text, ignoring case. Execute gathers the instances of the named
    /// class and its subclasses, filters them through the WHERE clause and projects the selected
    /// properties. ASSOCIATORS OF scans the classes with two reference properties and resolves the
    /// far end of each link that names the source. A method call coerces its in-parameters to their
    /// declared types, runs the body, and types the out-parameters, which Method declares after a
    /// leading uint32 ReturnValue.
    /// </summary>
    internal static class CimTypes
    {
        public static CimType Parse(string pType, out bool pIsArray)
        {
            pIsArray = pType.EndsWith("[]", StringComparison.Ordinal);
            switch (pIsArray ? pType.Substring(0, pType.Length - 2) : pType)
            {
                case "sint8": return CimType.SInt8;
                case "uint8": return CimType.UInt8;
                case "sint16": return CimType.SInt16;
                case "uint16": return CimType.UInt16;
                case "sint32": return CimType.SInt32;
                case "uint32": return CimType.UInt32;
                case "sint64": return CimType.SInt64;
                case "uint64": return CimType.UInt64;
                case "real32": return CimType.Real32;
                case "real64": return CimType.Real64;
                case "boolean": return CimType.Boolean;
                case "datetime": return CimType.DateTime;
                case "object": return CimType.Object;
                case "ref": return CimType.Reference;
                default: return CimType.String;
            }
        }

        public static CimType Of(object pValue)
        {
            var lValue = pValue is Array && !(pValue is byte[]) ? ((Array)pValue).Length > 0 ? ((Array)pValue).GetValue(0) : null : pValue;
            if (pValue is byte[]) return CimType.UInt8;
            if (lValue is sbyte) return CimType.SInt8;
            if (lValue is byte) return CimType.UInt8;
            if (lValue is short) return CimType.SInt16;
            if (lValue is ushort) return CimType.UInt16;
            if (lValue is int) return CimType.SInt32;
            if (lValue is uint) return CimType.UInt32;
            if (lValue is long) return CimType.SInt64;
            if (lValue is ulong) return CimType.UInt64;
            if (lValue is float) return CimType.Real32;
            if (lValue is double) return CimType.Real64;
            if (lValue is bool) return CimType.Boolean;
            if (lValue is ManagementBaseObject) return CimType.Object;
            return CimType.String;
        }

        /// <summary>
        /// A value given to a typed property or parameter, brought to the property's .NET type.
        /// </summary>
        public static object Coerce(object pValue, CimType pType, bool pIsArray)
        {
            if (pValue == null || pIsArray) return pValue;
            try
            {
                switch (pType)
                {
                    case CimType.SInt8: return Convert.ToSByte(pValue, CultureInfo.InvariantCulture);
                    case CimType.UInt8: return Convert.ToByte(pValue, CultureInfo.InvariantCulture);
                    case CimType.SInt16: return Convert.ToInt16(pValue, CultureInfo.InvariantCulture);
                    case CimType.UInt16: return Convert.ToUInt16(pValue, CultureInfo.InvariantCulture);
                    case CimType.SInt32: return Convert.ToInt32(pValue, CultureInfo.InvariantCulture);
                    case CimType.UInt32: return Convert.ToUInt32(pValue, CultureInfo.InvariantCulture);
                    case CimType.SInt64: return Convert.ToInt64(pValue, CultureInfo.InvariantCulture);
                    case CimType.UInt64: return Convert.ToUInt64(pValue, CultureInfo.InvariantCulture);
                    case CimType.Real32: return Convert.ToSingle(pValue, CultureInfo.InvariantCulture);
                    case CimType.Real64: return Convert.ToDouble(pValue, CultureInfo.InvariantCulture);
                    case CimType.Boolean: return Convert.ToBoolean(pValue, CultureInfo.InvariantCulture);
                    case CimType.DateTime: return pValue is DateTime ? ManagementDateTimeConverter.ToDmtfDateTime((DateTime)pValue) : pValue;
                    case CimType.Object: return pValue;
                    default: return Convert.ToString(pValue, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception lException) when (lException is FormatException || lException is InvalidCastException || lException is OverflowException)
            {
                throw new ManagementException(ManagementStatus.InvalidParameter, "Type mismatch");
            }
        }
    }

    internal class WmiProperty
    {
        public string Name;
        public CimType Type;
        public bool IsArray;

        public WmiProperty(string pSpec)
        {
            var lColon = pSpec.IndexOf(':');
            Name = lColon < 0 ? pSpec : pSpec.Substring(0, lColon);
            Type = CimTypes.Parse(lColon < 0 ? "string" : pSpec.Substring(lColon + 1), out IsArray);
        }
    }

    internal class WmiMethod
    {
        public string Name;
        public bool IsStatic;
        public List<WmiProperty> InParameters = new List<WmiProperty>();
        public List<WmiProperty> OutParameters = new List<WmiProperty>();

        /// <summary>
        /// Runs the method on the target (the class for a static method) with the in-parameters as a dictionary; fills the out-parameters.
        /// </summary>
        public Action<ManagementObject, IDictionary<string, object>, IDictionary<string, object>> Body;

        public ManagementBaseObject CreateInParameters(string pNamespace)
        {
            return InParameters.Count == 0 ? null : Parameters(pNamespace, "__PARAMETERS", InParameters);
        }

        public ManagementBaseObject CreateOutParameters(string pNamespace)
        {
            return Parameters(pNamespace, "__PARAMETERS", OutParameters);
        }

        private static ManagementBaseObject Parameters(string pNamespace, string pClass, List<WmiProperty> pProperties)
        {
            var lObject = new ManagementBaseObject { NamespaceName = pNamespace };
            foreach (var lProperty in pProperties)
                lObject.SetProperty(lProperty.Name, lProperty.Type, lProperty.IsArray, null);
            lObject.SetSystemProperty("__CLASS", CimType.String, false, pClass);
            return lObject;
        }

        public ManagementBaseObject Invoke(ManagementObject pTarget, ManagementBaseObject pInParameters)
        {
            if (!IsStatic && pTarget is ManagementClass && pTarget.Properties.Count == 0)
                throw new ManagementException(ManagementStatus.InvalidMethod, "Invalid method: " + Name + " needs an instance");
            var lIn = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            if (pInParameters != null)
                foreach (PropertyData lParameter in pInParameters.Properties)
                {
                    var lDefinition = InParameters.FirstOrDefault(x => string.Equals(x.Name, lParameter.Name, StringComparison.OrdinalIgnoreCase));
                    if (lDefinition == null)
                        throw new ManagementException(ManagementStatus.InvalidMethodParameters, "Invalid method parameter(s)");
                    lIn[lDefinition.Name] = CimTypes.Coerce(lParameter.Value, lDefinition.Type, lDefinition.IsArray);
                }
            var lOut = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            Body(pTarget, lIn, lOut);
            var lResult = CreateOutParameters(pTarget.NamespaceName);
            foreach (var lPair in lOut)
            {
                var lDefinition = OutParameters.First(x => x.Name == lPair.Key);
                lResult.SetProperty(lDefinition.Name, lDefinition.Type, lDefinition.IsArray, CimTypes.Coerce(lPair.Value, lDefinition.Type, lDefinition.IsArray));
            }
            return lResult;
        }
    }

    internal class WmiClass
    {
        public string Name;
        public string BaseName;
        public string Namespace;
        public List<WmiProperty> Properties = new List<WmiProperty>();
        public List<string> Keys = new List<string>();
        public List<QualifierData> Qualifiers = new List<QualifierData>();
        public List<WmiMethod> Methods = new List<WmiMethod>();

        /// <summary>
        /// The instances of this machine as property dictionaries (values of the properties' .NET types; dates as DMTF text).
        /// </summary>
        public Func<IEnumerable<IDictionary<string, object>>> Provider;

        public WmiClass(string pNamespace, string pName, string pKeys, params string[] pProperties)
        {
            Namespace = pNamespace;
            Name = pName;
            Keys = pKeys.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            Properties = pProperties.Select(x => new WmiProperty(x)).ToList();
            Qualifiers.Add(new QualifierData("dynamic", true));
            if (Keys.Count == 0) Qualifiers.Add(new QualifierData("Singleton", true));
        }

        public WmiClass Method(string pName, bool pIsStatic, string pIn, string pOut, Action<ManagementObject, IDictionary<string, object>, IDictionary<string, object>> pBody)
        {
            var lMethod = new WmiMethod { Name = pName, IsStatic = pIsStatic, Body = pBody };
            lMethod.InParameters = pIn.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => new WmiProperty(x.Trim())).ToList();
            lMethod.OutParameters = ("ReturnValue:uint32," + pOut).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => new WmiProperty(x.Trim())).ToList();
            Methods.Add(lMethod);
            return this;
        }

        public WmiMethod FindMethod(string pName)
        {
            return Methods.FirstOrDefault(x => string.Equals(x.Name, pName, StringComparison.OrdinalIgnoreCase));
        }

        public bool IsA(string pClassName)
        {
            for (var lClass = this; lClass != null; lClass = lClass.BaseName == null ? null : Repository.FindClass(Namespace, lClass.BaseName))
                if (string.Equals(lClass.Name, pClassName, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        public IEnumerable<ManagementObject> Instances(string pNamespace)
        {
            foreach (var lValues in Provider())
                yield return CreateObject(pNamespace, lValues);
        }

        public ManagementObject CreateObject(string pNamespace, IDictionary<string, object> pValues)
        {
            var lObject = new ManagementObject { WmiClass = this, NamespaceName = pNamespace };
            foreach (var lProperty in Properties)
            {
                object lValue;
                pValues.TryGetValue(lProperty.Name, out lValue);
                lObject.SetProperty(lProperty.Name, lProperty.Type, lProperty.IsArray, lValue);
            }
            var lRelativePath = RelativePath(pValues);
            lObject.SetSystemProperty("__CLASS", CimType.String, false, Name);
            lObject.SetSystemProperty("__NAMESPACE", CimType.String, false, pNamespace.ToUpperInvariant());
            lObject.SetSystemProperty("__SERVER", CimType.String, false, Environment.MachineName);
            lObject.SetSystemProperty("__GENUS", CimType.SInt32, false, 2);
            lObject.SetSystemProperty("__RELPATH", CimType.String, false, lRelativePath);
            lObject.SetSystemProperty("__PATH", CimType.String, false, @"\\" + Environment.MachineName + @"\" + pNamespace.ToUpperInvariant() + ":" + lRelativePath);
            lObject.Path = new ManagementPath { Server = Environment.MachineName, NamespacePath = pNamespace, ClassName = Name, RelativePath = lRelativePath };
            lObject.Scope = new ManagementScope(new ManagementPath { NamespacePath = pNamespace }, null);
            return lObject;
        }

        public string RelativePath(IDictionary<string, object> pValues)
        {
            if (Keys.Count == 0) return Name + "=@";
            return Name + "." + string.Join(",", Keys.Select(x =>
            {
                object lValue;
                pValues.TryGetValue(x, out lValue);
                var lText = Convert.ToString(lValue, CultureInfo.InvariantCulture) ?? string.Empty;
                return lValue is string ? x + "=\"" + lText.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"" : x + "=" + lText;
            }));
        }
    }

    internal static class Repository
    {
        private static readonly object cLock = new object();
        private static List<WmiClass> cClasses;

        private static List<WmiClass> Classes
        {
            get
            {
                lock (cLock)
                {
                    if (cClasses == null) cClasses = LocalProviders.CreateClasses();
                    return cClasses;
                }
            }
        }

        public static string NormalizeNamespace(string pNamespace)
        {
            var lNamespace = (pNamespace ?? string.Empty).Replace('/', '\\').Trim('\\').ToLowerInvariant();
            return lNamespace.Length == 0 ? @"root\cimv2" : lNamespace;
        }

        public static void CheckNamespace(string pNamespace)
        {
            if (!Classes.Any(x => x.Namespace == pNamespace))
                throw new ManagementException(ManagementStatus.InvalidNamespace, "Invalid namespace");
        }

        /// <summary>
        /// Only this machine answers; another host is as unreachable as an RPC server that does not answer.
        /// </summary>
        public static void CheckHost(string pServer)
        {
            var lServer = (pServer ?? string.Empty).Trim('\\', '/', ' ');
            if (lServer.Length == 0 || lServer == "." || string.Equals(lServer, "localhost", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(lServer, Environment.MachineName, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(lServer, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase))
                return;
            IPAddress lAddress;
            if (IPAddress.TryParse(lServer, out lAddress) && (IPAddress.IsLoopback(lAddress) ||
                NetworkInterface.GetAllNetworkInterfaces().SelectMany(x => x.GetIPProperties().UnicastAddresses).Any(x => x.Address.Equals(lAddress))))
                return;
            throw new COMException("The RPC server is unavailable. (Exception from HRESULT: 0x800706BA)", unchecked((int)0x800706BA));
        }

        public static WmiClass FindClass(string pNamespace, string pName)
        {
            return Classes.FirstOrDefault(x => x.Namespace == pNamespace && string.Equals(x.Name, pName, StringComparison.OrdinalIgnoreCase));
        }

        public static WmiClass GetClass(string pNamespace, string pName)
        {
            var lClass = FindClass(pNamespace, pName);
            if (lClass == null) throw new ManagementException(ManagementStatus.InvalidClass, "Invalid class");
            return lClass;
        }

        public static List<ManagementBaseObject> Execute(string pNamespace, WqlQuery pQuery)
        {
            if (pQuery.AssociatorsOf != null)
                return Associators(pNamespace, pQuery);
            IEnumerable<ManagementBaseObject> lObjects;
            if (string.Equals(pQuery.ClassName, "Meta_Class", StringComparison.OrdinalIgnoreCase))
                lObjects = Classes.Where(x => x.Namespace == pNamespace).Select(x => (ManagementBaseObject)ClassObject(pNamespace, x));
            else
            {
                var lClass = GetClass(pNamespace, pQuery.ClassName);
                if (!pQuery.AllProperties)
                    foreach (var lName in pQuery.Properties)
                        if (!lClass.Properties.Any(x => string.Equals(x.Name, lName, StringComparison.OrdinalIgnoreCase)))
                            throw new ManagementException(ManagementStatus.InvalidQuery, "Invalid query: unknown property " + lName);
                lObjects = Classes.Where(x => x.Namespace == pNamespace && x.IsA(lClass.Name)).SelectMany(x => x.Instances(pNamespace));
            }
            var lResult = new List<ManagementBaseObject>();
            foreach (var lObject in lObjects)
            {
                if (pQuery.Where != null && !pQuery.Where.Evaluate(lObject)) continue;
                lResult.Add(pQuery.AllProperties ? lObject : Project(lObject, pQuery.Properties));
            }
            return lResult;
        }

        private static ManagementBaseObject Project(ManagementBaseObject pObject, List<string> pProperties)
        {
            var lProjection = new ManagementObject { WmiClass = pObject.WmiClass, NamespaceName = pObject.NamespaceName };
            foreach (PropertyData lData in pObject.Properties)
                if (pProperties.Any(x => string.Equals(x, lData.Name, StringComparison.OrdinalIgnoreCase)))
                    lProjection.SetProperty(lData.Name, lData.Type, lData.IsArray, lData.Value);
            foreach (PropertyData lData in pObject.SystemProperties)
                lProjection.SetSystemProperty(lData.Name, lData.Type, lData.IsArray, lData.Value);
            lProjection.Path = ((ManagementObject)pObject).Path;
            lProjection.Scope = ((ManagementObject)pObject).Scope;
            return lProjection;
        }

        /// <summary>
        /// A class as an object (its properties without values, __CLASS, __GENUS 1, __SUPERCLASS).
        /// </summary>
        public static ManagementClass ClassObject(string pNamespace, WmiClass pClass)
        {
            var lObject = new ManagementClass(new ManagementScope(new ManagementPath { NamespacePath = pNamespace }, null),
                new ManagementPath { NamespacePath = pNamespace, ClassName = pClass.Name, RelativePath = pClass.Name }, null)
            {
                WmiClass = pClass,
                NamespaceName = pNamespace
            };
            foreach (var lProperty in pClass.Properties)
                lObject.SetProperty(lProperty.Name, lProperty.Type, lProperty.IsArray, null);
            lObject.SetSystemProperty("__CLASS", CimType.String, false, pClass.Name);
            lObject.SetSystemProperty("__SUPERCLASS", CimType.String, false, pClass.BaseName);
            lObject.SetSystemProperty("__NAMESPACE", CimType.String, false, pNamespace.ToUpperInvariant());
            lObject.SetSystemProperty("__GENUS", CimType.SInt32, false, 1);
            lObject.SetSystemProperty("__RELPATH", CimType.String, false, pClass.Name);
            return lObject;
        }

        /// <summary>
        /// The object a path names: a class (Win32_Process), a singleton (Class=@) or an instance by its keys.
        /// </summary>
        public static ManagementBaseObject Resolve(string pNamespace, ManagementPath pPath)
        {
            if (pPath == null || string.IsNullOrEmpty(pPath.ClassName))
                throw new ManagementException(ManagementStatus.NotFound, "Not found");
            if (!string.IsNullOrEmpty(pPath.NamespacePath)) pNamespace = NormalizeNamespace(pPath.NamespacePath);
            var lClass = GetClass(pNamespace, pPath.ClassName);
            var lRelative = pPath.RelativePath ?? lClass.Name;
            if (string.Equals(lRelative, lClass.Name, StringComparison.OrdinalIgnoreCase))
                return ClassObject(pNamespace, lClass);
            var lKeys = ParseKeys(lRelative.Substring(lRelative.IndexOfAny(new[] { '.', '=' })));
            foreach (var lInstance in lClass.Instances(pNamespace))
            {
                if (lKeys == null) return lInstance;
                if (lKeys.All(x =>
                {
                    var lData = lInstance.Properties.Find(x.Key);
                    return lData != null && string.Equals(Convert.ToString(lData.Value, CultureInfo.InvariantCulture), x.Value, StringComparison.OrdinalIgnoreCase);
                }))
                    return lInstance;
            }
            throw new ManagementException(ManagementStatus.NotFound, "Not found");
        }

        /// <summary>
        /// ".Key1=\"v\",Key2=3" as pairs; "=@" (a singleton) as null.
        /// </summary>
        private static Dictionary<string, string> ParseKeys(string pText)
        {
            if (pText.StartsWith("=@", StringComparison.Ordinal)) return null;
            var lKeys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var lPosition = 1;
            while (lPosition < pText.Length)
            {
                var lEquals = pText.IndexOf('=', lPosition);
                if (lEquals < 0) break;
                var lName = pText.Substring(lPosition, lEquals - lPosition).Trim();
                var lValue = new System.Text.StringBuilder();
                var i = lEquals + 1;
                if (i < pText.Length && pText[i] == '"')
                {
                    for (i++; i < pText.Length && pText[i] != '"'; i++)
                    {
                        if (pText[i] == '\\' && i + 1 < pText.Length) i++;
                        lValue.Append(pText[i]);
                    }
                    i++;
                }
                else
                    for (; i < pText.Length && pText[i] != ','; i++) lValue.Append(pText[i]);
                lKeys[lName] = lValue.ToString();
                lPosition = i + 1;
            }
            return lKeys;
        }

        /// <summary>
        /// ASSOCIATORS OF {path}: the objects that an association class of the namespace links to the given one.
        /// </summary>
        private static List<ManagementBaseObject> Associators(string pNamespace, WqlQuery pQuery)
        {
            var lSource = Resolve(pNamespace, new ManagementPath(pQuery.AssociatorsOf));
            var lSourcePath = Convert.ToString(lSource.SystemProperties.Find("__RELPATH").Value, CultureInfo.InvariantCulture);
            var lResult = new List<ManagementBaseObject>();
            foreach (var lAssociation in Classes.Where(x => x.Namespace == pNamespace && x.Properties.Count(p => p.Type == CimType.Reference) == 2))
            {
                if (pQuery.AssocClass != null && !lAssociation.IsA(pQuery.AssocClass)) continue;
                var lRoles = lAssociation.Properties.Where(p => p.Type == CimType.Reference).Select(p => p.Name).ToArray();
                foreach (var lLink in lAssociation.Provider())
                    for (var lRole = 0; lRole < 2; lRole++)
                    {
                        if (pQuery.Role != null && !string.Equals(lRoles[lRole], pQuery.Role, StringComparison.OrdinalIgnoreCase)) continue;
                        if (pQuery.ResultRole != null && !string.Equals(lRoles[1 - lRole], pQuery.ResultRole, StringComparison.OrdinalIgnoreCase)) continue;
                        var lEnd = Convert.ToString(lLink[lRoles[lRole]], CultureInfo.InvariantCulture);
                        if (!string.Equals(RelativePart(lEnd), lSourcePath, StringComparison.OrdinalIgnoreCase)) continue;
                        var lOther = new ManagementPath(RelativePart(Convert.ToString(lLink[lRoles[1 - lRole]], CultureInfo.InvariantCulture)));
                        if (pQuery.ResultClass != null && !string.Equals(lOther.ClassName, pQuery.ResultClass, StringComparison.OrdinalIgnoreCase)) continue;
                        try
                        {
                            lResult.Add(Resolve(pNamespace, lOther));
                        }
                        catch (ManagementException)
                        {
                        }
                    }
            }
            return lResult;
        }

        private static string RelativePart(string pPath)
        {
            var lColon = pPath.IndexOf(':');
            return lColon < 0 ? pPath : pPath.Substring(lColon + 1);
        }
    }

    /// <summary>
    /// What the stand-in does not carry out on this machine (shutdown, restore points, service control) is recorded here:
    /// a line per call in the journal file (WMI_JOURNAL, else ~/.local/share/System.Management/journal.log).
    /// </summary>
    internal static class Journal
    {
        public static string FilePath
        {
            get
            {
                var lPath = Environment.GetEnvironmentVariable("WMI_JOURNAL");
                if (string.IsNullOrEmpty(lPath))
                    lPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "System.Management", "journal.log");
                return lPath;
            }
        }

        public static void Record(string pClass, string pMethod, IDictionary<string, object> pParameters)
        {
            var lLine = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-ddTHH:mm:ss}\t{1}.{2}\t{3}", DateTime.Now, pClass, pMethod,
                string.Join("; ", pParameters.Select(x => x.Key + "=" + Convert.ToString(x.Value, CultureInfo.InvariantCulture))));
            lock (typeof(Journal))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.AppendAllText(FilePath, lLine + Environment.NewLine);
            }
        }

        public static IEnumerable<string[]> Entries(string pClass, string pMethod)
        {
            if (!File.Exists(FilePath)) yield break;
            string[] lLines;
            lock (typeof(Journal)) lLines = File.ReadAllLines(FilePath);
            foreach (var lLine in lLines)
            {
                var lParts = lLine.Split('\t');
                if (lParts.Length == 3 && lParts[1] == pClass + "." + pMethod) yield return lParts;
            }
        }
    }
}
