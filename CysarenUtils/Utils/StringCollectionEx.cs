using System;
using System.Collections.Specialized;
using System.Linq;

namespace Cysaren.Utils
{
    /// <summary>
    /// A string collection that is filled from a text split at <see cref="Separators"/> and written back
    /// joined by a separator; it may refuse duplicates (compared by <see cref="StringComparisonType"/>).
    /// </summary>
    [Serializable]
    public class StringCollectionEx : StringCollection
    {
        public StringCollectionEx()
        {
            Separators = new[] { Environment.NewLine };
            TextStringSplitOptions = StringSplitOptions.RemoveEmptyEntries;
            StringComparisonType = StringComparison.Ordinal;
            AllowDuplicates = true;
        }

        /// <summary>
        /// Fills the collection from a text split at the default separator (a line break).
        /// </summary>
        public StringCollectionEx(string pText) : this()
        {
            AddText(pText);
        }

        public StringCollectionEx(string pText, string[] pSeparators) : this()
        {
            Separators = pSeparators;
            AddText(pText);
        }

        public StringCollectionEx(string pText, string[] pSeparators, StringSplitOptions pOptions) : this()
        {
            Separators = pSeparators;
            TextStringSplitOptions = pOptions;
            AddText(pText);
        }

        /// <param name="pText">Text to split.</param>
        /// <param name="pSeparators">Separators.</param>
        /// <param name="pAllowDuplicates">Whether equal parts are kept.</param>
        /// <param name="pRemoveEmpty">Whether empty parts are dropped.</param>
        public StringCollectionEx(string pText, string[] pSeparators, bool pAllowDuplicates, bool pRemoveEmpty) : this()
        {
            Separators = pSeparators;
            AllowDuplicates = pAllowDuplicates;
            TextStringSplitOptions = pRemoveEmpty ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None;
            AddText(pText);
        }

        public string[] Separators { get; set; }

        public StringSplitOptions TextStringSplitOptions { get; set; }

        public StringComparison StringComparisonType { get; set; }

        public bool AllowDuplicates { get; set; }

        /// <summary>
        /// Splits the text at <see cref="Separators"/> and adds the parts.
        /// </summary>
        public void AddText(string pText)
        {
            if (pText == null)
                return;
            foreach (string vPart in pText.Split(Separators ?? new[] { Environment.NewLine }, TextStringSplitOptions))
                Add(vPart);
        }

        /// <summary>
        /// Adds the string unless duplicates are refused and an equal one is held; returns its index.
        /// </summary>
        public new int Add(string pValue)
        {
            if (!AllowDuplicates)
            {
                for (int i = 0; i < Count; i++)
                    if (string.Equals(this[i], pValue, StringComparisonType))
                        return i;
            }
            return base.Add(pValue);
        }

        /// <summary>
        /// Adds the strings one by one (see <see cref="Add"/>).
        /// </summary>
        public new void AddRange(string[] pValues)
        {
            if (pValues == null)
                throw new ArgumentNullException("pValues");
            foreach (string vValue in pValues)
                Add(vValue);
        }

        public new bool Contains(string pValue)
        {
            return this.Cast<string>().Any(x => string.Equals(x, pValue, StringComparisonType));
        }

        public string[] ToArray()
        {
            var vResult = new string[Count];
            CopyTo(vResult, 0);
            return vResult;
        }

        /// <summary>
        /// The strings joined by the first separator.
        /// </summary>
        public override string ToString()
        {
            return ToString(Separators != null && Separators.Length > 0 ? Separators[0] : Environment.NewLine);
        }

        /// <summary>
        /// The strings joined by <paramref name="pSeparator"/>.
        /// </summary>
        public string ToString(string pSeparator)
        {
            return string.Join(pSeparator ?? string.Empty, ToArray());
        }

        /// <summary>
        /// The strings joined by <paramref name="pSeparator"/>; an empty one is replaced by the collection's first separator when <paramref name="pOwnSeparatorIfEmpty"/> is set.
        /// </summary>
        public string ToString(string pSeparator, bool pOwnSeparatorIfEmpty)
        {
            if (string.IsNullOrEmpty(pSeparator) && pOwnSeparatorIfEmpty)
                return ToString();
            return ToString(pSeparator);
        }
    }
}
