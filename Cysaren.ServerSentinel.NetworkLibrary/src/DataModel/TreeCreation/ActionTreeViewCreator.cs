/*
 * Runs an SNMP action walk and then builds a node tree from its result, both on lazily created
 * BackgroundWorker instances held in static state. StartBackgroundWalk must be called first,
 * because it stores the tree view and the two delegates that every later step uses, and then
 * starts the walk worker. When the walk completes with a non-empty Response, CreateTree starts the
 * tree worker. That worker converts Response, builds the tree through CreateTree<T>, and hands the
 * root node to the view on completion. Cancellation on either worker makes BWStopped true, which
 * ends the build loop.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using System.Collections.Generic;
using CommonTools;
using Cysaren.DataModel.Sensors.Snmp;
using Cysaren.DataModel.Snmp;
using Cysaren.DataModel.Actions.Snmp;
using Cysaren.DataModel.Actions.Snmp.Controls;
using log4net;
using Cysaren.ServerSentinel.NetworkLibrary.Properties;

namespace Cysaren.DataModel.TreeCreation
{
  /// <summary/>
  public static class ActionTreeViewCreator
  {
    /// <summary/>
    public static double LastTickCount
    {
      get { return m_LastTickCount; }
      set { m_LastTickCount = value; }
    }
    /// <summary/>
    public static IList<SnmpSensor_ActionOidSet> Response
    {
      get { return m_Response; }
      set { m_Response = value; }
    }
    /// <summary/>
    public static BackgroundWorker BackgroundWorkerWalk
    {
      get
      {
        // Created on first access with progress and cancellation enabled and the walk handlers
        // attached. A worker assigned through the setter keeps whatever handlers it already has,
        // and assigning null makes the next read build a new one.
        if (m_BackgroundWorkerWalk == null)
        {
          m_BackgroundWorkerWalk = new BackgroundWorker();
          m_BackgroundWorkerWalk.WorkerReportsProgress = true;
          m_BackgroundWorkerWalk.WorkerSupportsCancellation = true;    
          m_BackgroundWorkerWalk.DoWork += OnBackgroundWorkerWalkDoWork;        
          m_BackgroundWorkerWalk.RunWorkerCompleted += OnBackgroundWorkerWalkRunWorkerCompleted;
          m_BackgroundWorkerWalk.ProgressChanged += OnBackgroundWorkerWalkProgressChanged;
        }
      
        return m_BackgroundWorkerWalk;
      }
      set { m_BackgroundWorkerWalk = value; }
    }
    /// <summary/>
    public static BackgroundWorker BackgroundWorkerTree
    {
      get
      {
        // Created lazily in the same way as the walk worker. PerformWalk sets this to null, so the
        // tree build after each walk runs on a newly created worker.
        if (m_BackgroundWorkerTree == null)
        {
          m_BackgroundWorkerTree = new BackgroundWorker();
          m_BackgroundWorkerTree.WorkerReportsProgress = true;
          m_BackgroundWorkerTree.WorkerSupportsCancellation = true;    
          m_BackgroundWorkerTree.DoWork += OnBackgroundWorkerTreeDoWork;            
          m_BackgroundWorkerTree.RunWorkerCompleted += OnBackgroundWorkerTreeRunWorkerCompleted;
          m_BackgroundWorkerTree.ProgressChanged += OnBackgroundWorkerTreeProgressChanged;
        }

        return m_BackgroundWorkerTree;
      }
      set { m_BackgroundWorkerTree = value; }
    }
    /// <summary/>
    public static ReportItem Reporter
    {
      get
      {
        if (m_Reporter == null)
        {
          m_Reporter = new ReportItem();
        }
        // Re-attached to the walk worker on every read, so a ReportItem assigned through the
        // setter still reports through the current walk worker.
        m_Reporter.BackgroundWorker = BackgroundWorkerWalk;
        return m_Reporter;
      }
      set { m_Reporter = value; }
    }
    /// <summary/>
    public static Node Root
    {
      get { return m_Root; }
      set { m_Root = value; }
    }
    /// <summary/>
    public static AssistanceStepActionSnmpOidOverview TreeView
    {
      get { return m_TreeView; }
      set { m_TreeView = value; }
    }
    /// <summary/>
    public static UpdateProgressDelegate UpdateProgress
    {
      get { return m_UpdateProgress; }
      set { m_UpdateProgress = value; }
    }
    /// <summary/>
    public static InformationDelegate InformationDelegate
    {
      get { return m_InformationDelegate; }
      set { m_InformationDelegate = value; }
    }
    /// <summary/>
    public static bool DoWalk
    {
      get { return m_DoWalk; }
      set { m_DoWalk = value; }
    }
    /// <summary/>
    private static ActionNodeData<T> CreateData<T>(string pOid, OidAccessState pState,
    string pName, string pDataType
        ) where T : SnmpActionTreeData, new()
    {
      // Builds a folder payload without description or value. CreateTree<T> uses it for the
      // intermediate OID levels it climbs through.
      T snmpData = new T();
      snmpData.Accessibility = pState;
      snmpData.Oid = pOid;
      snmpData.DataType = pDataType;
      snmpData.Name = pName;
      return new ActionNodeData<T>(snmpData, TreeNodeType.Folder);
    }
    /// <summary/>
    private static ActionNodeData<T> CreateData<T>(string pOid, OidAccessState pState,
    TreeNodeType pNodeType, string pDesc,
    string pValue, string pName, string pDataType
        ) where T : SnmpActionTreeData, new()
    {
      // Unlike the other overload, the caller picks the node type and supplies description and
      // value. CreateTree<T> uses this overload with TreeNodeType.Data for the list entries
      // themselves.
      T snmpData = new T();
      snmpData.Accessibility = pState;
      snmpData.Oid = pOid;
      snmpData.Description = pDesc;
      snmpData.Value = pValue;
      snmpData.Name = pName;
      snmpData.DataType = pDataType;
      return new ActionNodeData<T>(snmpData, pNodeType);
    }
    /// <summary/>
    public static Node StartToCreateTree(IList<SnmpActionTreeData> pList)
    {
      // Empties the view, then returns the root held by the fresh creator once CreateTree<T> has
      // finished or stopped on cancellation.
      TreeView.ClearItem();
      SnmpTreeFormCreatorAction creator = new SnmpTreeFormCreatorAction();
      CreateTree<SnmpActionTreeData>(pList, creator);
      return creator.RootNode;
    }
    /// <summary/>
    private static void AddLowerNode<T>(
        ref ITreeCreator<ActionNodeData<T>, Node> pCreator,
        ActionNodeData<T> pCurrentData, ref ActionNodeData<T> pParentData
        ) where T : SnmpActionTreeData, new()
    {
      // Adds the entry below the current selection and makes it the reference node, so the next
      // list entry is compared against it.
      pCreator.AddChildNode(pCurrentData);
      pParentData = pCurrentData;
    }
    /// <summary/>
    public static void CreateTree<T>(IList<T> pList, ITreeCreator<ActionNodeData<T>, Node> pCreator) where T : SnmpActionTreeData, new()
    {
      // Places entries in list order. For each entry it climbs up from the previously added node
      // until the creator reports the entry as a child of the reference node, then adds the entry
      // there.
      pCreator.SelectRoot();
      string oid = string.Empty;
      T snmpData = default(T);
      ActionNodeData<T> data = new ActionNodeData<T>();
      ActionNodeData<T> lastData = new ActionNodeData<T>();
      bool isFirstEntry = true;

      // A null or empty list returns with only the root selected and no data set on it.
      if (pList == null)
      {
        return;
      }
      if (pList.Count == 0)
      {
        return;
      }
      for (int i = 0; i < pList.Count; i++)
      {
        // Checked once per entry, so a pending cancellation on either worker ends the loop; nodes
        // added so far stay in the creator.
        if (BWStopped())
        {
          return;
        }
        oid = pList[i].Oid;
        snmpData = new T();
        snmpData.Accessibility = pList[i].Accessibility;
        snmpData.Name = pList[i].Name;
        snmpData.Description = pList[i].Description;
        snmpData.Oid = oid.Substring(0, oid.Length);
        snmpData.DataType = pList[i].DataType;
        data = new ActionNodeData<T>(snmpData, TreeNodeType.Folder);
        // On the first entry, the creator's root gets a folder for that entry's parent OID, and
        // that folder is the reference node for the first comparison.
        if (isFirstEntry)
        {
          isFirstEntry = false;
          snmpData = new T();
          snmpData.Accessibility = pList[i].Accessibility;
          snmpData.Oid = TreeUtils.GetParentOid(oid);
          lastData = new ActionNodeData<T>(snmpData, TreeNodeType.Folder);
          pCreator.SetData(lastData);
        }
        LastTickCount = Environment.TickCount;
        // Entries with a null or empty OID get no node but are still counted in i.
        if (!string.IsNullOrEmpty(pList[i].Oid))
        {
          if (BWStopped())
          {
            return;
          }
          // Progress is sent only when more than cIntervall milliseconds have passed since
          // LastTickCount, as i scaled against Response.Count.
          if (Environment.TickCount - LastTickCount > cIntervall)
          {
            UpdateProgress(TreeUtils.CalculatePercent(i, Response.Count), Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.CreateTree);
            LastTickCount = Environment.TickCount;
          }
          // up from the last node to the nearest one above this OID (a new root above the top), then down to the OID
          while (pCreator.KindOfNewNode(data, lastData) != Cysaren.DataModel.Snmp.NodeType.Child)
          {
            if (!pCreator.SelectParent())
              pCreator.AddRootNodeAtCurrentPosition();
            // After each step up, lastData is replaced by a folder for the parent OID of its
            // current OID. This folder carries the current entry's accessibility, name and data
            // type.
            lastData = CreateData<T>(TreeUtils.GetParentOid(lastData.Oid), pList[i].Accessibility, pList[i].Name, pList[i].DataType);
          }
          // The entry is rebuilt as a Data node with description and value, replacing the
          // folder-typed data used for the comparison above.
          data = CreateData<T>(oid, pList[i].Accessibility, TreeNodeType.Data, pList[i].Description,
          pList[i].Value, pList[i].Name, pList[i].DataType);
          AddLowerNode<T>(ref pCreator, data, ref lastData);
        }
      }
      // Ends with the root selected again, the same state a null or empty list leaves.
      pCreator.SelectRoot();
    }
    /// <summary/>
    public static void CreateTree()
      {

        DoWalk = false;
        // Called from the walk's completion when Response holds entries. The old tree is cleared
        // from the view before the tree worker starts.
        UpdateProgress(0,Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.StartCreateTree);
        TreeView.ClearItem();
        BackgroundWorkerTree.RunWorkerAsync();
      }

      private static void OnBackgroundWorkerTreeDoWork(object pSender, DoWorkEventArgs pArgs)
      {
        // With a null or empty Response no tree is built and Root keeps its earlier value, which
        // the completion handler still passes to the view.
        if (Response == null)
          return;
        if (Response.Count == 0)
          return;
        Root = new Node();
        Root = StartToCreateTree(TreeUtils.ConvertList(Response));
      }
      private static void OnBackgroundWorkerTreeProgressChanged(object pSender, ProgressChangedEventArgs pArgs)
      {
        UpdateProgress(TreeUtils.CalculatePercent(pArgs.ProgressPercentage, Response.Count)
         , Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.CreateTree);
      }
      
      private static void OnBackgroundWorkerTreeRunWorkerCompleted(object pSender, RunWorkerCompletedEventArgs pArgs)
      {
        // Runs after the build, whether it finished or was cancelled. It shows whatever Root holds
        // and undoes the flags StartBackgroundWalk set.
        TreeView.AddRoot(Root);          
        UpdateProgress(100, Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.Completed);
        SnmpUtils.DoBackgroundWork = false;
        TreeView.SetPictureVisibility(DisplayState.Done);
        TreeView.ActionSnmp.SuppressClickEvent = false;
      }

      #region background walk
      /// <summary/>
      public static bool BWStopped()
      {
        // Reading either property creates that worker if it is null, so both checks always have a
        // worker to ask.
        if (BackgroundWorkerTree.CancellationPending)
          return true;
        if (BackgroundWorkerWalk.CancellationPending)
          return true;
        return false;
      }
      /// <summary/>
      public static void StartBackgroundWalk(AssistanceStepActionSnmpOidOverview pTreeView, UpdateProgressDelegate pUpdateProgress,
        InformationDelegate pInformationDelegate)
      {
        // The view and both delegates live in static properties read by the worker handlers, so a
        // second call replaces them for a run still in progress.
        TreeView = pTreeView;
        UpdateProgress = pUpdateProgress;
        InformationDelegate = pInformationDelegate;
        SnmpUtils.DoBackgroundWork = true;
        TreeView.SetPictureVisibility(DisplayState.Progress);
        TreeView.ActionSnmp.SuppressClickEvent = true;
        TreeView.ToWaitCursor();
        DoWalk = true;
        // BackgroundWorker.RunWorkerAsync throws InvalidOperationException if the walk worker is
        // already busy.
        BackgroundWorkerWalk.RunWorkerAsync();
      }

      private static void PerformWalk()
      {
        BackgroundWorkerWalk.ReportProgress(0, Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.StartActionWalk);
        BackgroundWorkerTree = null;
        try
        {
          // An SnmpException leaves Response null, which the completion handler treats like an
          // empty result. Any other exception reaches RunWorkerCompleted as pArgs.Error.
          Response = SnmpMethods.WalkAction(TreeView.ActionSnmp, Reporter);
        }
        catch (SnmpException exc)
        {
          Response = null;
          logger.Debug(exc.Message);
        }
        BackgroundWorkerWalk.ReportProgress(0, Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.WalkCompleted);
      }

      private static void OnBackgroundWorkerWalkDoWork(object pSender, DoWorkEventArgs pArgs)
      {
        UpdateProgress(0, Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.StartActionWalk);
        // A new ReportItem per walk starts at 0 with the DoActionWalk text and is what PerformWalk
        // hands to the walk.
        Reporter = new ReportItem(BackgroundWorkerWalk, 0, Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.DoActionWalk);
        PerformWalk();       
      }

      private static void OnBackgroundWorkerWalkProgressChanged(object pSender, ProgressChangedEventArgs pArgs)
      {
        UpdateProgress(pArgs.ProgressPercentage, pArgs.UserState.ToString());
      }

      private static void OnBackgroundWorkerWalkRunWorkerCompleted(object pSender, RunWorkerCompletedEventArgs pArgs)
      {
        // The walk threw, so the error state is shown and clicks and cursor are restored without
        // building a tree.
        if (pArgs.Error != null)
        {
          InformationDelegate(null, TreeNodeType.Unknown, DisplayState.Error,
              string.Format(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.ErrorState));
          TreeView.SetPictureVisibility(DisplayState.Error);
          TreeView.ActionSnmp.SuppressClickEvent = false;
          TreeView.ToDefaultCursor();
          return;
        }
        TreeView.ToDefaultCursor();
        // A non-empty result goes on to the tree build, which keeps click events suppressed and
        // the progress picture shown until its own completion handler.
        if (Response != null && Response.Count != 0)
        {
          CreateTree();
          return;
        }
        // An empty or null Response without cancellation, including one caused by a caught
        // SnmpException, is reported as an error. After a cancellation the state is cleared to
        // None without a message.
        if (BWStopped() == false)
        {
          InformationDelegate(null, TreeNodeType.Unknown, DisplayState.Error,
            string.Format(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.ErrorState));
          TreeView.SetPictureVisibility(DisplayState.Error);
        }
        else
        {
          InformationDelegate(null, TreeNodeType.Unknown, DisplayState.None, string.Empty);
          TreeView.SetPictureVisibility(DisplayState.None);
        }
        TreeView.ActionSnmp.SuppressClickEvent = false;
        TreeView.ToDefaultCursor();
      }
      #endregion
      private static double m_LastTickCount;
      private static IList<SnmpSensor_ActionOidSet> m_Response;
      private static BackgroundWorker m_BackgroundWorkerWalk;
      private static BackgroundWorker m_BackgroundWorkerTree;
      private static ReportItem m_Reporter;
      private static Node m_Root;
      private static AssistanceStepActionSnmpOidOverview m_TreeView;
      private static UpdateProgressDelegate m_UpdateProgress;
      private static InformationDelegate m_InformationDelegate;
      private static bool m_DoWalk;
      private static readonly ILog logger = LogManager.GetLogger(typeof(ActionTreeViewCreator));
      /// <summary>
      /// Minimum milliseconds between progress updates inside CreateTree&lt;T&gt;, compared against
      /// Environment.TickCount differences.
      /// </summary>
      private const double cIntervall = 400d;
     
  }
}
