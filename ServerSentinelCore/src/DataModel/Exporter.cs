/*
 * Moves sensors, sensor groups, conditions and actions between the live configuration and XML,
 * either as a file or as a string. Export walks the given objects with CreateExportList into three
 * id-keyed static dictionaries, flattens them into one list of sensors, then actions, then groups,
 * and serializes that list. Import reads such a list back on a BackgroundWorker and saves it
 * through one NHibernate session in a fixed order: actions, groups, sensors with their conditions,
 * then the links between them. Old ids from the file are turned into new database ids through
 * mapping dictionaries along the way. The single-sensor pair Serialize and
 * DeserializeSensor(string) uses the same format but touches no database.
 */
namespace Cysaren.DataModel {
  using System;
  using System.Collections.Generic;
  using System.Collections;
  using System.Data;
  using System.Drawing;
  using System.Linq;
  using System.IO;
  using System.Text;
  using System.Windows.Forms;
  using System.Globalization;
  using System.Xml;
  using System.Xml.Serialization;
  using System.ComponentModel;
  using log4net;
  using NHibernate;
  using NHibernate.Linq;
  using NHibernate.Exceptions;
  using Cysaren.ServerSentinel.Core.Actions;
  using Cysaren.ServerSentinel.Core.Resources;
  using Cysaren.ServerSentinel.Core.Sensors;
  using Cysaren.ServerSentinel.Core.Logging;
  using Cysaren.ServerSentinel.Core.Configuration;
  using Cysaren.DataModel.Conditions;
  using Cysaren.DataModel.Database;
  using Cysaren.DataModel.Management;
  using Cysaren.DataModel.Service;
  using Cysaren.ServerSentinel.Model;
  using Cysaren.ExtensionMethods;
  using Cysaren.ServerSentinel.GUI.HelperForms;
  using Cysaren.DataModel.Interfaces;
  using Cysaren.Utils;
  using Cysaren.Forms;
  using Microsoft.Win32;
  using Action = Cysaren.ServerSentinel.Core.Actions.Action;
  using Properties = Cysaren.ServerSentinel.Core.Properties;

  public static class Exporter
  {
    /// <summary>
    /// Static logger shared by all export and import paths.
    /// </summary>
    internal static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(Exporter));
    /// <summary>
    /// Created lazily by BackgroundWorkerImport, so its handlers are attached exactly once.
    /// </summary>
    private static BackgroundWorker m_BackgroundWorkerImport;
    /// <summary>
    /// Filled by CreateExportList and keyed by object Id, so an object reached by several paths is
    /// written only once; every export clears it first.
    /// </summary>
    private static Dictionary<long, Action> m_Actions = new Dictionary<long, Action>();
    /// <summary>
    /// Same rule as m_Actions: keyed by sensor Id and cleared at the start of each export.
    /// </summary>
    private static Dictionary<long, Sensor> m_Sensors = new Dictionary<long, Sensor>();
    /// <summary>
    /// Groups collected for export, keyed by Id; cleared at the start of each export.
    /// </summary>
    private static Dictionary<long, SensorGroup> m_Groups = new Dictionary<long, SensorGroup>();
    /// <summary>
    /// Every group in the database, keyed by Id, rebuilt by CreateSensorGroupDictionary; import
    /// uses it to find parent groups by their new ids.
    /// </summary>
    private static Dictionary<long, SensorGroup> m_ImportGroups = new Dictionary<long, SensorGroup>();
    /// <summary>
    /// Caches one serializer per list type together with the extra types it was built with.
    /// XmlSerializer constructors that take extra types build a new dynamic assembly on each call,
    /// so reusing them avoids that cost on repeated calls.
    /// </summary>
    private static readonly Dictionary<Type, KeyValuePair<Type[], XmlSerializer>> m_Serializers = new Dictionary<Type, KeyValuePair<Type[], XmlSerializer>>();

    /// <summary>
    /// Produces the same XML as a file export, but for one sensor and returned as a string. On any
    /// failure it logs the error, shows a message box and returns an empty string.
    /// </summary>
    public static string Serialize(this Sensor pSensor) {
      string result = string.Empty;
      m_Actions.Clear();
      m_Sensors.Clear();
      m_Groups.Clear();
      List<Sensor> list = new List<Sensor>();
      list.Add(pSensor);

      // Collects the sensor, the actions of its rules and any groups reached, into the shared
      // dictionaries.
      CreateExportList(list);

      try {
        // Sensors come first, then actions, then groups; that is the element order in the XML.
        List<object> exportObjects = new List<object>();

        foreach (KeyValuePair<long, Sensor> kvp in m_Sensors) {
          exportObjects.Add(kvp.Value);
        }

        foreach (KeyValuePair<long, Action> kvp in m_Actions) {
          exportObjects.Add(kvp.Value);
        }

        foreach (KeyValuePair<long, SensorGroup> kvp in m_Groups) {
          exportObjects.Add(kvp.Value);
        }
        result = XmlSerialize(exportObjects);

        // After writing, SerializableAssociatedActions is cleared on every exported rule, because
        // import and DeserializeSensor treat any non-null value as action ids to resolve.
        foreach (KeyValuePair<long, Sensor> kvp in m_Sensors) {
          foreach (Condition cond in kvp.Value.Rules) {
            cond.SerializableAssociatedActions = null;
          }
        }
      }
      catch (Exception e) {
        logger.Error("Error serializing sensors to XML", e);
        MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Properties.Resources.MainFormExportXmlSensorsFailed, e.GetExceptionMessage()), Properties.Resources.MainFormExportXmlSensorsTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      return result;
    }

    /// <summary>
    /// Exports either the selected objects or all objects to an XML file the user picks. Nothing is
    /// written if the user dismisses the reminder or the save dialog.
    /// </summary>
    public static void ExportSensors(bool pSelectedOnly, IEnumerable pObjects, IEnumerable pSelectedObjects) {
      #region Unexport warning for negative result

      using (var remind = new RemindMeLater()) {
        remind.Caption = Properties.Resources.MainForm_ExportPasswordReminder;
        remind.MessageIcon = SystemIcons.Warning;
        remind.ButtonOk.Text = Properties.Resources.OK;
        remind.Text = Properties.Resources.MainForm_ExportPasswordReminder_Question;
        remind.TextDoNotAskAgain = Properties.Resources.MainForm_ExportPasswordReminder_DontShowThisAgain;
        // Only a positive answer can be remembered in the registry, so choosing not to export does
        // not silence the reminder next time.
        remind.SaveNegativeResult = false;
        remind.Size = new Size(520, 190);
        remind.MinimumSize = remind.Size;
        // The reminder's remembered answer is stored under this key below the product's registry
        // base.
        remind.RegistryReminderKey = RegistrySettings.ServerSentinelRegistryBase + @"MainForm\ExportPasswordReminder";
        if (remind.ShowDialog() != DialogResult.OK) {
          return;
        }
      }

      #endregion Unexport warning for negative result

      using (SaveFileDialog dialog = new SaveFileDialog()) {
        dialog.Filter = Properties.Resources.MainFormExportXmlFiletypes;
        if (pSelectedOnly) {
          dialog.Title = Properties.Resources.MainFormExportXmlSensorsSelected;
        }
        else {
          dialog.Title = Properties.Resources.MainFormExportXmlSensorsAll;
        }

        // The user confirms any overwrite here; XmlExport still keeps a .bak copy of the old file.
        dialog.OverwritePrompt = true;
        DialogResult result = dialog.ShowDialog();
        if (result == System.Windows.Forms.DialogResult.OK) {
          // The dictionaries are shared with Serialize, so they are emptied before each
          // collection.
          m_Actions.Clear();
          m_Sensors.Clear();
          m_Groups.Clear();

          if (pSelectedOnly) {
            CreateExportList(pSelectedObjects);
          }
          else {
            CreateExportList(pObjects);
          }

          try {
            List<object> exportObjects = new List<object>();

            foreach (KeyValuePair<long, Sensor> kvp in m_Sensors) {
              exportObjects.Add(kvp.Value);
            }

            foreach (KeyValuePair<long, Action> kvp in m_Actions) {
              exportObjects.Add(kvp.Value);
            }

            foreach (KeyValuePair<long, SensorGroup> kvp in m_Groups) {
              exportObjects.Add(kvp.Value);
            }

            // Flattened in the same order as Serialize: sensors, actions, groups.
            XmlExport(exportObjects, dialog.FileName);

            // Runs only if the write succeeded; a failed export leaves the rules as they were.
            foreach (KeyValuePair<long, Sensor> kvp in m_Sensors) {
              foreach (Condition cond in kvp.Value.Rules) {
                cond.SerializableAssociatedActions = null;
              }
            }

            MessageBox.Show(Properties.Resources.ExportWasSuccessful, Properties.Resources.SuccessfullyExported, MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
          catch (Exception e) {
            MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Properties.Resources.MainFormExportXmlSensorsFailed, e.GetExceptionMessage()), Properties.Resources.MainFormExportXmlSensorsTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }
      }
    }

    /// <summary>
    /// Walks any mix of sensors, groups, conditions and actions recursively. Sensors add their
    /// rules, groups add their sensors and child groups, and conditions add their associated
    /// actions. Conditions are not stored themselves, since they travel inside their sensor. The
    /// ContainsKey checks for sensors and groups stop the walk from entering an object twice, so a
    /// sensor listed both on its own and inside a selected group is added once. Objects of any
    /// other type are skipped.
    /// </summary>
    private static void CreateExportList(IEnumerable pObjects) {
      IEnumerator e = pObjects.GetEnumerator();
      {
        while (e.MoveNext()) {
          object o = e.Current;
          Sensor sensor = o as Sensor;

          if (sensor != null) {
            if (!m_Sensors.ContainsKey(sensor.Id)) {
              m_Sensors.Add(sensor.Id, sensor);
              CreateExportList(sensor.Rules);
            }
            continue;
          }

          SensorGroup group = o as SensorGroup;

          if (group != null) {
            if (!m_Groups.ContainsKey(group.Id)) {
              m_Groups.Add(group.Id, group);
              CreateExportList(group.Sensors);
              CreateExportList(group.SensorGroups);
            }
            continue;
          }

          Condition condition = o as Condition;

          // Only the condition's AssociatedActions are walked here; an action reached from several
          // conditions is still stored once.
          if (condition != null) {
            CreateExportList(condition.AssociatedActions);
            continue;
          }

          Action action = o as Action;

          if (action != null) {
            if (!m_Actions.ContainsKey(action.Id)) {
              m_Actions.Add(action.Id, action);
            }
            continue;
          }
        }
      }
    }

    /// <summary>
    /// Writes the list to a file with an indented layout, using the extra types the instance
    /// factory reports so that the derived sensor, condition and action types can be serialized.
    /// </summary>
    private static void XmlExport<T>(List<T> pItems, string pFilename) where T : class {
      Type[] assemblies = WatchConfig.InstanceFactory.DetermineSerializationDatatypes();

      // Any existing file is first copied to the same name with .bak appended; an older backup is
      // overwritten.
      if (File.Exists(pFilename)) {
        File.Copy(pFilename, pFilename + ".bak", true);
      }

      // Builds a new serializer for each export instead of taking one from GetSerializer.
      XmlSerializer xs = new XmlSerializer(pItems.GetType(), assemblies);
      // Encoding.Default is the system's default code page, and the XML declaration states that
      // encoding.
      using (XmlTextWriter writer = new XmlTextWriter(pFilename, Encoding.Default)) {
        writer.Formatting = Formatting.Indented; //make it readable :-)
        xs.Serialize(writer, pItems);
      }
    }

    /// <summary>
    /// Serializes the list to an indented string with the cached serializer. Because a StringWriter
    /// reports UTF-16, the XML declaration names that encoding whatever characters the text holds.
    /// </summary>
    private static string XmlSerialize<T>(List<T> pItems) where T : class {
      string result;
      Type[] assemblies = WatchConfig.InstanceFactory.DetermineSerializationDatatypes();
      XmlSerializer xs = GetSerializer(pItems.GetType(), assemblies);

      using (StringWriter writer = new StringWriter(CultureInfo.CurrentCulture)) {
        XmlTextWriter xmlWriter = new XmlTextWriter(writer);
        xmlWriter.Formatting = Formatting.Indented; //make it readable :-)
        xs.Serialize(xmlWriter, pItems);
        result = writer.ToString();
      }
      return result;
    }

    /// <summary>
    /// Returns the cached serializer when the type matches and the stored extra types equal the
    /// requested ones in the same order. Otherwise it builds a new one and replaces the entry. A
    /// null list and an empty list count as equal.
    /// </summary>
    private static XmlSerializer GetSerializer(Type pType, Type[] pExtraTypes) {
      // The lock keeps the cache consistent if import on the worker thread and string
      // serialization run at the same time.
      lock (m_Serializers) {
        KeyValuePair<Type[], XmlSerializer> cached;
        if (m_Serializers.TryGetValue(pType, out cached) && (cached.Key ?? new Type[0]).SequenceEqual(pExtraTypes ?? new Type[0])) {
          return cached.Value;
        }
        XmlSerializer xs = new XmlSerializer(pType, pExtraTypes);
        m_Serializers[pType] = new KeyValuePair<Type[], XmlSerializer>(pExtraTypes, xs);
        return xs;
      }
    }

    /// <summary>
    /// Created on first use from ImportSensors, which runs on the UI thread, so its completed
    /// handler comes back on that thread and may show message boxes.
    /// </summary>
    private static BackgroundWorker BackgroundWorkerImport {
      get {
        if (m_BackgroundWorkerImport == null) {
          m_BackgroundWorkerImport = new BackgroundWorker();
          m_BackgroundWorkerImport.DoWork += OnBackgroundWorkerImportDoWork;
          m_BackgroundWorkerImport.RunWorkerCompleted += OnBackgroundWorkerImportRunWorkerCompleted;
        }
        return m_BackgroundWorkerImport;
      }
    }

    /// <summary>
    /// Raised with null sender and null arguments once an import finishes, whether or not it
    /// succeeded.
    /// </summary>
    public static event EventHandler ImportFinished;

    /// <summary>
    /// Fires ImportFinished before showing the result, so listeners can refresh while the message
    /// box is open. e.Error holds any exception thrown by PerformItemImport.
    /// </summary>
    private static void OnBackgroundWorkerImportRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
      if (ImportFinished != null) {
        ImportFinished(null, null);
      }

      if (e.Error == null) {
        MessageBox.Show(Properties.Resources.ImportWasSuccessfull, Properties.Resources.SuccessfullyImported, MessageBoxButtons.OK, MessageBoxIcon.Information);
      } else {
        MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Properties.Resources.MainFormImportXmlSensorsFailedToLoad, e.Error.GetExceptionMessage()), Properties.Resources.MainFormImportXmlSensorsTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Runs PerformItemImport on the worker thread with the list passed to RunWorkerAsync. If the
    /// argument is missing or of another type, it does nothing and the import still counts as
    /// successful.
    /// </summary>
    private static void OnBackgroundWorkerImportDoWork(object sender, DoWorkEventArgs e) {
      IList<IIdentifiable> importList = null;

      using (var cursor = new CursorSwitch()) {
        if (e != null && e.Argument != null) {
          importList = e.Argument as IList<IIdentifiable>;
          if (importList != null) {
            PerformItemImport(importList);
          }
        }
      }
    }

    /// <summary>
    /// Reads a file chosen by the user, reports elements it cannot map to known types, and starts
    /// the background import for the rest.
    /// </summary>
    public static void ImportSensors() {
      using (OpenFileDialog dialog = new OpenFileDialog()) {
        dialog.Filter = Properties.Resources.MainFormExportXmlFiletypes;
        dialog.CheckFileExists = true;
        dialog.Title = Properties.Resources.MainFormImportXmlSensors;
        DialogResult result = dialog.ShowDialog();
        if (result == System.Windows.Forms.DialogResult.OK) {
          try {
            string objectsFound = string.Empty;
            List<object> items = new List<object>();
            // Exceptions from reading or parsing the file reach the catch below, so no import is
            // started then.
            XmlImport(dialog.FileName, items);

            IList<IIdentifiable> importList = new List<IIdentifiable>();
            foreach (object o in items) {
              IIdentifiable itemIIdentifiable = o as IIdentifiable;
              if (itemIIdentifiable != null) {
                importList.Add(itemIIdentifiable);
                continue;
              }

              // For an element whose type is not known, XmlSerializer returns its content as an
              // XmlNode array. The text of each child node except Count is collected to tell the
              // user what was skipped.
              XmlNode[] node = o as XmlNode[];
              if (node != null) {
                foreach (var t in node) {
                  if(t.Name.Equals("Count")) { continue; }
                  objectsFound += t.InnerText + Environment.NewLine;
                }
              }
            }

            // The warning only informs the user; the items that were recognised are still
            // imported.
            if (!String.IsNullOrEmpty(objectsFound)) {
              string message = Properties.Resources.UnableToImportTheFollowingItems + Environment.NewLine;
              message += objectsFound;
              MessageBox.Show(message, Properties.Resources.ItemImportFailed, MessageBoxButtons.OK,
                              MessageBoxIcon.Error);
            }

            // If an earlier import is still running, this request is dropped without any message.
            if (!BackgroundWorkerImport.IsBusy) {
              BackgroundWorkerImport.RunWorkerAsync(importList);
            }
          }
          catch (Exception e) {
            MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Properties.Resources.MainFormImportXmlSensorsFailedToLoad, e.GetExceptionMessage()), Properties.Resources.MainFormImportXmlSensorsTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }
      }
    }

    /// <summary>
    /// Turns a string made by Serialize back into one sensor, without saving anything. It returns
    /// null on failure, and also when the string does not hold exactly one sensor.
    /// </summary>
    public static Sensor DeserializeSensor(string pObject) {
      Sensor result = null;

      try {
        string objectsFound = string.Empty;
        List<object> items1 = new List<object>();
        // Calls the string-parsing overload, not the database import of the same name.
        ImportSensor(pObject, items1);

        List<IIdentifiable> items = new List<IIdentifiable>();
        foreach (object o1 in items1) {
          IIdentifiable itemIIdentifiable = o1 as IIdentifiable;
          if (itemIIdentifiable != null) {
            items.Add(itemIIdentifiable);
            continue;
          }

          XmlNode[] node = o1 as XmlNode[];
          if (node != null) {
            foreach (var t in node) {
              if (t.Name.Equals("Count")) { continue; }
              objectsFound += t.InnerText + Environment.NewLine;
            }
          }
        }

        if (!String.IsNullOrEmpty(objectsFound)) {
          string message = Properties.Resources.UnableToImportTheFollowingItems + Environment.NewLine;
          message += objectsFound;
          MessageBox.Show(message, Properties.Resources.ItemImportFailed, MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
        }
        // Calls the private overload, which resolves the rules' actions against the configured
        // actions.
        result = DeserializeSensor(items);

      }
      catch (Exception e) {
        logger.Error("Error deserializing sensors from XML", e);
        MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Properties.Resources.MainFormImportXmlSensorsFailedToLoad, e.GetExceptionMessage()), Properties.Resources.MainFormImportXmlSensorsTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      return result;
    }

    /// <summary>
    /// Deserializes a file into pItemList. It requires an existing, non-empty file and throws
    /// IOException otherwise, or if the root is not a List&lt;T&gt;. DTD processing is turned off.
    /// Null items and items of the wrong type are logged and skipped instead of failing the whole
    /// load.
    /// </summary>
    private static void XmlImport<T>(string pFilename, List<T> pItemList) where T : class {
      Type[] assemblies = WatchConfig.InstanceFactory.DetermineSerializationDatatypes();

      FileInfo info = new FileInfo(pFilename);
      if (info.Exists && info.Length > 0) {
        XmlSerializer serializer = new XmlSerializer(pItemList.GetType(), assemblies);
        using (XmlTextReader reader = new XmlTextReader(pFilename)) {
          reader.DtdProcessing = DtdProcessing.Prohibit;
          List<T> items = serializer.Deserialize(reader) as List<T>;
          if (items == null) {
            throw new IOException(Properties.Resources.InstanceFactoryUnableToLoadFile);
          }
          foreach (object o in items) {
            T item = o as T;
            if (item != null) {
              pItemList.Add(item);
            }
            else if (o != null) {
              logger.WarnFormat(Properties.Resources.ImportOrExportDetectedInvalidObject, o.GetType(), o);
            }
            else {
              logger.WarnFormat(CultureInfo.CurrentCulture, "Import detected an empty item");
            }
          }
        }
      }
      else {
        throw new IOException(Properties.Resources.InstanceFactoryUnableToLoadFileFileNotFound);
      }
    }

    /// <summary>
    /// Does for a string what XmlImport does for a file, with DTDs turned off. The serializer comes
    /// from the cache, and there is no check for an empty input string.
    /// </summary>
    private static void ImportSensor<T>(string pObject, List<T> pItemList) where T : class {
      Type[] assemblies = WatchConfig.InstanceFactory.DetermineSerializationDatatypes();

      XmlSerializer serializer = GetSerializer(pItemList.GetType(), assemblies);
      using (StringReader reader = new StringReader(pObject)) {
        using (XmlTextReader xmlReader = new XmlTextReader(reader)) {
          xmlReader.DtdProcessing = DtdProcessing.Prohibit;
          List<T> items = serializer.Deserialize(xmlReader) as List<T>;
          foreach (object o in items) {
            T item = o as T;
            if (item != null) {
              pItemList.Add(item);
            }
            else if (o != null) {
              logger.WarnFormat(Properties.Resources.ImportOrExportDetectedInvalidObject, o.GetType(), o);
            }
            else {
              logger.WarnFormat(CultureInfo.CurrentCulture, "Import detected an empty item");
            }
          }
        }
      }
    }

    /// <summary>
    /// Sets the condition's Id to -1 and, for a ConditionList, every nested condition's Id too,
    /// recursively. It also calls CleanUp on its exclusion times, so imported rules are stored as
    /// new rows.
    /// </summary>
    private static void ResetConditionIds(Condition pCondition) {
      pCondition.Id = -1;

      if (pCondition.ExclusionTimes != null) {
        pCondition.ExclusionTimes.CleanUp();
      }

      ConditionList list = pCondition as ConditionList;
      if (list != null) {
        foreach (Condition child in list.Conditions) {
          ResetConditionIds(child);
        }
      }
    }

    /// <summary>
    /// Overloads without a session open one for the call; PerformItemImport uses the session
    /// overloads instead.
    /// </summary>
    private static Dictionary<long, long> ImportActions(IList<Action> pActions) {
      using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession()) {
        return ImportActions(pActions, session);
      }
    }

    /// <summary>
    /// Saves each action in its own transaction and returns a map from file id to new database id.
    /// For example, an action exported as 12 and stored as 57 gives {12: 57}. A failed action is
    /// logged, recorded in the registry error report and left out of the map, so no condition can
    /// link to it later.
    /// </summary>
    private static Dictionary<long, long> ImportActions(IList<Action> pActions, ISession pSession) {
      Dictionary<long, long> result = new Dictionary<long, long>();

      foreach (Action action in pActions) {
        long oldId = action.Id;
        // The original id is read before CleanUp, because CleanUp may reset it.
        action.CleanUp();
        try {
          using (ITransaction transaction = pSession.BeginTransaction(IsolationLevel.ReadCommitted)) {
            if (action.ExclusionTimes != null) {
              // Exclusion times are saved as a new row before the action that refers to them.
              action.ExclusionTimes.Id = -1;
              pSession.Save(action.ExclusionTimes);
            }
            pSession.SaveOrUpdate(action);
            transaction.Commit();
            // Clearing the session after each commit keeps later saves in the shared session from
            // tracking objects already written.
            pSession.Clear();
          }
        }
        catch (Exception e) {
          if (e is GenericADOException) {
            e = ADOExceptionHelper.ExtractDbException(e) ?? e;
          }
          string message = String.Format(CultureInfo.CurrentCulture, Properties.Resources.CouldNotImportAction0Reason1, action.Name, e.Message);
          logger.Fatal(message);
          ErrorReport.WriteErrorToRegistry(message, e);
          continue;
        }

        // Only actions saved successfully join the live configuration; ActionsDictionary is keyed
        // by the new id.
        ConfiguredObjects.Instance.Actions.Add(action);
        ConfiguredObjects.Instance.ActionsDictionary.Add(action.Id, action);

        // If two actions in the file share an id, the first one saved keeps the mapping.
        if (!result.ContainsKey(oldId)) {
          result.Add(oldId, action.Id);
        }
      }

      return result;
    }

    /// <summary>
    /// Session-opening wrapper around the overload below.
    /// </summary>
    private static Dictionary<long, Condition> ImportConditions(IList<Condition> pConditions, Dictionary<long, long> pActionMapping) {
      using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession()) {
        return ImportConditions(pConditions, pActionMapping, session);
      }
    }

    /// <summary>
    /// Saves each condition as a new row and links it to the newly imported actions. The actions
    /// come through pActionMapping and then ConfiguredObjects.ActionsDictionary. The returned
    /// dictionary is keyed by the old id and holds a condition even when saving it failed;
    /// ImportSensor ignores it.
    /// </summary>
    private static Dictionary<long, Condition> ImportConditions(IList<Condition> pConditions, Dictionary<long, long> pActionMapping, ISession pSession) {
      Dictionary<long, Condition> result = new Dictionary<long, Condition>();
      foreach (Condition cond in pConditions) {
        long oldId = cond.Id;
        long[] actionIds = null;

        // The exported action ids are read before anything on the condition is reset.
        if (cond.SerializableAssociatedActions != null) {
          actionIds = cond.SerializableAssociatedActions;
        }

        ResetConditionIds(cond);

        // CleanUp also runs on actions already attached to the condition.
        foreach (Action a in cond.AssociatedActions) {
          a.CleanUp();
        }

        try {
          // This transaction commits only when there are exclusion times; each time span is saved
          // before the container that holds it.
          using (ITransaction illTransaction = pSession.BeginTransaction(IsolationLevel.ReadCommitted)) {
            if (cond.ExclusionTimes != null) {
              foreach (var t in cond.ExclusionTimes.ExcludedTimeSpans) {
                pSession.SaveOrUpdate(t);
              }
              pSession.SaveOrUpdate(cond.ExclusionTimes);

              illTransaction.Commit();
            }
          }

          // Example: ids {12, 99} with mapping {12: 57} attach action 57 and silently skip 99. An
          // id that maps but is missing from the cache is logged.
          if (actionIds != null) {
            foreach (long id in actionIds) {
              if (pActionMapping.ContainsKey(id)) {
                long actionId = pActionMapping[id];
                if (ConfiguredObjects.Instance.ActionsDictionary.ContainsKey(actionId)) {
                  Action action = ConfiguredObjects.Instance.ActionsDictionary[actionId];
                  cond.AssociatedActions.Add(action);
                }
                else {
                  logger.ErrorFormat(ResourceString.Action5Id0NotFoundInCachedList, id);
                }
              }
            }
          }

          using (ITransaction illTransaction = pSession.BeginTransaction(IsolationLevel.ReadCommitted)) {
            pSession.SaveOrUpdate(cond);
            illTransaction.Commit();
          }

          // Cleared only after a successful save; on failure the exported ids stay on the
          // condition.
          cond.SerializableAssociatedActions = null;
        }
        catch (Exception e) {
          if (e is GenericADOException) {
            e = ADOExceptionHelper.ExtractDbException(e) ?? e;
          }
          string message = String.Format(CultureInfo.CurrentCulture, Properties.Resources.CouldNotImportCondition0Reason1, cond.Name, e.Message);
          logger.Fatal(message);
          ErrorReport.WriteErrorToRegistry(message, e);
        }

        if (!result.ContainsKey(oldId)) {
          result.Add(oldId, cond);
        }
      }

      return result;
    }

    /// <summary>
    /// Session-opening wrapper around the overload below.
    /// </summary>
    private static Dictionary<long, long> ImportSensorGroups(IList<SensorGroup> pGroups) {
      using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession()) {
        return ImportSensorGroups(pGroups, session);
      }
    }

    /// <summary>
    /// Saves each group as new after CleanUp and maps each old id to the group's Id after the
    /// attempt. Unlike actions and sensors, a group that failed to save still gets an entry. Parent
    /// links are set later, by RestoreSensorGroupState.
    /// </summary>
    private static Dictionary<long, long> ImportSensorGroups(IList<SensorGroup> pGroups, ISession pSession) {
      Dictionary<long, long> result = new Dictionary<long, long>();

      foreach (SensorGroup group in pGroups) {
        long oldGroupId = group.Id;
        group.CleanUp();
        try {
          using (ITransaction illTransaction = pSession.BeginTransaction(IsolationLevel.ReadCommitted)) {
            pSession.SaveOrUpdate(group);
            pSession.Transaction.Commit();
          }
        }
        catch (Exception e) {
          if (e is GenericADOException) {
            e = ADOExceptionHelper.ExtractDbException(e) ?? e;
          }
          string message = String.Format(CultureInfo.CurrentCulture, Properties.Resources.CouldNotImportSensorGroup0Reason1, group.Name, e.Message);
          logger.Fatal(message);
          ErrorReport.WriteErrorToRegistry(message, e);
        }

        if (!result.ContainsKey(oldGroupId)) {
          result.Add(oldGroupId, group.Id);
        }
      }

      return result;
    }

    private static Dictionary<long, long> ImportSensor(IList<Sensor> pSensors, Dictionary<long, long> pActionMapping) {
      using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession()) {
        return ImportSensor(pSensors, pActionMapping, session);
      }
    }

    /// <summary>
    /// Saves each sensor, with its rules first, as a new row at version 0, and returns a map from
    /// old to new sensor ids. Change events from ConfiguredObjects are held back for the whole loop
    /// and turned back on in finally, even if something throws.
    /// </summary>
    private static Dictionary<long, long> ImportSensor(IList<Sensor> pSensors, Dictionary<long, long> pActionMapping, ISession pSession) {
      Dictionary<long, long> result = new Dictionary<long, long>();

      try {
        ConfiguredObjects.Instance.SuppresChangeEvent = true;

        foreach (Sensor sens in pSensors) {
          // The old id is taken before it is overwritten, because the map needs it.
          long oldSensorId = sens.Id;
          sens.Id = -1;
          sens.CleanUp();
          sens.Version = 0;

          try {
            if (sens.Rules != null) {
              if (sens.Rules.Count > 0) {
                // Rules are saved through the same session before the sensor, so they exist when
                // the sensor row refers to them.
                ImportConditions(sens.Rules, pActionMapping, pSession);
              }
            }

            using (ITransaction illTransaction = pSession.BeginTransaction(IsolationLevel.ReadCommitted)) {
              pSession.SaveOrUpdate(sens);
              pSession.Transaction.Commit();
            }
          }
          catch (Exception e) {
            if (e is GenericADOException) {
              e = ADOExceptionHelper.ExtractDbException(e) ?? e;
            }
            string message = String.Format(CultureInfo.CurrentCulture, Properties.Resources.CouldNotImportSensor0Reason1, sens.Name, e.Message);
            logger.Fatal(message);
            ErrorReport.WriteErrorToRegistry(message, e);
            // A failed sensor is logged, left out of the live configuration and left out of the
            // map.
            continue;
          }

          ConfiguredObjects.Instance.Sensors.Add(sens);
          // SensorsDictionary is keyed by the new id, which RestoreSensorState and
          // RestoreSensorGroupState use to look up dependencies.
          ConfiguredObjects.Instance.SensorsDictionary.Add(sens.Id, sens);

          if (!result.ContainsKey(oldSensorId)) {
            result.Add(oldSensorId, sens.Id);
          }
        }

      }
      finally {
        ConfiguredObjects.Instance.SuppresChangeEvent = false;
      }

      return result;
    }

    /// <summary>
    /// Reloads every group in the database into m_ImportGroups, including groups just committed by
    /// ImportSensorGroups, so their new ids can be looked up.
    /// </summary>
    private static void CreateSensorGroupDictionary() {
      m_ImportGroups.Clear();
      using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession()) {
        IQueryable<SensorGroup> query;
        query = from y in session.Query<SensorGroup>() select y;

        List<SensorGroup> list = query.ToList();

        foreach (SensorGroup grp in list) {
          m_ImportGroups.Add(grp.Id, grp);
        }
      }
    }

    /// <summary>
    /// Session-opening wrapper around the overload below.
    /// </summary>
    private static void RestoreSensorState(IList<Sensor> pSensors, Dictionary<long, long> pSensorIdMapping) {
      using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession()) {
        RestoreSensorState(pSensors, pSensorIdMapping, session);
      }
    }

    /// <summary>
    /// Points each sensor's DependsOnSensor at the newly imported sensor it depended on, then saves
    /// the sensor again. Example: SerializableDependsOnSensor 7 with mapping {7: 31} links to
    /// configured sensor 31. A missing target is logged, and the sensor is still saved.
    /// </summary>
    private static void RestoreSensorState(IList<Sensor> pSensors, Dictionary<long, long> pSensorIdMapping, ISession pSession) {
      foreach (Sensor sens in pSensors) {
        if (sens.SerializableDependsOnSensor >= 0) {
          long dependsOnSensor;
          if (pSensorIdMapping.TryGetValue(sens.SerializableDependsOnSensor, out dependsOnSensor) && ConfiguredObjects.Instance.SensorsDictionary.ContainsKey(dependsOnSensor)) {
            // Property-change handling is paused only around this assignment, while the dependency
            // is set.
            sens.IgnorePropertyChange = true;
            sens.DependsOnSensor = ConfiguredObjects.Instance.SensorsDictionary[dependsOnSensor];
            sens.IgnorePropertyChange = false;
            // Setting the field to -1 marks the link as resolved, so RestoreSensorGroupState skips
            // it later.
            sens.SerializableDependsOnSensor = -1;
          }
          else {
            logger.ErrorFormat("Sensor id {0} not found in cached list", sens.SerializableDependsOnSensor);
          }
        }

        using (ITransaction illTransaction = pSession.BeginTransaction(IsolationLevel.ReadCommitted)) {
          pSession.SaveOrUpdate(sens);
          illTransaction.Commit();
        }
      }
    }

    /// <summary>
    /// Two-session variant of the overload below. Every parent group and dependency id must be in
    /// the maps and caches here, since the indexers throw KeyNotFoundException when one is missing.
    /// </summary>
    private static void RestoreSensorGroupState(IList<SensorGroup> pGroups, IList<Sensor> pSensors, Dictionary<long, long> pSensorGroupMapping, Dictionary<long, long> pSensorIdMapping) {
      CreateSensorGroupDictionary();

      using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession()) {
        foreach (SensorGroup o in pGroups) {
          // Only values above zero are treated as a parent group here, while sensors below accept
          // zero as well.
          if (o.SerializableGroup > 0) {
            long parentGroupId = pSensorGroupMapping[o.SerializableGroup];
            o.ParentGroup = m_ImportGroups[parentGroupId];
            DatabaseOperationSaveSensorGroup op = new DatabaseOperationSaveSensorGroup(o);
            op.PerformOperation(session);
          }
        }
      }

      using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession()) {
        foreach (Sensor o in pSensors) {
          if (o.SerializableGroup >= 0) {
            long parentGroupId = pSensorGroupMapping[o.SerializableGroup];
            o.ParentGroup = m_ImportGroups[parentGroupId];
            DatabaseOperationSaveSensor op = new DatabaseOperationSaveSensor(o);
            op.PerformOperation(session);
          }

          if (o.SerializableDependsOnSensor >= 0) {
            long sensId = pSensorIdMapping[o.SerializableDependsOnSensor];
            o.DependsOnSensor = ConfiguredObjects.Instance.SensorsDictionary[sensId];
            DatabaseOperationSaveSensor op = new DatabaseOperationSaveSensor(o);
            op.PerformOperation(session);
          }
        }
      }
    }

    /// <summary>
    /// Attaches imported groups and sensors to their new parent groups, and sets any dependencies
    /// that are still unresolved. Each change is saved through a database operation object in the
    /// given session. m_ImportGroups is rebuilt first, so the new group ids can be found.
    /// </summary>
    private static void RestoreSensorGroupState(IList<SensorGroup> pGroups, IList<Sensor> pSensors, Dictionary<long, long> pSensorGroupMapping, Dictionary<long, long> pSensorIdMapping, ISession pSession) {
      CreateSensorGroupDictionary();
      foreach (SensorGroup o in pGroups) {
        if (o.SerializableGroup > 0) {
          // Group parents are not checked with ContainsKey, so a parent missing from the import
          // throws KeyNotFoundException.
          long parentGroupId = pSensorGroupMapping[o.SerializableGroup];
          o.ParentGroup = m_ImportGroups[parentGroupId];
          DatabaseOperationSaveSensorGroup op = new DatabaseOperationSaveSensorGroup(o);
          op.PerformOperation(pSession);
        }
      }

      foreach (Sensor o in pSensors) {
        // Sensors whose group is not in the map keep their current parent.
        if (o.SerializableGroup >= 0 && pSensorGroupMapping.ContainsKey(o.SerializableGroup)) {
          long parentGroupId = pSensorGroupMapping[o.SerializableGroup];
          o.ParentGroup = m_ImportGroups[parentGroupId];
          DatabaseOperationSaveSensor op = new DatabaseOperationSaveSensor(o);
          op.PerformOperation(pSession);
        }

        // Sensors that RestoreSensorState already resolved have this field at -1 and are skipped.
        if (o.SerializableDependsOnSensor >= 0 && pSensorIdMapping.ContainsKey(o.SerializableDependsOnSensor)) {
          long sensId = pSensorIdMapping[o.SerializableDependsOnSensor];
          o.DependsOnSensor = ConfiguredObjects.Instance.SensorsDictionary[sensId];
          DatabaseOperationSaveSensor op = new DatabaseOperationSaveSensor(o);
          op.PerformOperation(pSession);
        }
      }
    }

    /// <summary>
    /// Sorts the imported items by type; any type other than action, sensor or group is dropped.
    /// They are then saved in a fixed order through one session. Actions must come before sensors,
    /// because ImportConditions needs the action map. Groups must exist before the parent links are
    /// set. RestoreSensorState runs before RestoreSensorGroupState so that its resolved
    /// dependencies are not set a second time.
    /// </summary>
    private static void PerformItemImport(IList<IIdentifiable> pImportItems) {
      List<Sensor> sensors = new List<Sensor>();
      List<Action> actions = new List<Action>();
      List<SensorGroup> groups = new List<SensorGroup>();

      foreach (IIdentifiable item in pImportItems) {
        Action action = item as Action;
        if (action != null) {
          actions.Add(action);
          continue;
        }

        Sensor sensor = item as Sensor;
        if (sensor != null) {
          sensors.Add(sensor);
          continue;
        }

        SensorGroup groupObj = item as SensorGroup;
        if (groupObj != null) {
          groups.Add(groupObj);
          continue;
        }
      }

      using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession()) {
        Dictionary<long, long> actionMapping = ImportActions(actions, session);
        Dictionary<long, long> groupMapping = ImportSensorGroups(groups, session);
        Dictionary<long, long> sensorMapping = ImportSensor(sensors, actionMapping, session);

        RestoreSensorState(sensors, sensorMapping, session);
        RestoreSensorGroupState(groups, sensors, groupMapping, sensorMapping, session);
      }
    }

    /// <summary>
    /// Returns the one sensor among the items, or null if there is none or more than one. Its rules
    /// are linked to configured actions by their exported ids, with no remapping, so the ids must
    /// match the current configuration. The rules' SerializableAssociatedActions are left in place.
    /// </summary>
    private static Sensor DeserializeSensor(IList<IIdentifiable> pImportItems) {
      List<Sensor> sensors = new List<Sensor>();
      Dictionary<long, Action> actionMapping = new Dictionary<long, Action>();
      Sensor result = null;
      foreach (IIdentifiable item in pImportItems) {
        Action action = item as Action;
        if (action != null) {
          actionMapping.Add(action.Id, action);
          continue;
        }

        Sensor sensor = item as Sensor;
        if (sensor != null) {
          sensors.Add(sensor);
          continue;
        }
      }

      // With two or more sensors, result stays null and the linking below is skipped.
      if (sensors.Count == 1) {
        result = sensors[0];
      }

      if (result != null) {
        foreach (Condition cond in sensors[0].Rules) {
          if(cond.SerializableAssociatedActions != null) {
            long[] ids = cond.SerializableAssociatedActions;
            for (int i = 0; i < ids.Length; i++) {
              long actionId = ids[i];
              if (ConfiguredObjects.Instance.ActionsDictionary.ContainsKey(actionId)) {
                Action action = ConfiguredObjects.Instance.ActionsDictionary[actionId];
                cond.AssociatedActions.Add(action);
              }
              else {
                logger.ErrorFormat(ResourceString.Action5Id0NotFoundInCachedList, actionId);
              }
            }
          }
        }
      }

      if (result != null) {
        if (result.SerializableDependsOnSensor >= 0) {
          // Scans the configured sensors for the exported dependency id; if several match, the
          // last one wins.
          foreach (Sensor o in ConfiguredObjects.Instance.Sensors) {
            if(o.Id == result.SerializableDependsOnSensor) {
              result.DependsOnSensor = o;
            }
          }
        }
      }

      return result;
    }
  }
}
