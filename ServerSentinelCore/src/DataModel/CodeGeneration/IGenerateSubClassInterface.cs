using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.DataModel.CodeGeneration
{
    /// <summary>
    /// Sensor data whose properties are generated at run time from a specification (see <see cref="CodeGenerator"/>).
    /// </summary>
    public interface IGenerateSubClassInterface
    {
        string CodeGeneratorSpecification { get; set; }

        SensorData GenerateInterface();
    }

    /// <summary>
    /// A sensor whose sensor data class is generated from its <see cref="ClassSpecifier"/>.
    /// </summary>
    public interface IUseCodeGeneration
    {
        IClassSpecifier ClassSpecifier { get; }
    }
}
