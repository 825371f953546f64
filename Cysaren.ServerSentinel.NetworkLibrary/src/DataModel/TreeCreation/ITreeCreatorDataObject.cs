namespace Cysaren.DataModel.TreeCreation
{
    /// <summary>
    /// Interface geting an object with OID, Description and Name information.
    /// </summary>
    public interface ITreeCreatorDataObject
    {
        /// <summary>OID as a string value in the form: x.x.x.x.x</summary>
        string Oid { get; }
        /// <summary>OID description. This could be the comment for a OID as present in  MIB file</summary>
        string Description { get; }
        /// <summary>Name of OID. Used to show compressed or displayed names as present in MIB file.</summary>
        string Name { get; }
    }
}
