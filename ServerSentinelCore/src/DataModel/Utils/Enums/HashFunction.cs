namespace Cysaren.DataModel.Utils.Enums
{
    /// <summary>
    /// The hash functions <see cref="HashFunctions.Factory"/> creates (any other value gives MD5).
    /// </summary>
    public enum HashFunction
    {
        MD5,
        SHA1,
        SHA256,
        SHA384,
        SHA512,
        RIPEMD160,
    }
}
