/*
 * Creates database indexes in the background. IndexInfo and IndexColumn describe an index's table,
 * its key columns with sort order, its included columns and whether it is clustered. CreateIndices
 * queues one work item that builds two such descriptions and hands each one to CreateIndex.
 * CreateIndex opens a session from the shared session factory and passes its connection to the
 * configurator's CreateIndexIfNotExists, logging any failure instead of rethrowing it. The stored
 * work item makes later CreateIndices calls return without queuing again.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Cfg.Loquacious;
using Cysaren.Shell;
using Cysaren.ServerSentinel.Core.Resources;
using System.Data;
using log4net;
using NHibernate.Type;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Core.Sensors;


namespace Cysaren.DataModel.Database
{
    public class IndexColumn
    {
        public string Name { get; set; }
		public IndexSort Sort { get; set; }
		
		public IndexColumn(string pName, IndexSort pSort)
		{
			Name = pName;
			Sort = pSort;
		}
    }

    public class IndexInfo
    {
        public string Name { get; set; }
        public string Table { get; set; }
        public List<IndexColumn> Columns { get; set; }
        public List<IndexColumn> IncludeColumns { get; set; }
        public bool Clustered { get; set; }
        
        /// <summary>
        /// Joins the table name with each column's name and sort. For example, table "T" with
        /// column "A" sorted ASC gives "T_A_ASC", and an empty column list yields just the table
        /// name.
        /// </summary>
        private static string CreateKey(string pTable, List<IndexColumn> pColumns)
        {
            string ret = String.Empty;
            
            ret += pTable;
			
			foreach (IndexColumn column in pColumns)
			{
				ret += "_" + column.Name + "_" + column.Sort;
			}
			
			return ret;
        }
		
        /// <summary>
        /// Derives the index name from the table and its columns, and always makes the index
        /// non-clustered.
        /// </summary>
        public IndexInfo(string pTable, List<IndexColumn> pColumns, List<IndexColumn> pIncludeColumns) : this(CreateKey(pTable, pColumns), pTable, pColumns, pIncludeColumns, false)
        {
        }
        
		public IndexInfo(string pName, string pTable, List<IndexColumn> pColumns, List<IndexColumn> pIncludeColumns, bool pClustered)
        {
			Name = pName;
			Table = pTable;
			IncludeColumns = pIncludeColumns;
			Columns = pColumns;
			Clustered = pClustered;
        }
        
        public IndexInfo(string pName, string pTable, List<IndexColumn> pColumns) : this(pName, pTable, pColumns, null, false)
        {
        }
    }

    public static class DatabaseOptimizations
    {
        internal static readonly ILog logger = LogManager.GetLogger(typeof(DatabaseOptimizations));

        /// <summary>
        /// Set once by CreateIndices and not reset anywhere in this class.
        /// </summary>
        private static IWorkItem m_CreateIndexThread = null;
		
        /// <summary>
        /// Exceptions are logged as fatal and swallowed, so the result is true even when index
        /// creation failed.
        /// </summary>
        private static bool CreateIndex(IndexInfo pInfo)
        {			
			using (NHibernate.ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
			using (IDbConnection dbcon = session.Connection)
			{
				try
				{
					WatchConfig.Instance.HibernateConfigurator.CreateIndexIfNotExists(dbcon, pInfo);
				}
				catch (Exception ex)
				{
					logger.FatalFormat(Strings.CreateIndexError, pInfo.Name, ex.Message);
				}
			}
			
			return true;
        }
        
        public static void CreateIndices()
        {
            if (m_CreateIndexThread != null)
            {
                return;
            }

            m_CreateIndexThread = WorkerThreadPool.Instance.QueueUserWorkItem<object>(new Action<object>(delegate(object param)
            {
                List<IndexColumn> columns = new List<IndexColumn>();
                List<IndexColumn> includeColumns = new List<IndexColumn>();

                columns.Add(new IndexColumn("HostGroup_FK", IndexSort.None));
                // Clustered index named "ResultGroup" on the HOST table, keyed by HostGroup_FK.
                IndexInfo info = new IndexInfo("ResultGroup", "HOST", columns, null, true);
                CreateIndex(info);

                // The IndexInfo just used holds these lists by reference, so they are cleared only
                // after CreateIndex for it has returned.
                columns.Clear();
                includeColumns.Clear();

                columns.Add(new IndexColumn("Result_FK", IndexSort.ASC));
                columns.Add(new IndexColumn("NSD_TYPE", IndexSort.ASC));
                includeColumns.Add(new IndexColumn("NSD_VALUE", IndexSort.None));
                includeColumns.Add(new IndexColumn("DATETIME", IndexSort.None));
                includeColumns.Add(new IndexColumn("HOST_FK", IndexSort.None));
                includeColumns.Add(new IndexColumn("SENSOR_FK", IndexSort.None));
                // The three-argument overload treats "NET_SENSOR_DATA" as the table, so the
                // generated name becomes "NET_SENSOR_DATA_Result_FK_ASC_NSD_TYPE_ASC".
                info = new IndexInfo("NET_SENSOR_DATA", columns, includeColumns);
                CreateIndex(info);
            }));
        }
    }
}
