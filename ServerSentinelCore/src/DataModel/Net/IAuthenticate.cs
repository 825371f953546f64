namespace Cysaren.DataModel.Net
{
    /// <summary>
    /// A sensor that logs on with credentials.
    /// </summary>
    public interface IAuthenticate
    {
    }
}
