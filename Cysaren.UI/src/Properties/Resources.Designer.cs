namespace Cysaren.UI.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.UI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string AutomaticRefresh
        {
            get
            {
                return ResourceManager.GetString("AutomaticRefresh", resourceCulture);
            }
        }

        public static string ClearLog
        {
            get
            {
                return ResourceManager.GetString("ClearLog", resourceCulture);
            }
        }

        public static string CopySelection
        {
            get
            {
                return ResourceManager.GetString("CopySelection", resourceCulture);
            }
        }

        public static string EntriesLoaded_0
        {
            get
            {
                return ResourceManager.GetString("EntriesLoaded_0", resourceCulture);
            }
        }

        public static string ExportToXML
        {
            get
            {
                return ResourceManager.GetString("ExportToXML", resourceCulture);
            }
        }

        public static string Filter_
        {
            get
            {
                return ResourceManager.GetString("Filter_", resourceCulture);
            }
        }

        public static string FullRefresh
        {
            get
            {
                return ResourceManager.GetString("FullRefresh", resourceCulture);
            }
        }

        public static string GroupItems
        {
            get
            {
                return ResourceManager.GetString("GroupItems", resourceCulture);
            }
        }

        public static string Load
        {
            get
            {
                return ResourceManager.GetString("Load", resourceCulture);
            }
        }

        public static string OpenEventLogMMC
        {
            get
            {
                return ResourceManager.GetString("OpenEventLogMMC", resourceCulture);
            }
        }

        public static string Properties
        {
            get
            {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }
    }
}
