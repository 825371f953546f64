// Stand-in for the ADODB, ADOX and OLE DB data-link COM libraries (Windows-only COM, not served by NuGet).
// Only the members that Cysaren.Data calls. There is no Jet/OLE DB provider here: creating an
// Access database or showing the data-link dialog reports that plainly instead of pretending.
using System;

namespace ADODB
{
    public interface Connection
    {
        string ConnectionString { get; set; }
    }

    public class ConnectionClass : Connection
    {
        public string ConnectionString { get; set; }
    }
}

namespace _ADOX
{
    public interface DataLinks
    {
        bool PromptEdit(ref object pConnection);
    }

    public class DataLinksClass : DataLinks
    {
        public bool PromptEdit(ref object pConnection)
        {
            throw new PlatformNotSupportedException("The OLE DB data-link dialog is a Windows component.");
        }
    }
}

namespace ADOX
{
    public class Catalog
    {
        public object ActiveConnection { get; private set; }

        public object Create(string pConnectionString)
        {
            throw new PlatformNotSupportedException("Jet OLE DB (Access databases) is a Windows component: " + pConnectionString);
        }
    }
}
