using System.Reflection;

namespace Cysaren.DataModel.Service
{
    /// <summary>
    /// An assembly whose sentinel types are mapped, and whether it was analysed already.
    /// </summary>
    public class CachedUserAssembly
    {
        public CachedUserAssembly(Assembly pAssembly, bool pProcessed)
        {
            this.CachedAssembly = pAssembly;
            this.Processed = pProcessed;
        }

        public Assembly CachedAssembly { get; private set; }

        public bool Processed { get; set; }
    }
}
