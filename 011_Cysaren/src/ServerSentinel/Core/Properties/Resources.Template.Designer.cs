// Resource members the callers use that no Designer piece of Resources declares.
namespace Cysaren.ServerSentinel.Core.Properties {
    
    
    internal sealed partial class Resources {
        
        /// <summary>
        ///   Looks up the NHibernate configuration template that the database configurations fill ($Dialect$, $ConnectionDriver$, $ConnectionString$, $AdditionalProperties$).
        /// </summary>
        internal static string NHibernateConfigurationTemplate {
            get {
                return ResourceManager.GetString("NHibernateConfigurationTemplate", resourceCulture);
            }
        }
    }
}
