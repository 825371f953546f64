using System;
using System.Collections.Generic;
using System.Reflection;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.DataModel.CodeGeneration
{
    /// <summary>
    /// Describes a sensor data class that is generated at run time: its name, base type and properties.
    /// </summary>
    public interface IClassSpecifier
    {
        string TypeName { get; }

        string TypeNamespace { get; }

        string TypeNameFull { get; }

        Assembly Assembly { get; set; }

        Type BaseType { get; set; }

        IEnumerable<PropDef> PropertyDefinitionData { get; }

        string DisplayNameOf(PropDef pPropertyDefinition);

        string DescriptionOf(PropDef pPropertyDefinition);

        void ApplyData(SensorData pDestination, IEnumerable<PropDef> pPropertyValues);
    }
}
