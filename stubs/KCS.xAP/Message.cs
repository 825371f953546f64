/*
 * Replacement of the KCS xAP framework's message part (the library is not served), written from its
 * callers: reads xAP messages in their text format,
 *   xap-header
 *   {
 *   v=12
 *   hop=1
 *   uid=FF123400
 *   class=schema.type
 *   source=vendor.device.instance[:sub]
 *   target=...            (optional)
 *   }
 *   block.name
 *   {
 *   key=value
 *   }
 * and heartbeats (first block "xap-hbeat", class xap-hbeat.alive).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;

namespace KCS.xAP.Framework.Message
{
    /// <summary>
    /// The text of one message as it came over the wire.
    /// </summary>
    public class xAPRawMessage
    {
        public xAPRawMessage(string pText)
        {
            Text = pText ?? string.Empty;
        }

        public string Text { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// A header value as text.
    /// </summary>
    public class xAPPairValue
    {
        public xAPPairValue(string pValue)
        {
            Value = pValue ?? string.Empty;
        }

        public string Value { get; private set; }

        public override string ToString()
        {
            return Value;
        }
    }

    /// <summary>
    /// A dotted value such as the class "schema.type".
    /// </summary>
    public class xAPMultiComponentValue : xAPPairValue
    {
        public xAPMultiComponentValue(string pValue) : base(pValue)
        {
        }

        public string FullName
        {
            get { return Value; }
        }

        public string[] Components
        {
            get { return Value.Split('.'); }
        }
    }

    /// <summary>
    /// An address "vendor.device.instance[:subaddress]".
    /// </summary>
    public class xAPAddress : xAPMultiComponentValue
    {
        public xAPAddress(string pValue) : base(pValue)
        {
        }

        /// <summary>
        /// The address without its subaddress.
        /// </summary>
        public string VendorDeviceInstance
        {
            get
            {
                int lColon = Value.IndexOf(':');
                return lColon < 0 ? Value : Value.Substring(0, lColon);
            }
        }

        /// <summary>
        /// True if a message to this (target) address reaches <paramref name="pAddress"/>: equal ignoring case,
        /// "*" standing for any components, ">" for any rest.
        /// </summary>
        public bool Matches(string pAddress)
        {
            string lPattern = "^" + System.Text.RegularExpressions.Regex.Escape(Value).Replace(@"\*", @"[^.:]*").Replace(">", ".*") + "$";
            return System.Text.RegularExpressions.Regex.IsMatch(pAddress ?? string.Empty, lPattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }
    }

    /// <summary>
    /// Name of a block.
    /// </summary>
    public class xAPBlockName
    {
        public xAPBlockName(string pName)
        {
            MainName = pName;
        }

        public string MainName { get; private set; }

        public override string ToString()
        {
            return MainName;
        }
    }

    /// <summary>
    /// One block: a name and its key=value pairs (keys in their order, looked up ignoring case).
    /// </summary>
    public class xAPMessageBlock
    {
        private readonly OrderedDictionary m_Values = new OrderedDictionary(StringComparer.OrdinalIgnoreCase);

        public xAPMessageBlock(string pName)
        {
            Name = new xAPBlockName(pName);
        }

        public xAPBlockName Name { get; private set; }

        /// <summary>
        /// The value of a key, null if the block has none.
        /// </summary>
        public object this[object pKey]
        {
            get { return m_Values[pKey]; }
            set { m_Values[pKey] = value; }
        }

        public ICollection Keys
        {
            get { return m_Values.Keys; }
        }

        internal void Write(StringBuilder pText)
        {
            pText.Append(Name.MainName).Append('\n').Append("{\n");
            foreach (DictionaryEntry lEntry in m_Values)
                pText.Append(lEntry.Key).Append('=').Append(lEntry.Value).Append('\n');
            pText.Append("}\n");
        }
    }

    /// <summary>
    /// The header block.
    /// </summary>
    public class xAPHeaderBase
    {
        internal xAPHeaderBase(xAPMessageBlock pBlock)
        {
            Block = pBlock;
            Source = new xAPAddress((string)pBlock["source"]);
            Class = new xAPMultiComponentValue((string)pBlock["class"]);
            string lTarget = (string)pBlock["target"];
            Target = lTarget == null ? null : new xAPAddress(lTarget);
        }

        public xAPMessageBlock Block { get; private set; }

        public xAPAddress Source { get; private set; }

        public xAPMultiComponentValue Class { get; private set; }

        /// <summary>
        /// The target address, null for a message to all.
        /// </summary>
        public xAPAddress Target { get; private set; }

        public string UID
        {
            get { return (string)Block["uid"]; }
        }
    }

    /// <summary>
    /// A message: header and body blocks.
    /// </summary>
    public class xAPMessage
    {
        internal const string cHeaderName = "xap-header";
        internal const string cHeartbeatName = "xap-hbeat";

        private readonly List<xAPMessageBlock> m_Body;

        internal xAPMessage(xAPRawMessage pRaw, xAPHeaderBase pHeader, List<xAPMessageBlock> pBody)
        {
            Raw = pRaw;
            Header = pHeader;
            m_Body = pBody;
        }

        /// <summary>
        /// Builds a message from its header values and body blocks.
        /// </summary>
        public xAPMessage(string pClass, string pSource, string pUid, string pTarget, params xAPMessageBlock[] pBody)
        {
            xAPMessageBlock lHeader = new xAPMessageBlock(cHeaderName);
            lHeader["v"] = "12";
            lHeader["hop"] = "1";
            lHeader["uid"] = pUid;
            lHeader["class"] = pClass;
            lHeader["source"] = pSource;
            if (!string.IsNullOrEmpty(pTarget))
                lHeader["target"] = pTarget;
            StringBuilder lText = new StringBuilder();
            lHeader.Write(lText);
            foreach (xAPMessageBlock lBlock in pBody)
                lBlock.Write(lText);
            Raw = new xAPRawMessage(lText.ToString());
            Header = new xAPHeaderBase(lHeader);
            m_Body = new List<xAPMessageBlock>(pBody);
        }

        public xAPHeaderBase Header { get; private set; }

        /// <summary>
        /// The blocks after the header (<see cref="xAPMessageBlock"/>).
        /// </summary>
        public IEnumerable Body
        {
            get { return m_Body; }
        }

        public xAPRawMessage Raw { get; private set; }

        public bool IsHeartbeat()
        {
            return string.Equals(Header.Block.Name.MainName, cHeartbeatName, StringComparison.OrdinalIgnoreCase)
                || Header.Class.FullName.StartsWith(cHeartbeatName + ".", StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return Raw.Text;
        }
    }

    /// <summary>
    /// Parses the text of a raw message.
    /// </summary>
    public class xAPMessageReader
    {
        private readonly xAPRawMessage m_Raw;
        private List<xAPMessageBlock> m_Blocks;

        public xAPMessageReader(xAPRawMessage pRaw)
        {
            m_Raw = pRaw;
        }

        /// <summary>
        /// True if the text is well formed and starts with a header (or heartbeat) holding class and source.
        /// </summary>
        public bool IsxAPMessage()
        {
            if (m_Blocks == null)
                m_Blocks = Parse(m_Raw.Text);
            if (m_Blocks == null || m_Blocks.Count == 0)
                return false;
            xAPMessageBlock lHeader = m_Blocks[0];
            string lName = lHeader.Name.MainName;
            return (string.Equals(lName, xAPMessage.cHeaderName, StringComparison.OrdinalIgnoreCase) || string.Equals(lName, xAPMessage.cHeartbeatName, StringComparison.OrdinalIgnoreCase))
                && !string.IsNullOrEmpty((string)lHeader["class"]) && !string.IsNullOrEmpty((string)lHeader["source"]);
        }

        /// <summary>
        /// The message; throws <see cref="FormatException"/> if the text is none.
        /// </summary>
        public xAPMessage ReadMessage()
        {
            if (!IsxAPMessage())
                throw new FormatException("Not an xAP message.");
            return new xAPMessage(m_Raw, new xAPHeaderBase(m_Blocks[0]), m_Blocks.GetRange(1, m_Blocks.Count - 1));
        }

        private static List<xAPMessageBlock> Parse(string pText)
        {
            List<xAPMessageBlock> lBlocks = new List<xAPMessageBlock>();
            xAPMessageBlock lCurrent = null;
            string lName = null;
            foreach (string lRawLine in pText.Split('\n'))
            {
                string lLine = lRawLine.Trim();
                if (lLine.Length == 0)
                    continue;
                if (lCurrent == null)
                {
                    if (lLine == "{")
                    {
                        if (lName == null) return null;
                        lCurrent = new xAPMessageBlock(lName);
                        lName = null;
                    }
                    else if (lName == null)
                        lName = lLine;
                    else
                        return null;
                }
                else if (lLine == "}")
                {
                    lBlocks.Add(lCurrent);
                    lCurrent = null;
                }
                else
                {
                    int lEquals = lLine.IndexOf('=');
                    if (lEquals <= 0)
                        lEquals = lLine.IndexOf('!'); // binary value "key!hex"
                    if (lEquals <= 0) return null;
                    lCurrent[lLine.Substring(0, lEquals).Trim()] = lLine.Substring(lEquals + 1);
                }
            }
            return lCurrent == null && lName == null ? lBlocks : null;
        }
    }
}
