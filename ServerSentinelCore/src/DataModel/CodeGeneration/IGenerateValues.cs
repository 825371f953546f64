namespace Cysaren.DataModel.CodeGeneration
{
    /// <summary>
    /// A generated value that serializes itself to the string it can be recreated from (<see cref="object.ToString"/>).
    /// </summary>
    public interface IGenerateValues
    {
        string Key { get; set; }

        string Value { get; set; }

        string Type { get; set; }
    }
}
