using System;

namespace Cysaren.ServerSentinel.Core.Utils
{
    // this attribute is used to mark a resource for an object (e.g. an enum).
    [AttributeUsage(AttributeTargets.Class|AttributeTargets.Enum, Inherited=false, AllowMultiple=false)]
    public sealed class ResourceAttribute:Attribute
    {
        public ResourceAttribute()
        {
        }

        private Type m_ResourceFileType = null; 
        public Type ResourceFile {
            get { return m_ResourceFileType; }
            set { m_ResourceFileType = value; }
        }
    }
}
