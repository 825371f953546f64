/*
 * Replacement of the SNMP library's MIB reader (the library is not served), written from its callers:
 * reads SMI modules (SMIv1/SMIv2 text), resolves the object identifiers across the read modules and
 * writes one XML element per object:
 *   <SCALAR name oid>      SYNTAX, ACCESS, DESCRIPTION, STATUS    (OBJECT-TYPE; TABLE for a table or row)
 *   <OBJECT-GROUP name oid> DESCRIPTION, OBJECTS, STATUS           (OBJECT-GROUP, NOTIFICATION-GROUP)
 *   <NOTIFICATION-TYPE name oid> DESCRIPTION, OBJECTS, STATUS, REFERENCE   (also v1 TRAP-TYPE)
 *   <NODE name oid>                                               (OBJECT IDENTIFIER, MODULE-IDENTITY, OBJECT-IDENTITY)
 * each element then also holding NAME, TYPE, REFERENCE (and the module) as named children.
 * The attribute order is name, oid; the first children are in the order given (read by position).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace SnmpSource.Mib
{
    /// <summary>
    /// The XML document of the read objects.
    /// </summary>
    public class MibXmlDoc : XmlDocument
    {
    }

    /// <summary>
    /// Reads MIB files into a buffer and turns them into a <see cref="MibXmlDoc"/>.
    /// </summary>
    public class MibReader
    {
        /// <summary>
        /// Only these macros and plain OBJECT IDENTIFIER assignments become definitions.
        /// TEXTUAL-CONVENTION and other type assignments are not read, so a SYNTAX child holds the
        /// type name as written, not a resolved base type.
        /// </summary>
        private static readonly string[] cMacros = { "OBJECT-TYPE", "NOTIFICATION-TYPE", "OBJECT-GROUP", "NOTIFICATION-GROUP", "MODULE-IDENTITY", "OBJECT-IDENTITY", "TRAP-TYPE", "MODULE-COMPLIANCE", "AGENT-CAPABILITIES" };
        private static readonly string[] cClauses = { "SYNTAX", "UNITS", "MAX-ACCESS", "ACCESS", "MIN-ACCESS", "STATUS", "DESCRIPTION", "REFERENCE", "INDEX", "AUGMENTS", "DEFVAL", "OBJECTS", "NOTIFICATIONS", "LAST-UPDATED", "ORGANIZATION", "CONTACT-INFO", "REVISION", "ENTERPRISE", "VARIABLES", "MODULE", "MANDATORY-GROUPS", "GROUP", "OBJECT", "SUPPORTS", "INCLUDES", "VARIATION", "PRODUCT-RELEASE", "WRITE-SYNTAX", "CREATION-REQUIRES", "DISPLAY-HINT" };

        private readonly List<string> m_Buffer = new List<string>();
        private MibXmlDoc m_XmlDocBuffer = NewDocument();

        private class Definition
        {
            public string Module;
            public string Name;
            public string Macro;
            public string Parent;
            public List<uint> Path = new List<uint>();
            public Dictionary<string, string> Clauses = new Dictionary<string, string>();
            public string Oid;
        }

        /// <summary>The result of the last <see cref="Process"/>.</summary>
        public MibXmlDoc XmlDocBuffer
        {
            get { return m_XmlDocBuffer; }
        }

        public void ClearBuffer()
        {
            m_Buffer.Clear();
            m_XmlDocBuffer = NewDocument();
        }

        /// <summary>Adds the text of a MIB file to the buffer.</summary>
        public void Read(string pFile)
        {
            m_Buffer.Add(File.ReadAllText(pFile));
        }

        /// <summary>
        /// Parses the buffered modules into <see cref="XmlDocBuffer"/>. Objects whose identifier cannot be
        /// resolved (a parent in no read module) are left out.
        /// </summary>
        public void Process()
        {
            List<Definition> lDefinitions = new List<Definition>();
            foreach (string lText in m_Buffer)
                lDefinitions.AddRange(Parse(Tokenize(lText)));
            // Apart from these fixed roots, a parent resolves only if some module read into the
            // buffer defines it. IMPORTS are not followed, so an object whose parent is imported
            // from an unread module is left out of the document.
            Dictionary<string, string> lOids = new Dictionary<string, string>
            {
                { "ccitt", "0" }, { "iso", "1" }, { "joint-iso-ccitt", "2" }, { "org", "1.3" }, { "dod", "1.3.6" }, { "internet", "1.3.6.1" },
                { "directory", "1.3.6.1.1" }, { "mgmt", "1.3.6.1.2" }, { "mib-2", "1.3.6.1.2.1" }, { "transmission", "1.3.6.1.2.1.10" },
                { "experimental", "1.3.6.1.3" }, { "private", "1.3.6.1.4" }, { "enterprises", "1.3.6.1.4.1" }, { "security", "1.3.6.1.5" },
                { "snmpV2", "1.3.6.1.6" }, { "snmpDomains", "1.3.6.1.6.1" }, { "snmpProxys", "1.3.6.1.6.2" }, { "snmpModules", "1.3.6.1.6.3" }, { "zeroDotZero", "0.0" }
            };
            bool lResolved = true;
            while (lResolved)
            {
                lResolved = false;
                foreach (Definition lDefinition in lDefinitions.Where(d => d.Oid == null))
                {
                    string lBase;
                    if (lDefinition.Parent == null)
                        lBase = null;
                    else if (!lOids.TryGetValue(lDefinition.Parent, out lBase))
                        continue;
                    string lOid = string.Join(".", new[] { lBase }.Where(b => b != null).Concat(lDefinition.Path.Select(p => p.ToString(CultureInfo.InvariantCulture))).ToArray());
                    if (lOid.Length == 0)
                        continue;
                    lDefinition.Oid = lOid;
                    lOids[lDefinition.Name] = lOid;
                    lResolved = true;
                }
            }
            MibXmlDoc lDocument = NewDocument();
            foreach (Definition lDefinition in lDefinitions.Where(d => d.Oid != null))
                lDocument.DocumentElement.AppendChild(CreateElement(lDocument, lDefinition));
            m_XmlDocBuffer = lDocument;
        }

        private static MibXmlDoc NewDocument()
        {
            MibXmlDoc lDocument = new MibXmlDoc();
            lDocument.AppendChild(lDocument.CreateElement("MIB"));
            return lDocument;
        }

        private static XmlElement CreateElement(MibXmlDoc pDocument, Definition pDefinition)
        {
            string lTag, lType;
            string[] lChildren;
            string lSyntax = Clause(pDefinition, "SYNTAX");
            switch (pDefinition.Macro)
            {
                case "OBJECT-TYPE":
                    bool lTable = lSyntax.StartsWith("SEQUENCE OF", StringComparison.Ordinal) || pDefinition.Clauses.ContainsKey("INDEX") || pDefinition.Clauses.ContainsKey("AUGMENTS");
                    lTag = lTable ? "TABLE" : "SCALAR";
                    lType = lTable ? "Table" : "Scalar";
                    lChildren = new[] { "SYNTAX", "ACCESS", "DESCRIPTION", "STATUS" };
                    break;
                case "OBJECT-GROUP":
                case "NOTIFICATION-GROUP":
                    lTag = "OBJECT-GROUP";
                    lType = "ObjectGroup";
                    lChildren = new[] { "DESCRIPTION", "OBJECTS", "STATUS" };
                    break;
                case "NOTIFICATION-TYPE":
                case "TRAP-TYPE":
                    lTag = "NOTIFICATION-TYPE";
                    lType = "Notification";
                    lChildren = new[] { "DESCRIPTION", "OBJECTS", "STATUS", "REFERENCE" };
                    break;
                default:
                    lTag = "NODE";
                    lType = "Node";
                    lChildren = new string[0];
                    break;
            }
            XmlElement lElement = pDocument.CreateElement(lTag);
            lElement.SetAttribute("name", pDefinition.Name);
            lElement.SetAttribute("oid", pDefinition.Oid);
            List<string> lNames = lChildren.ToList();
            foreach (string lName in new[] { "NAME", "TYPE", "SYNTAX", "ACCESS", "STATUS", "DESCRIPTION", "REFERENCE", "OBJECTS", "UNITS", "INDEX", "MODULE" })
                if (!lNames.Contains(lName) && (lName == "NAME" || lName == "TYPE" || lName == "MODULE" || Clause(pDefinition, lName).Length > 0))
                    lNames.Add(lName);
            foreach (string lName in lNames)
            {
                XmlElement lChild = pDocument.CreateElement(lName);
                lChild.InnerText = lName == "NAME" ? pDefinition.Name : lName == "TYPE" ? lType : lName == "MODULE" ? pDefinition.Module : Clause(pDefinition, lName);
                lElement.AppendChild(lChild);
            }
            return lElement;
        }

        private static string Clause(Definition pDefinition, string pName)
        {
            string lValue;
            if (pName == "ACCESS" && !pDefinition.Clauses.ContainsKey("ACCESS"))
                pName = "MAX-ACCESS";
            if (pName == "OBJECTS" && !pDefinition.Clauses.ContainsKey("OBJECTS"))
                pName = pDefinition.Clauses.ContainsKey("NOTIFICATIONS") ? "NOTIFICATIONS" : "VARIABLES";
            return pDefinition.Clauses.TryGetValue(pName, out lValue) ? lValue : string.Empty;
        }

        private static List<string> Tokenize(string pText)
        {
            List<string> lTokens = new List<string>();
            int i = 0;
            while (i < pText.Length)
            {
                char c = pText[i];
                if (char.IsWhiteSpace(c))
                    i++;
                else if (c == '-' && i + 1 < pText.Length && pText[i + 1] == '-')
                {
                    // a comment ends at the line end or at the next "--"
                    i += 2;
                    while (i < pText.Length && pText[i] != '\n' && !(pText[i] == '-' && i + 1 < pText.Length && pText[i + 1] == '-'))
                        i++;
                    if (i < pText.Length && pText[i] == '-') i += 2;
                }
                else if (c == '"')
                {
                    int lEnd = pText.IndexOf('"', i + 1);
                    if (lEnd < 0) lEnd = pText.Length - 1;
                    lTokens.Add(pText.Substring(i, lEnd - i + 1));
                    i = lEnd + 1;
                }
                else if (pText.Length > i + 2 && pText.Substring(i, 3) == "::=")
                {
                    lTokens.Add("::=");
                    i += 3;
                }
                else if (c == '.' && i + 1 < pText.Length && pText[i + 1] == '.')
                {
                    lTokens.Add("..");
                    i += 2;
                }
                else if (char.IsLetterOrDigit(c) || c == '\'' || c == '-' && i + 1 < pText.Length && char.IsDigit(pText[i + 1]))
                {
                    int lStart = i++;
                    while (i < pText.Length && (char.IsLetterOrDigit(pText[i]) || pText[i] == '-' && !(i + 1 < pText.Length && pText[i + 1] == '-') || pText[i] == '_' || pText[i] == '\''))
                        i++;
                    lTokens.Add(pText.Substring(lStart, i - lStart));
                }
                else
                {
                    lTokens.Add(c.ToString());
                    i++;
                }
            }
            return lTokens;
        }

        private static IEnumerable<Definition> Parse(List<string> pTokens)
        {
            List<Definition> lResult = new List<Definition>();
            string lModule = pTokens.Count > 0 ? pTokens[0] : string.Empty;
            int i = 0;
            while (i < pTokens.Count)
            {
                string lToken = pTokens[i];
                if (lToken == "MACRO")
                {
                    // skip macro definitions (SNMPv2-SMI and the like)
                    while (i < pTokens.Count && pTokens[i] != "END") i++;
                    i++;
                    continue;
                }
                if (lToken == "DEFINITIONS" && i > 0)
                    lModule = pTokens[i - 1];
                bool lValueName = lToken.Length > 0 && char.IsLower(lToken[0]) && i + 1 < pTokens.Count;
                if (lValueName && cMacros.Contains(pTokens[i + 1]))
                {
                    Definition lDefinition = new Definition { Module = lModule, Name = lToken, Macro = pTokens[i + 1] };
                    i = ReadClauses(pTokens, i + 2, lDefinition);
                    if (i < pTokens.Count && pTokens[i] == "::=")
                        i = ReadValue(pTokens, i + 1, lDefinition);
                    if (lDefinition.Parent != null || lDefinition.Path.Count > 0)
                        lResult.Add(lDefinition);
                    continue;
                }
                if (lValueName && i + 3 < pTokens.Count && pTokens[i + 1] == "OBJECT" && pTokens[i + 2] == "IDENTIFIER" && pTokens[i + 3] == "::=")
                {
                    Definition lDefinition = new Definition { Module = lModule, Name = lToken, Macro = "OBJECT IDENTIFIER" };
                    i = ReadValue(pTokens, i + 4, lDefinition);
                    if (lDefinition.Parent != null || lDefinition.Path.Count > 0)
                        lResult.Add(lDefinition);
                    continue;
                }
                i++;
            }
            return lResult;
        }

        private static int ReadClauses(List<string> pTokens, int i, Definition pDefinition)
        {
            string lClause = null;
            StringBuilder lValue = new StringBuilder();
            int lDepth = 0;
            for (; i < pTokens.Count; i++)
            {
                string lToken = pTokens[i];
                if (lDepth == 0 && (lToken == "::=" || cClauses.Contains(lToken) && !(lClause == "SYNTAX" && lToken == "OBJECT")))
                {
                    if (lClause != null && !pDefinition.Clauses.ContainsKey(lClause))
                        pDefinition.Clauses[lClause] = lValue.ToString().Trim();
                    if (lToken == "::=")
                        return i;
                    lClause = lToken;
                    lValue.Clear();
                    continue;
                }
                if (lToken == "{" || lToken == "(") lDepth++;
                if (lToken == "}" || lToken == ")") lDepth--;
                if (lValue.Length > 0 && lToken != "," && lToken != ")" && lToken != "}" && lToken != "(" && !lValue.ToString().EndsWith("(", StringComparison.Ordinal))
                    lValue.Append(' ');
                lValue.Append(lToken);
            }
            return i;
        }

        /// <summary>Reads "{ parent 1 2 }", "{ parent name(3) }", "{ 1 3 6 }" or (TRAP-TYPE) a number.</summary>
        private static int ReadValue(List<string> pTokens, int i, Definition pDefinition)
        {
            uint lNumber;
            if (i < pTokens.Count && pTokens[i] != "{")
            {
                // TRAP-TYPE: ENTERPRISE x ... ::= n is x.0.n
                if (uint.TryParse(pTokens[i], NumberStyles.None, CultureInfo.InvariantCulture, out lNumber))
                {
                    pDefinition.Parent = pDefinition.Clauses.ContainsKey("ENTERPRISE") ? pDefinition.Clauses["ENTERPRISE"] : null;
                    pDefinition.Path.Add(0);
                    pDefinition.Path.Add(lNumber);
                }
                return i + 1;
            }
            for (i++; i < pTokens.Count && pTokens[i] != "}"; i++)
            {
                string lToken = pTokens[i];
                if (uint.TryParse(lToken, NumberStyles.None, CultureInfo.InvariantCulture, out lNumber))
                    pDefinition.Path.Add(lNumber);
                else if (lToken == "(" && i + 2 < pTokens.Count && uint.TryParse(pTokens[i + 1], NumberStyles.None, CultureInfo.InvariantCulture, out lNumber))
                {
                    if (pDefinition.Path.Count == 0 && pDefinition.Parent == pTokens[i - 1])
                        pDefinition.Parent = null; // "name(n)" first: the number is absolute
                    pDefinition.Path.Add(lNumber);
                    i += 2;
                }
                else if (char.IsLetter(lToken[0]) && pDefinition.Parent == null && pDefinition.Path.Count == 0)
                    pDefinition.Parent = lToken;
            }
            return i + 1;
        }
    }
}
