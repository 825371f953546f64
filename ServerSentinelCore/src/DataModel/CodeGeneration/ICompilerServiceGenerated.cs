namespace Cysaren.DataModel.CodeGeneration
{
    /// <summary>
    /// Marks a class that the code generator compiled at run time (a generated sensor data class).
    /// </summary>
    public interface ICompilerServiceGenerated
    {
    }
}
