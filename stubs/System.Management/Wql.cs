/*
 * Stand-in for the WMI host: the WQL the project sends, parsed and evaluated here.
 * SELECT props|* FROM Class [WITHIN n] [WHERE cond]; ASSOCIATORS OF {path} [WHERE ResultClass = X AssocClass = Y].
 * Conditions: = <> != < > <= >= LIKE, ISA, IS [NOT] NULL, AND, OR, NOT, parentheses; properties may be
 * dotted (TargetInstance.Logfile) into embedded objects.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>
    /// Parses WQL text into a WqlQuery and tests objects against its condition. Parse splits the
    /// text into tokens with one regex, and a Reader walks them by recursive descent: OR binds
    /// loosest, then AND, then NOT, parentheses and single comparisons. The result is a tree of
    /// WqlBinary, WqlNot and WqlComparison nodes held in Where. Each Evaluate call walks that tree
    /// for one object, reading dotted property paths through TryGetValue and matching LIKE patterns
    /// through Like. A property the object lacks throws at evaluation time rather than when the
    /// query is parsed. FindIsa finds a property's ISA class in either branch of an AND, but only
    /// in the left branch of an OR.
    /// </summary>
    internal class WqlQuery
    {
        public List<string> Properties = new List<string>();
        public string ClassName;
        public WqlExpression Where;
        public TimeSpan Within;
        public string AssociatorsOf;
        public string ResultClass;
        public string AssocClass;
        public string Role;
        public string ResultRole;

        public bool AllProperties
        {
            get { return Properties.Count == 0 || Properties.Contains("*"); }
        }
    }

    internal abstract class WqlExpression
    {
        public abstract bool Evaluate(ManagementBaseObject pObject);

        /// <summary>
        /// The class named by "Property ISA 'Class'" for the given property (the target class of an event query).
        /// </summary>
        public virtual string FindIsa(string pProperty)
        {
            return null;
        }
    }

    internal class WqlBinary : WqlExpression
    {
        public bool IsAnd;
        public WqlExpression Left, Right;

        public override bool Evaluate(ManagementBaseObject pObject)
        {
            return IsAnd ? Left.Evaluate(pObject) && Right.Evaluate(pObject) : Left.Evaluate(pObject) || Right.Evaluate(pObject);
        }

        public override string FindIsa(string pProperty)
        {
            return Left.FindIsa(pProperty) ?? (IsAnd ? Right.FindIsa(pProperty) : null);
        }
    }

    internal class WqlNot : WqlExpression
    {
        public WqlExpression Inner;

        public override bool Evaluate(ManagementBaseObject pObject)
        {
            return !Inner.Evaluate(pObject);
        }
    }

    internal class WqlComparison : WqlExpression
    {
        public string Property;
        public string Operator;
        public object Literal;

        public override string FindIsa(string pProperty)
        {
            return Operator == "ISA" && string.Equals(Property, pProperty, StringComparison.OrdinalIgnoreCase) ? Literal as string : null;
        }

        public override bool Evaluate(ManagementBaseObject pObject)
        {
            object lValue;
            if (!Wql.TryGetValue(pObject, Property, out lValue))
                throw new ManagementException(ManagementStatus.InvalidQuery, "Invalid query: unknown property " + Property);
            switch (Operator)
            {
                case "ISNULL": return lValue == null;
                case "ISNOTNULL": return lValue != null;
                case "ISA":
                    var lObject = lValue as ManagementBaseObject;
                    return lObject != null && lObject.WmiClass != null && lObject.WmiClass.IsA(Literal as string);
            }
            if (lValue == null || Literal == null) return false;
            if (Operator == "LIKE") return Wql.Like(Convert.ToString(lValue, CultureInfo.InvariantCulture), Convert.ToString(Literal, CultureInfo.InvariantCulture));
            var lCompare = Compare(lValue, Literal);
            switch (Operator)
            {
                case "=": return lCompare == 0;
                case "<>": case "!=": return lCompare != 0;
                case "<": return lCompare < 0;
                case ">": return lCompare > 0;
                case "<=": return lCompare <= 0;
                case ">=": return lCompare >= 0;
            }
            throw new ManagementException(ManagementStatus.InvalidQuery, "Invalid query: operator " + Operator);
        }

        private static int Compare(object pValue, object pLiteral)
        {
            if (pValue is bool)
            {
                bool lLiteral;
                if (pLiteral is bool) lLiteral = (bool)pLiteral;
                else if (!bool.TryParse(Convert.ToString(pLiteral, CultureInfo.InvariantCulture), out lLiteral))
                    lLiteral = Convert.ToString(pLiteral, CultureInfo.InvariantCulture) != "0";
                return ((bool)pValue).CompareTo(lLiteral);
            }
            if (pValue is string || pValue is char)
                return string.Compare(Convert.ToString(pValue, CultureInfo.InvariantCulture), Convert.ToString(pLiteral, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
            decimal lLeft, lRight;
            if (decimal.TryParse(Convert.ToString(pValue, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out lLeft) &&
                decimal.TryParse(Convert.ToString(pLiteral, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out lRight))
                return lLeft.CompareTo(lRight);
            return string.Compare(Convert.ToString(pValue, CultureInfo.InvariantCulture), Convert.ToString(pLiteral, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
        }
    }

    internal static class Wql
    {
        private static readonly Regex cToken = new Regex(
            @"\s*(?:(?<str>'(?:[^'\\]|\\.)*'|""(?:[^""\\]|\\.)*"")|(?<brace>\{[^}]*\})|(?<op><>|!=|<=|>=|=|<|>|\(|\)|,|\*)|(?<num>-?\d+(?:\.\d+)?)|(?<id>[A-Za-z_][A-Za-z0-9_\.]*))",
            RegexOptions.Compiled);

        private class Token
        {
            public string Kind;
            public string Text;
        }

        private class Reader
        {
            private readonly List<Token> m_Tokens;
            private int m_Position;

            public Reader(List<Token> pTokens)
            {
                m_Tokens = pTokens;
            }

            public Token Peek
            {
                get { return m_Position < m_Tokens.Count ? m_Tokens[m_Position] : null; }
            }

            public bool AtEnd
            {
                get { return m_Position >= m_Tokens.Count; }
            }

            public Token Next()
            {
                if (AtEnd) throw Invalid("unexpected end");
                return m_Tokens[m_Position++];
            }

            public bool IsWord(string pWord)
            {
                var lToken = Peek;
                return lToken != null && lToken.Kind == "id" && string.Equals(lToken.Text, pWord, StringComparison.OrdinalIgnoreCase);
            }

            public bool IsOp(string pOp)
            {
                var lToken = Peek;
                return lToken != null && lToken.Kind == "op" && lToken.Text == pOp;
            }

            public void ExpectWord(string pWord)
            {
                if (!IsWord(pWord)) throw Invalid("expected " + pWord);
                m_Position++;
            }

            public string Identifier()
            {
                var lToken = Next();
                if (lToken.Kind != "id") throw Invalid("expected a name, found " + lToken.Text);
                return lToken.Text;
            }
        }

        private static ManagementException Invalid(string pWhy)
        {
            return new ManagementException(ManagementStatus.InvalidQuery, "Invalid query: " + pWhy);
        }

        private static List<Token> Tokenize(string pText)
        {
            var lTokens = new List<Token>();
            var lPosition = 0;
            while (lPosition < pText.Length)
            {
                if (char.IsWhiteSpace(pText[lPosition])) { lPosition++; continue; }
                var lMatch = cToken.Match(pText, lPosition);
                if (!lMatch.Success || lMatch.Index != lPosition) throw Invalid("unexpected character at " + lPosition);
                foreach (var lKind in new[] { "str", "brace", "op", "num", "id" })
                    if (lMatch.Groups[lKind].Success)
                    {
                        lTokens.Add(new Token { Kind = lKind, Text = lMatch.Groups[lKind].Value });
                        break;
                    }
                lPosition = lMatch.Index + lMatch.Length;
            }
            return lTokens;
        }

        public static WqlQuery Parse(string pText)
        {
            if (string.IsNullOrWhiteSpace(pText)) throw Invalid("empty");
            var lReader = new Reader(Tokenize(pText));
            var lQuery = new WqlQuery();
            if (lReader.IsWord("ASSOCIATORS"))
            {
                lReader.Next();
                lReader.ExpectWord("OF");
                var lPath = lReader.Next();
                if (lPath.Kind != "brace") throw Invalid("expected {object path}");
                lQuery.AssociatorsOf = lPath.Text.Substring(1, lPath.Text.Length - 2).Trim();
                if (lReader.IsWord("WHERE"))
                {
                    lReader.Next();
                    while (!lReader.AtEnd)
                    {
                        var lName = lReader.Identifier();
                        if (!lReader.IsOp("=")) continue; // ClassDefsOnly, SchemaOnly
                        lReader.Next();
                        var lValue = lReader.Identifier();
                        if (string.Equals(lName, "ResultClass", StringComparison.OrdinalIgnoreCase)) lQuery.ResultClass = lValue;
                        else if (string.Equals(lName, "AssocClass", StringComparison.OrdinalIgnoreCase)) lQuery.AssocClass = lValue;
                        else if (string.Equals(lName, "Role", StringComparison.OrdinalIgnoreCase)) lQuery.Role = lValue;
                        else if (string.Equals(lName, "ResultRole", StringComparison.OrdinalIgnoreCase)) lQuery.ResultRole = lValue;
                    }
                }
                return lQuery;
            }
            lReader.ExpectWord("SELECT");
            while (true)
            {
                var lToken = lReader.Next();
                if (lToken.Kind == "op" && lToken.Text == "*") lQuery.Properties.Add("*");
                else if (lToken.Kind == "id") lQuery.Properties.Add(lToken.Text);
                else throw Invalid("expected a property list");
                if (!lReader.IsOp(",")) break;
                lReader.Next();
            }
            lReader.ExpectWord("FROM");
            lQuery.ClassName = lReader.Identifier();
            if (lReader.IsWord("WITHIN"))
            {
                lReader.Next();
                var lSeconds = lReader.Next();
                if (lSeconds.Kind != "num") throw Invalid("expected seconds after WITHIN");
                lQuery.Within = TimeSpan.FromSeconds(double.Parse(lSeconds.Text, CultureInfo.InvariantCulture));
            }
            if (lReader.IsWord("WHERE"))
            {
                lReader.Next();
                lQuery.Where = ParseOr(lReader);
            }
            if (!lReader.AtEnd) throw Invalid("unexpected " + lReader.Peek.Text);
            return lQuery;
        }

        private static WqlExpression ParseOr(Reader pReader)
        {
            var lLeft = ParseAnd(pReader);
            while (pReader.IsWord("OR"))
            {
                pReader.Next();
                lLeft = new WqlBinary { IsAnd = false, Left = lLeft, Right = ParseAnd(pReader) };
            }
            return lLeft;
        }

        private static WqlExpression ParseAnd(Reader pReader)
        {
            var lLeft = ParseUnary(pReader);
            while (pReader.IsWord("AND"))
            {
                pReader.Next();
                lLeft = new WqlBinary { IsAnd = true, Left = lLeft, Right = ParseUnary(pReader) };
            }
            return lLeft;
        }

        private static WqlExpression ParseUnary(Reader pReader)
        {
            if (pReader.IsWord("NOT"))
            {
                pReader.Next();
                return new WqlNot { Inner = ParseUnary(pReader) };
            }
            if (pReader.IsOp("("))
            {
                pReader.Next();
                var lInner = ParseOr(pReader);
                if (!pReader.IsOp(")")) throw Invalid("expected )");
                pReader.Next();
                return lInner;
            }
            var lProperty = pReader.Identifier();
            if (pReader.IsWord("IS"))
            {
                pReader.Next();
                var lNot = pReader.IsWord("NOT");
                if (lNot) pReader.Next();
                pReader.ExpectWord("NULL");
                return new WqlComparison { Property = lProperty, Operator = lNot ? "ISNOTNULL" : "ISNULL" };
            }
            string lOperator;
            if (pReader.IsWord("ISA") || pReader.IsWord("LIKE")) lOperator = pReader.Next().Text.ToUpperInvariant();
            else
            {
                var lToken = pReader.Next();
                if (lToken.Kind != "op") throw Invalid("expected an operator after " + lProperty);
                lOperator = lToken.Text;
            }
            return new WqlComparison { Property = lProperty, Operator = lOperator, Literal = Literal(pReader.Next()) };
        }

        private static object Literal(Token pToken)
        {
            switch (pToken.Kind)
            {
                case "str":
                    var lText = pToken.Text.Substring(1, pToken.Text.Length - 2);
                    return Regex.Replace(lText, @"\\(.)", "$1");
                case "num":
                    return decimal.Parse(pToken.Text, CultureInfo.InvariantCulture);
                case "id":
                    if (string.Equals(pToken.Text, "TRUE", StringComparison.OrdinalIgnoreCase)) return true;
                    if (string.Equals(pToken.Text, "FALSE", StringComparison.OrdinalIgnoreCase)) return false;
                    if (string.Equals(pToken.Text, "NULL", StringComparison.OrdinalIgnoreCase)) return null;
                    return pToken.Text;
            }
            throw Invalid("expected a value, found " + pToken.Text);
        }

        public static bool TryGetValue(ManagementBaseObject pObject, string pPath, out object pValue)
        {
            pValue = null;
            object lCurrent = pObject;
            foreach (var lPart in pPath.Split('.'))
            {
                var lObject = lCurrent as ManagementBaseObject;
                if (lObject == null) return lCurrent == null;
                var lData = lPart.StartsWith("__", StringComparison.Ordinal) ? lObject.SystemProperties.Find(lPart) : lObject.Properties.Find(lPart);
                if (lData == null) return false;
                lCurrent = lData.Value;
            }
            pValue = lCurrent;
            return true;
        }

        /// <summary>
        /// WQL LIKE: % any run, _ one character, [abc] / [a-z] / [^a] sets.
        /// </summary>
        public static bool Like(string pValue, string pPattern)
        {
            var lRegex = new StringBuilder("^");
            for (var i = 0; i < pPattern.Length; i++)
            {
                var c = pPattern[i];
                if (c == '%') lRegex.Append(".*");
                else if (c == '_') lRegex.Append('.');
                else if (c == '[')
                {
                    var lEnd = pPattern.IndexOf(']', i + 1);
                    if (lEnd < 0) { lRegex.Append(@"\["); continue; }
                    lRegex.Append('[').Append(pPattern.Substring(i + 1, lEnd - i - 1).Replace(@"\", @"\\")).Append(']');
                    i = lEnd;
                }
                else lRegex.Append(Regex.Escape(c.ToString()));
            }
            return Regex.IsMatch(pValue, lRegex.Append('$').ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
