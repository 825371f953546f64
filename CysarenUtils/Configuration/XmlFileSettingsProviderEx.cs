/*
 * Stores application settings as named elements in one XML file. Each read loads the file afresh
 * and returns the stored text, which the settings framework then deserializes. Each write runs
 * under a per-instance lock. It loads the file, updates or adds one element per value, and then
 * replaces the file through a temporary copy. A missing file, a malformed one, or one with another
 * root element is treated as holding no settings.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Cysaren.Configuration
{
    /// <summary>
    /// Settings provider that keeps the settings in an XML file <see cref="SettingsFile"/>
    /// (<c>&lt;settings&gt;&lt;setting name="..."&gt;serialized value&lt;/setting&gt;...&lt;/settings&gt;</c>) below <see cref="SettingsPath"/>.
    /// </summary>
    public class XmlFileSettingsProviderEx : SettingsProvider
    {
        private const string cRoot = "settings";
        private const string cSetting = "setting";
        private const string cName = "name";

        private readonly object m_Lock = new object();

        public XmlFileSettingsProviderEx()
        {
            // The default name "settings" becomes "settings.xml" through SettingsFile.
            SettingsFileName = "settings";
        }

        public override string ApplicationName { get; set; }

        public override void Initialize(string pName, NameValueCollection pConfig)
        {
            // The base provider rejects a null or empty name, so the full type name is used in
            // that case.
            base.Initialize(string.IsNullOrEmpty(pName) ? GetType().FullName : pName, pConfig);
            if (string.IsNullOrEmpty(ApplicationName))
                ApplicationName = AppDomain.CurrentDomain.FriendlyName;
        }

        /// <summary>
        /// Folder of the settings file; the user's application data folder unless overridden.
        /// </summary>
        public virtual string SettingsPath
        {
            // The Create option makes the application data folder if it does not exist yet.
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create); }
        }

        /// <summary>
        /// Name of the settings file (".xml" is added when it has no extension).
        /// </summary>
        public string SettingsFileName { get; set; }

        public string SettingsFile
        {
            get
            {
                // A name without an extension gets ".xml" ("settings" gives "settings.xml"), while
                // any name with a dot-extension, such as "user.config", is used unchanged.
                string vName = Path.HasExtension(SettingsFileName) ? SettingsFileName : SettingsFileName + ".xml";
                return Path.Combine(SettingsPath, vName);
            }
        }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext pContext, SettingsPropertyCollection pProperties)
        {
            // Loading on each call means that changes made to the file since the last read are
            // picked up.
            XElement vRoot = Load();
            var vValues = new SettingsPropertyValueCollection();
            foreach (SettingsProperty vProperty in pProperties)
            {
                var vValue = new SettingsPropertyValue(vProperty) { IsDirty = false };
                // The first element whose name attribute matches exactly, with case counting, is
                // used; properties with no stored element are added without a serialized value.
                XElement vStored = vRoot.Elements(cSetting).FirstOrDefault(e => (string)e.Attribute(cName) == vProperty.Name);
                if (vStored != null)
                {
                    // An Xml-serialized value kept as a child element is returned as unformatted
                    // markup, and every other value as the element's text; Deserialized false
                    // makes the framework deserialize from this text.
                    vValue.SerializedValue = vProperty.SerializeAs == SettingsSerializeAs.Xml && vStored.HasElements
                        ? vStored.Elements().First().ToString(SaveOptions.DisableFormatting)
                        : vStored.Value;
                    vValue.Deserialized = false;
                }
                vValues.Add(vValue);
            }
            return vValues;
        }

        public override void SetPropertyValues(SettingsContext pContext, SettingsPropertyValueCollection pValues)
        {
            lock (m_Lock)
            {
                // The file is loaded inside the lock so that two saves through this instance
                // cannot each start from the same old content and drop each other's changes.
                XElement vRoot = Load();
                foreach (SettingsPropertyValue vValue in pValues)
                {
                    XElement vStored = vRoot.Elements(cSetting).FirstOrDefault(e => (string)e.Attribute(cName) == vValue.Name);
                    if (vStored == null)
                    {
                        vStored = new XElement(cSetting, new XAttribute(cName, vValue.Name));
                        vRoot.Add(vStored);
                    }
                    object vSerialized = vValue.SerializedValue;
                    // A byte array is stored as Base64 text, and a null serialized value gives
                    // null, which is written as empty text.
                    string vText = vSerialized as string ?? (vSerialized is byte[] vBytes ? Convert.ToBase64String(vBytes) : Convert.ToString(vSerialized));
                    vStored.RemoveNodes();
                    // Xml values that start with "<" are stored as parsed child elements, matching
                    // the way reading returns them; malformed markup makes XElement.Parse throw
                    // before anything is saved.
                    if (vValue.Property.SerializeAs == SettingsSerializeAs.Xml && vText != null && vText.TrimStart().StartsWith("<", StringComparison.Ordinal))
                        vStored.Add(XElement.Parse(vText));
                    else
                        vStored.Value = vText ?? string.Empty;
                    vValue.IsDirty = false;
                }
                // The folder is created here because an overridden SettingsPath may point to a
                // folder that does not exist.
                Directory.CreateDirectory(SettingsPath);
                // The new content is written to a temporary file first, so a failed save leaves
                // the old file in place. The old file is deleted before the move because File.Move
                // fails when the target exists.
                string vTemporary = SettingsFile + ".tmp";
                new XDocument(vRoot).Save(vTemporary);
                if (File.Exists(SettingsFile))
                    File.Delete(SettingsFile);
                File.Move(vTemporary, SettingsFile);
            }
        }

        private XElement Load()
        {
            try
            {
                if (File.Exists(SettingsFile))
                {
                    var vRoot = XDocument.Load(SettingsFile).Root;
                    // A file with another root element is ignored, and the next save replaces it
                    // with a "settings" root.
                    if (vRoot != null && vRoot.Name == cRoot)
                        return vRoot;
                }
            }
            catch (System.Xml.XmlException) { }
            // Only XML syntax errors are treated as an empty file; I/O and access exceptions pass
            // to the caller.
            return new XElement(cRoot);
        }
    }
}
