using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;

using NHibernate.Mapping.Attributes;

using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.TemplateEngine;
using Cysaren.ExtensionMethods;
using Cysaren.DataModel.Attributes;
using Cysaren.Shell;
using Cysaren.Utils;

namespace Cysaren.DataModel.Service
{
  /// <summary>
  /// an execution task is the instance of a consumer or sensor that will be started with 
  /// a fixed set of parameters. Spawning an execution task is very much like dynamic
  /// object creation. The task is stored after spawn.
  /// </summary>
  [Class(
    Table="TASKS",
    Polymorphism=PolymorphismType.Implicit,
    OptimisticLock=OptimisticLockMode.Version)]
  public abstract class ExecutionTask : Interfaces.IActivatable, Interfaces.IVersioned, Interfaces.IIdentifiable, INotifyPropertyChanged
  {
    internal static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(ExecutionTask));

    private long m_Id = -1;
    private int m_Version;
    private string m_Name;
    private bool m_Active;
    private Guid m_GUID;

    private SentinelWorkItem m_Task;
    private readonly object m_TaskLock = new object();

    /// <summary>
    /// when a task can be defined as time outed, this method can be overridden
    /// to define the condition.
    /// </summary>
    protected virtual bool IsTimedOut(DateTime? pStartTime)
    {
      return false;
    }

    /// <summary>
    /// if a task can be defined as time outed, this property can be overridden
    /// to define the condition limit.
    /// </summary>
    protected virtual int MaxBusyTime
    {
      get { return Int32.MaxValue;} 
    }

    /// <summary>
    /// this default constructor is required by NHibernate.
    /// </summary>
    protected ExecutionTask() : base() {}

    #region public properties

    [Id(0, Name="Id", Column="Id", Length=10, Type="Int64", UnsavedValue="-1")]
    [Generator(1, Class="native")]
    [Param(2, Name="sequence", Content="uid_sequence")]
    [Browsable(false)]
    public virtual long Id
    {
      get { return m_Id; }
      set { m_Id = value; }
    }

    [Version(UnsavedValue = "0")]
    [Browsable(false)]
    public virtual int Version
    {
      get { return m_Version; }
      set { m_Version = value; }
    }

    /// <summary>
    /// each execution task has a user defineable name. The name is limited to 100 characters.
    /// </summary>
    [Property(Length = 100)]
    [LocalizedDescription(typeof(ExecutionTask), "Name_Description")]
    [LocalizedDisplayName(typeof(ExecutionTask), "Name")]
    [Category("1 Task Properties")]
    [Description("The tasks' name, max. 100 characters")]
    [ImportantProperty]
    [TemplateEngineSource(typeof(ExecutionTask), "Name", cSensorGroup)]
    public virtual string Name
    {
      get { return m_Name; }
      set
      {
        m_Name = value.Truncate(100);
        OnPropertyChanged(cPropertyName);
      }
    }

    [Property(Column="IsActive")]
    [DefaultValue(false)]
    [Category("1 Task Properties")]
    [Description("Sets the task to active or inactive")]
    public virtual bool Active
    {
      get { return m_Active; }
      set
      {
        if (m_Active != value)
        {
          m_Active = value;
          OnPropertyChanged(cPropertyActive);
        }
      }
    }

    /// <summary>
    /// the global unique identifier for each execution task.
    /// if the m_GUID is not defined it'll be defined out on first usage.
    /// </summary>
    [Property]
    [Browsable(false)]
    public virtual Guid GUID
    {
      get 
      { 
        if (m_GUID.Equals(Guid.Empty)) 
          m_GUID = Guid.NewGuid();
        return m_GUID;
      }
      set { m_GUID = value; }
    }

    [Browsable(false)]
    protected virtual SentinelWorkItem Task
    {
      get { return m_Task; }
    }

    #endregion public properties

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public virtual void SpawnTask()
    {
      if(!Active) return;
      bool lockTaken = false;
      try
      {
        Monitor.Enter(m_TaskLock, ref lockTaken);
        if (m_Task != null)
        {
          string debugInfo;
          try
          {
            debugInfo = WorkerThreadPool.Instance.ToString();
          }
          catch (NullReferenceException ex)
          {
            logger.Warn("Getting WorkerThreadPool Info", ex);
            debugInfo = "WorkerThreadPool.Instance == null";
          }
          logger.DebugFormat(CultureInfo.CurrentCulture, "Task Still running!!" + Environment.NewLine + debugInfo);
          throw new SpawnTaskException("Task is still running");
        }
        else
          logger.DebugFormat(ServerSentinel.Core.Properties.Resources.ActionExecute, Name, Id);
        m_Task = new SentinelWorkItem(delegate(object pState)
        {
          logger.InfoFormat(ServerSentinel.Core.Properties.Resources.ActionExecute, Name, Id);
          try
          {
            try
            {
              Execute();
              logger.InfoFormat(CultureInfo.CurrentCulture, "Task {0}: execution finished", Id);
            }
            catch (ThreadAbortException)
            {
              logger.DebugFormat(CultureInfo.CurrentCulture, "worker thread was cancelled, Action Destructor called {0}:{1}", Name, Id);
            }
            catch (Exception ex)
            {
              logger.ErrorFormat(CultureInfo.CurrentCulture, "Exception while task was executed: {0}", ex);
            }
          }
          finally
          {
            m_Task = null;
          }
        }, 
        Name + ": " + Id + ServerSentinel.Core.Properties.Resources.ActionExecute);
        m_Task.WorkDone += OnSentinelWorkItemWorkDone;
        m_Task.Terminated += OnSentinelWorkItemTerminated;
        WorkerThreadPool.Instance.AddWorkItem(m_Task);
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(m_TaskLock);
        }
      }
    }

    void OnSentinelWorkItemTerminated(object pSender, EventArgs pArgs)
    {
      logger.DebugFormat(CultureInfo.CurrentCulture, "Task {0} Terminated", m_Task.Name);
      m_Task = null;
    }

    void OnSentinelWorkItemWorkDone(object pSender, EventArgs pArgs)
    {
      m_Task = null;
    }

    public virtual void BeforeRemoved()
    {
        
    }

    /// <exception cref="SpawnTaskException">when Execute() was called while SpawnTask() was not called 
    /// before.</exception>
    public virtual void Execute()
    {
      if (m_Task == null)
        throw new SpawnTaskException("SpawnTask is null. Call SpawnTask() before!");
    }

    #region INotifyPropertyChanged

    public virtual event PropertyChangedEventHandler PropertyChanged;

    public const string cDescriptionPostfix = "_Description";
    public const string cDescription = cDescriptionPostfix;
    public const string cSensorPrefix = "Sensor_";
    public const string cSensorGroup = "Sensor";
    public const string cSensorName = cSensorGroup;
    public const string ContextSensor = cSensorGroup;
    public const string cPropertyName = "Name";
    public const string cPropertyActive = "Active";
    protected internal virtual bool IgnorePropertyChange
    {
      get;
      set;
    }

    /// <summary>
    /// fires property changed event if something was changed, unless property changes are ignored.
    /// </summary>
    /// <param name="pPropertyName">name of the property that was changed</param>
    /// <summary>
    /// Raises <see cref="PropertyChanged"/> for the property the expression names.
    /// </summary>
    protected void OnPropertyChanged<T>(System.Linq.Expressions.Expression<Func<T>> pProperty)
    {
      var lMember = pProperty.Body as System.Linq.Expressions.MemberExpression;
      OnPropertyChanged(lMember == null ? string.Empty : lMember.Member.Name);
    }

    public virtual void OnPropertyChanged(string pPropertyName)
    {
      if (IgnorePropertyChange)
        return;
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(pPropertyName));
    }
    #endregion

    #region Equals and GetHashCode

    public override bool Equals(object pObj)
    {
      if (pObj == this)
        return true;
      ExecutionTask compare = pObj as ExecutionTask;
      if (compare == null)
        return false;
      return GUID.Equals(compare.GUID);
    }

    public override int GetHashCode()
    {
      return GUID.GetHashCode();
    }

    #endregion
  }

}
