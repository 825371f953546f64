using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Cysaren.Utils
{
    /// <summary>
    /// Tests the command line of the process.
    /// </summary>
    public static class CommandLineParser
    {
        /// <summary>
        /// True when an argument equals the parameter (case-insensitive, with or without a leading '-' or '/').
        /// </summary>
        public static bool ContainsParam(string pParam)
        {
            if (string.IsNullOrEmpty(pParam))
                return false;
            string vParam = pParam.TrimStart('-', '/');
            return Environment.GetCommandLineArgs().Skip(1)
                .Any(a => string.Equals(a.TrimStart('-', '/'), vParam, StringComparison.OrdinalIgnoreCase));
        }
    }

    public static class ThreadHelpers
    {
        /// <summary>
        /// Waits the given milliseconds.
        /// </summary>
        public static void Delay(int pMilliSeconds)
        {
            if (pMilliSeconds > 0)
                Thread.Sleep(pMilliSeconds);
        }
    }

    /// <summary>
    /// An editor that needs the return key for its own input while it has the focus.
    /// </summary>
    public interface IRequireReturnKey
    {
        event EventHandler KeyEnterRequiredForInput;

        event EventHandler KeyEnterNoMoreRequired;
    }

    /// <summary>
    /// An observable collection that adds a range with a single Add notification carrying all added items.
    /// </summary>
    [Serializable]
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        public ObservableCollectionEx()
        {
        }

        public ObservableCollectionEx(IEnumerable<T> pItems) : base(pItems)
        {
        }

        public void AddRange(IEnumerable<T> pItems)
        {
            if (pItems == null)
                return;
            CheckReentrancy();
            int vStart = Items.Count;
            var vAdded = new List<T>(pItems);
            if (vAdded.Count == 0)
                return;
            foreach (T vItem in vAdded)
                Items.Add(vItem);
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, vAdded, vStart));
        }
    }

    /// <summary>
    /// Display options of a property: its alignment in lists and its number format.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class CysarenOptionsAttribute : Attribute
    {
        public CysarenOptionsAttribute()
        {
        }

        public CysarenOptionsAttribute(HorizontalAlignment pAlignment)
        {
            Alignment = pAlignment;
        }

        public HorizontalAlignment? Alignment { get; set; }

        public string Formatting { get; set; }

        /// <summary>
        /// The alignment given for the property, or null.
        /// </summary>
        public static HorizontalAlignment? GetAlignment(PropertyInfo pPropertyInfo)
        {
            var vAttribute = ReflectionUtils.GetAttribute<CysarenOptionsAttribute>(pPropertyInfo);
            return vAttribute == null ? null : vAttribute.Alignment;
        }

        /// <summary>
        /// The number format given for the property, or null.
        /// </summary>
        public static string GetFormatting(PropertyInfo pPropertyInfo)
        {
            var vAttribute = ReflectionUtils.GetAttribute<CysarenOptionsAttribute>(pPropertyInfo);
            return vAttribute == null ? null : vAttribute.Formatting;
        }
    }

    /// <summary>
    /// Versions of Microsoft SQL Server.
    /// </summary>
    public enum SqlServerType
    {
        Server2000,
        Server2005,
        Server2008,
        Server2012,
    }
}

namespace Cysaren.Utils
{
    /// <summary>
    /// Texts for culture-dependent details.
    /// </summary>
    public static class DetailCultureInfo
    {
        /// <summary>
        /// Text for a detail that has no translation (empty, so that the plain name shows).
        /// </summary>
        public const string UnknownString = "";
    }
}
