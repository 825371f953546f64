/*
 * Maps SNMP-related enums to string columns for NHibernate: each class passes an enum type and a
 * column length to EnumStringType, so the enum's name is stored as text rather than its number.
 */
using System;
using System.Xml.Serialization;
using SnmpSource;

namespace Cysaren.DataModel.Snmp
{
    public class EncryptionMethodType : NHibernate.Type.EnumStringType
    {
        /// <summary>
        /// The second base argument is the string column length, so enum names saved through this
        /// type must fit in four characters.
        /// </summary>
        public EncryptionMethodType()
            : base(typeof(EncryptionsMethod), 4)
        {
        }
    }

    public class AuthenticationMethodType : NHibernate.Type.EnumStringType
    {
        public AuthenticationMethodType()
            : base(typeof(AuthenticationMethod), 4)
        {
        }
    }

    public class MibObjectTypeType : NHibernate.Type.EnumStringType
    {
        public MibObjectTypeType()
            : base(typeof(MibObjectType), 15)
        {
        }
    }

    public class SnmpVersionType : NHibernate.Type.EnumStringType
    {
        public SnmpVersionType()
            : base(typeof(SnmpSource.SnmpVersion), 10)
        {
        }
    }

    public class SecurityLevelType : NHibernate.Type.EnumStringType
    {
        public const string strName = "SecurityLevel";

        /// <summary>
        /// Stores SnmpV3AuthenticationEncryptionFlags as text within a 12-character column.
        /// </summary>
        public SecurityLevelType()
            : base(typeof(SnmpSource.SnmpV3AuthenticationEncryptionFlags), 12)
        {
        }
    }

    public class GenericTrapsType : NHibernate.Type.EnumStringType
    {
        public GenericTrapsType()
            : base(typeof(GenericTrap), 21)
        {
        }
    }
    public class TrapTypeType : NHibernate.Type.EnumStringType
    {
        /// <summary>
        /// Trap type names share the ten-character limit used for SnmpVersion.
        /// </summary>
        public TrapTypeType()
            : base(typeof(TrapType), 10)
        {
        }    
    }
}
