using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;
using Cysaren.Utils;
using System.Linq;
using Mapping = NHibernate.Mapping;

namespace Cysaren.DataModel.Management
{
  /// <summary>
  /// A group of Sensors with the ability to calculate information
  /// for the group as a whole.
  /// </summary>
  [Mapping.Attributes.Class]
  public partial class SensorGroup : IGroupSensor, INotifyPropertyChanged, IIdentifiable
  {
    #region Column Name constants

    private const string cAverage = "Average";
    private const string cMinimum = "Minimum";
    private const string cMaximum = "Maximum";
    private const string cLatest = "Latest";
    private const string cEarliest = "Earliest";
    private const string cCount = "Count";
    private const string cAvailability = "Availability";
    private const string cLastCheckTime = "LastCheckTime";
    private const string cLastResult = "LastResult";
    private const string cCheckInterval = "CheckInterval";
    private const string cType = "Type";
    private const string cTarget = "Target";
    private const string cSensor = "Sensor";
    private const string cActive = "Active";
    
    #endregion

    #region Fields

    private bool m_ExpandState;

    private string m_Information;

    private string m_Name;

    private System.Guid m_GUID;

    #region Children

    private ObservableCollection<Sensor> m_Sensors;
    private ObservableCollection<SensorGroup> m_SensorGroups;

    #endregion

    #region Parents

    /// <summary>
    /// Holds the previous parent: the ParentGroup setter copies the old m_ParentGroup here before
    /// storing the new one.
    /// </summary>
    private SensorGroup m_LastGroup;
    private SensorGroup m_ParentGroup;

    #endregion

    #region Statistics

    /// <summary>
    /// Maps each Target string to the number of sensors with that target, counting this group's
    /// sensors plus the counts of every nested subgroup; it stays null until the TargetDictionary
    /// property first builds it.
    /// </summary>
    private Dictionary<string, int> m_TargetDictionary;
    /// <summary>
    /// Same pattern as m_TargetDictionary but keyed by sensor type; it is built on first read of
    /// TypeDictionary through RefreshType.
    /// </summary>
    private Dictionary<string, int> m_TypeDictionary;
    private Dictionary<string, int> m_LastResultDictionary;
    private Dictionary<long, int> m_CheckIntervalDictionary;
    private Dictionary<string, double?> m_LastCheckTimeDictionary;
    private Dictionary<string, double?> m_AvailabilityDictionary;

    private bool m_IgnoreChangeEvents;

    #endregion

    #region Visuals

    private Dictionary<string, ActiveStates> m_ActiveDictionary;

    #endregion

    #region Events

    /// <summary>
    /// Virtual like every public member, which lets NHibernate build lazy proxies of this class
    /// (ParentGroup is mapped with proxy laziness).
    /// </summary>
    public virtual event PropertyChangedEventHandler PropertyChanged;

    #endregion
    #endregion

    #region Integration

    /// <summary>
    /// Whether the group (and all children) should be displayed
    /// </summary>
    [Mapping.Attributes.Property]
    public virtual bool ExpandState
    {
      get
      {
        return this.m_ExpandState;
      }
      set
      {
        this.m_ExpandState = value;
      }
    }

    /// <summary>
    /// Whether a SensorGroups is checkable.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.Xml.Serialization.XmlIgnore]
    public virtual bool IsCheckable
    {
      // Carries no mapping attribute and is excluded from XML, so this flag is neither persisted
      // nor serialized.
      get
      {
        return this.m_IsCheckable;
      }
      set
      {
        this.m_IsCheckable = value;
      }
    }

    [Mapping.Attributes.Property]
    [System.ComponentModel.Browsable(false)]
    public virtual System.Guid GUID
    {
      get
      {
        // A first read with no identity assigns a fresh Guid and stores it, so later reads return
        // that same value; assigning Guid.Empty through the setter makes the next read generate a
        // new one.
        if (this.m_GUID == System.Guid.Empty)
        {
          return this.m_GUID = System.Guid.NewGuid();
        }
        else
        {
          return this.m_GUID;
        }
      }
      set
      {
        this.m_GUID = value;
      }
    }

    /// <summary>
    /// The datamodel identifier
    /// </summary>
    [Mapping.Attributes.Id(0,Name="Id", Column="Id", Type="Int64", UnsavedValue="-1", Length=10), 
    Mapping.Attributes.Generator(1, Class="native"), 
    Mapping.Attributes.Param(2, Name="sequence", Content="uid_sequence"), 
    System.ComponentModel.Browsable(false), 
    System.ComponentModel.ReadOnly(true)]
    public virtual long Id
    {
      get
      {
        // NHibernate treats -1 as unsaved and generates the real value natively from uid_sequence;
        // the lazy Sensors and SensorGroups loads query by this value.
        return this.m_Id;
      }
      set
      {
        this.m_Id = value;
      }
    }

    [Mapping.Attributes.Property(Length=255)]
    public virtual string Information
    {
      get
      {
        return this.m_Information;
      }
      set
      {
        // Truncating to 255 characters keeps the value within the mapped column length.
        this.m_Information = value.Truncate(255);
      }
    }

    /// <summary>
    /// The display name for this group.
    /// </summary>
    [Mapping.Attributes.Property(Length=255)]
    public virtual string Name
    {
      get
      {
        return this.m_Name;
      }
      set
      {
        this.m_Name = value.Truncate(255);
      }
    }

    [System.ComponentModel.Browsable(false)]
    [System.Xml.Serialization.XmlIgnore]
    public virtual SensorGroup LastGroup
    {
      get
      {
        return this.m_LastGroup;
      }
      set
      {
        this.m_LastGroup = value;
      }
    }

    [Mapping.Attributes.ManyToOne(0, Name="ParentGroup", ClassType=typeof(SensorGroup), Cascade="replicate", Lazy=Mapping.Attributes.Laziness.Proxy), 
    System.Xml.Serialization.XmlIgnore]
    public virtual SensorGroup ParentGroup
    {
      get
      {
        return this.m_ParentGroup;
      }
      set
      {
        // Every assignment moves the current parent into LastGroup, even when the new value equals
        // the old one, so LastGroup only reflects the most recent set.
        this.LastGroup = this.m_ParentGroup;
        this.m_ParentGroup = value;
      }
    }

    /// <summary>
    /// Sensors in this group
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public virtual ObservableCollection<Sensor> Sensors
    {
      get
      {
        // Loads the sensors once, through a short-lived session keyed by Id;
        // ToObservableCollection materialises the result before the session is disposed. The
        // CollectionChanged handler is attached only on this load path, while a collection given
        // to the setter is stored as is.
        if (this.m_Sensors == null)
        {
          using (var iSession = WatchConfig.Instance.SessionFactory.OpenSession())
          {
            this.m_Sensors = iSession.GetSensorsFromGroup(this.Id).ToObservableCollection();
            this.m_Sensors.CollectionChanged += this.CollectionChanged;
          }
        }
        return this.m_Sensors;
      }
      set
      {
        this.m_Sensors = value;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public virtual ObservableCollection<SensorGroup> SensorGroups
    {
      get
      {
        // Same lazy, one-time load as Sensors, fetching the direct subgroups by this group's Id.
        if (this.m_SensorGroups == null)
        {
          using (var iSession = WatchConfig.Instance.SessionFactory.OpenSession())
          {
            this.m_SensorGroups = iSession.GetSubGroupsFromGroup(this.Id).ToObservableCollection();
            this.m_SensorGroups.CollectionChanged += this.CollectionChanged;
          }
        }
        return this.m_SensorGroups;
      }
      set
      {
        this.m_SensorGroups = value;
      }
    }

    /// <summary>
    /// Id of parent group for serialization
    /// </summary>
    public virtual long SerializableGroup
    {
      get
      {
        // A stored -1 means no parent Id yet. Then, if a parent exists, its Id is cached and
        // returned; otherwise -1 is returned. Once cached, later ParentGroup changes do not update
        // this value unless the setter resets it.
        if (this.m_SerializableGroup != -1)
        {
          return this.m_SerializableGroup;
        }
        else if (this.ParentGroup != null)
        {
          this.m_SerializableGroup = this.ParentGroup.Id;
        }
        else
        {
          return this.m_SerializableGroup;
        }
        return this.m_SerializableGroup;
      }
      set
      {
        this.m_SerializableGroup = value;
      }
    }

    private Dictionary<string, int> TargetDictionary
    {
      get
      {
        // The first read builds the counts without notifying the parent; later refreshes are done
        // by calling RefreshTarget directly.
        if (this.m_TargetDictionary == null)
        {
          this.RefreshTarget(false);
        }
        return this.m_TargetDictionary;
      }
    }

    /// <summary>
    /// Synchronized locks on this instance, so two refreshes of the same group cannot run at once.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    private void RefreshTarget(bool pNotifyChanges)
    {
      this.m_TargetDictionary = new Dictionary<string, int>();
      // Direct sensors come first: one count per sensor under its Target. Subgroup counts are then
      // added through each child's TargetDictionary, which builds the child's counts on demand, so
      // the recursion runs down the tree. Example: sensors "a","a" and a subgroup holding
      // {"a":1,"b":2} give {"a":3,"b":2}. A child's already-built dictionary is reused as it
      // stands.
      foreach (var i in this.Sensors)
      {
        if (this.m_TargetDictionary.ContainsKey(i.Target))
        {
          this.m_TargetDictionary[i.Target]++;
        }
        else
        {
          this.m_TargetDictionary.Add(i.Target, 1);
        }
      }
      foreach (var i in this.SensorGroups)
      {
        foreach (var j in i.TargetDictionary)
        {
          if (this.m_TargetDictionary.ContainsKey(j.Key))
          {
            this.m_TargetDictionary[j.Key] += j.Value;
          }
          else
          {
            this.m_TargetDictionary.Add(j.Key, j.Value);
          }
        }
      }
      // Only the direct parent is told of the change, with notification passed on as true.
      if (pNotifyChanges)
      {
        if (this.ParentGroup != null)
        {
          this.ParentGroup.NotifyChanges("Target", pNotifyChanges);
        }
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public virtual string Target
    {
      get
      {
        var iResultString = new StringCollectionEx();
        iResultString.AllowDuplicates = false;
        iResultString.StringComparisonType = System.StringComparison.OrdinalIgnoreCase;

        TypeComparer iTargetComparer = SensorGroupOptions.TargetComparer;
        // Common keeps the key or keys with the highest count. For {"a":3,"b":3,"c":1}, "a" sets
        // the maximum, "b" ties and is added, and "c" is skipped. An empty dictionary returns the
        // empty collection's text.
        if (iTargetComparer == TypeComparer.Common)
        {
          var iMaximum = 0;
          foreach (var i in this.TargetDictionary)
          {
            if (i.Value > iMaximum)
            {
              iMaximum = i.Value;
              iResultString = new StringCollectionEx(i.Key);
            }
            else
            {
              if (i.Value == iMaximum)
              {
                iResultString.Add(i.Key);
              }
            }
          }
          return iResultString.ToString();
        }
        else if (iTargetComparer == TypeComparer.Concat)
        {
          // Concat lists every distinct target. Because the collection ignores case and rejects
          // duplicates, dictionary keys that differ only in case appear once.
          foreach (var i in this.TargetDictionary)
          {
            iResultString.Add(i.Key);
          }
          return iResultString.ToString();
        }
        else if (iTargetComparer == TypeComparer.OnlyIfSingleton)
        {
          // Names the target only when every counted sensor shares exactly one; with zero or
          // several distinct targets, the result is empty.
          if (this.TargetDictionary.Count == 1)
          {
            foreach (var i in this.TargetDictionary)
            {
              return i.Key;
            }
          }
          return string.Empty;
        }
        // Any other comparer value yields an empty string.
        return string.Empty;
      }
    }

    private Dictionary<string, int> TypeDictionary
    {
      get
      {
        // Built on first read without notifying the parent, mirroring TargetDictionary.
        if (this.m_TypeDictionary == null)
        {
          this.RefreshType(false);
        }
        return this.m_TypeDictionary;
      }
    }

    #endregion
  }
}
