/*
 * Abstract base for tree node payloads: it wraps a tree-creator data object, tags it with a node
 * type, and reads its OID through that wrapped object.
 */
using System.Windows.Forms;

using Cysaren.DataModel.Snmp;

namespace Cysaren.DataModel.TreeCreation
{
  /// <summary/>
  public abstract class NodeData<T> where T : ITreeCreatorDataObject
  {
    /// <summary/>
    public abstract T InnerData{get;set;}
    /// <summary/>
    public abstract string Description { get; }
    /// <summary/>
    public TreeNodeType NodeType { get; set; }
    /// <summary/>
    public string Oid
    {
      get { return InnerData.Oid; }
    }
    /// <summary/>
    public abstract string Name { get; }
  }
}
