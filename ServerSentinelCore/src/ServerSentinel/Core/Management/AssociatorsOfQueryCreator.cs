/*
 * Builds a WQL ASSOCIATORS OF query for one wrapped WMI instance, starting from its object path
 * and adding a WHERE clause only when at least one filter property is set. Filters are plain
 * properties that must be set before CreateQuery is called. Each set filter adds its keyword in a
 * fixed order, separated by spaces rather than AND. ClassDefinitionsOnly and ResultClassType guard
 * each other so that both can never be set at once.
 */
namespace Cysaren.ServerSentinel.Core.Management
{
    using Cysaren.ExtensionMethods;
    using System;
    using System.Globalization;
    using System.Management;
    using System.Text;

    public class AssociatorsOfQueryCreator : BaseQueryCreator
    {
        private const string cBaseQuery = "ASSOCIATORS OF {{{0}}}";
        private const string cKeyValuePair = " {0} = {1}";
        private bool m_ClassDefinitionsOnly;
        private System.Type m_ResultClassType;

        /// <summary>
        /// The instance is the source object whose associators are queried; its ObjectPath fills
        /// the braces of the query.
        /// </summary>
        public AssociatorsOfQueryCreator(WmiWrapperBase pInstance)
        {
            this.Instance = pInstance;
        }

        public WqlObjectQuery CreateQuery()
        {
            StringBuilder builder = new StringBuilder();
            // The doubled braces in the format come out as literal braces, so a path P gives
            // ASSOCIATORS OF {P}.
            builder.AppendFormat(CultureInfo.InvariantCulture, "ASSOCIATORS OF {{{0}}}", new object[] { this.Instance.ObjectPath });
            // WHERE is written only if some filter follows, so an unfiltered query ends right
            // after the closing brace; null and empty strings count as unset.
            bool hasConditions = this.AssociationClassType != null
                || this.ClassDefinitionsOnly
                || this.RequiredAssociationQualifier.IsNotNullOrEmpty()
                || this.RequiredQualifier.IsNotNullOrEmpty()
                || this.ResultClassType != null
                || this.ResultRole.IsNotNullOrEmpty()
                || this.Role.IsNotNullOrEmpty();
            if (hasConditions)
            {
                builder.Append(" WHERE");
            }
            if (this.AssociationClassType != null)
            {
                // The WMI class is named by the .NET type's short Name, so a type Foo appends '
                // AssocClass = Foo'.
                builder.AppendFormat(cKeyValuePair, "AssocClass", this.AssociationClassType.Name);
            }
            if (this.ClassDefinitionsOnly)
            {
                builder.Append(" ClassDefsOnly");
            }
            if (this.RequiredAssociationQualifier.IsNotNullOrEmpty())
            {
                builder.AppendFormat(cKeyValuePair, "RequiredAssocQualifier", this.RequiredAssociationQualifier);
            }
            if (this.RequiredQualifier.IsNotNullOrEmpty())
            {
                builder.AppendFormat(cKeyValuePair, "RequiredQualifier", this.RequiredQualifier);
            }
            if (this.ResultClassType != null)
            {
                builder.AppendFormat(cKeyValuePair, "ResultClass", this.ResultClassType.Name);
            }
            if (this.ResultRole.IsNotNullOrEmpty())
            {
                builder.AppendFormat(cKeyValuePair, "ResultRole", this.ResultRole);
            }
            if (this.Role.IsNotNullOrEmpty())
            {
                builder.AppendFormat(cKeyValuePair, "Role", this.Role);
            }
            return new WqlObjectQuery(builder.ToString());
        }

        public System.Type AssociationClassType { get; set; }

        public bool ClassDefinitionsOnly
        {
            get
            {
                return this.m_ClassDefinitionsOnly;
            }
            set
            {
                // Setting this to any value, even false, throws once a result class is set, and
                // the ResultClassType setter below throws the same way once this is true.
                if (this.m_ResultClassType != null)
                {
                    throw new InvalidOperationException("ClassDefinitionsOnly cannot be used together with a result class.");
                }
                this.m_ClassDefinitionsOnly = value;
            }
        }

        public WmiWrapperBase Instance { get; private set; }

        public string RequiredAssociationQualifier { get; set; }

        public string RequiredQualifier { get; set; }

        public System.Type ResultClassType
        {
            get
            {
                return this.m_ResultClassType;
            }
            set
            {
                if (this.m_ClassDefinitionsOnly)
                {
                    throw new InvalidOperationException("A result class cannot be used together with ClassDefinitionsOnly.");
                }
                this.m_ResultClassType = value;
            }
        }

        public string ResultRole { get; set; }

        public string Role { get; set; }
    }
}
