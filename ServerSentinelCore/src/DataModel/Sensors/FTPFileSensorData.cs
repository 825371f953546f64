/*
 * Holds the persisted result of an FTP file check: size, newest modification time, extension and
 * the file content. The content is stored as a lazily loaded UTF-8 byte blob and exposed as a
 * string through Content. When the lazy load fails because the entity has left its session,
 * Content calls FetchAll. FetchAll reloads the row in a new session and retries up to cFetchTries
 * times until content is present.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using NHibernate.Linq;
using NHibernate.Mapping.Attributes;

namespace Cysaren.DataModel.Sensors
{
    /// <summary>
    ///   Resultdata of the FTPFileSensor.
    /// </summary>
    [UnionSubclass(ExtendsType = typeof(SensorData))]
    [Key(1, Column = "SensorData_Id")]
    public class FTPFileSensorData : SensorData
    {
        #region Constants

        private const string cPropertyFileCount = "FileCount";
        private const string cPropertyDirectoryCount = "DirectoryCount";
        private const string cPropertyLastModification = "LastModification";
        private const string cPropertySize = "Size";
        /// <summary>
        /// Keys for the extension and content properties, used like the size and date keys.
        /// </summary>
        private const string cPropertyExtension = "Extension";
        private const string cPropertyContent = "Content";

        #endregion

        #region Member

        private long m_Size;
        private DateTime? m_LastModification;
        private string m_Extension;
        /// <summary>
        /// Maximum number of load attempts in FetchAll, each followed by a 500 ms pause unless it
        /// returns.
        /// </summary>
        protected const int cFetchTries = 10;

        #endregion

        #region Properties

        /// <summary>
        /// File size in bytes, formatted for display by ByteUnitConverter.
        /// </summary>
        [Property]
        [TemplateEngineSource(typeof (FTPFileSensorData), cPropertySize, ContextSensorData)]
        [ImportantProperty]
        [ListViewDisplay(typeof (SizeColumnDefinition))]
        [Validation(Minimum = "0")]
        [ReadOnly(true)]
        [LocalizedDisplayName(typeof (FTPFileSensorData), cPropertySize)]
        [LocalizedDescription(typeof (FTPFileSensorData), cPropertySize + cDescription)]
        [TemplateEngineToolStripIcon("book16")]
        [TypeConverter(typeof (ByteUnitConverter))]
        public virtual long Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        [LocalizedDisplayName(typeof (FTPFileSensorData), cPropertyLastModification)]
        [LocalizedDescription(typeof (FTPFileSensorData), cPropertyLastModification + cDescription)]
        [Property(Type = "datetime")]
        [TemplateEngineSource(typeof (FTPFileSensorData), cPropertyLastModification, ContextSensorData)]
        [ReadOnly(true)]
        [ListViewDisplay(typeof (DefaultNoneGroupingDefinition))]
        [TemplateEngineToolStripIcon("book16")]
        public virtual DateTime? LastModification
        {
            get { return m_LastModification; }
            set { m_LastModification = value; }
        }

        [Property(Length = 1024)]
        [TemplateEngineSource(typeof (FTPFileSensorData), cPropertyExtension, ContextSensorData)]
        [ListViewDisplay(typeof (DefaultDefinition))]
        [ReadOnly(true)]
        [LocalizedDisplayName(typeof (FTPFileSensorData), cPropertyExtension)]
        [LocalizedDescription(typeof (FTPFileSensorData), cPropertyExtension + cDescription)]
        [TemplateEngineToolStripIcon("book16")]
        public virtual string Extension
        {
            get { return m_Extension; }
            // Truncates to 1024 characters, matching the mapped column length.
            set { m_Extension = value.Truncate(1024); }
        }

        /// <summary>
        ///   Content of the file
        /// </summary>
        [Property(Length = 1024)]
        [TemplateEngineSource(typeof (FTPFileSensorData), cPropertyContent, ContextSensorData)]
        [ListViewDisplay(typeof (DefaultDefinition))]
        [ReadOnly(true)]
        [LocalizedDisplayName(typeof (FTPFileSensorData), cPropertyContent)]
        [LocalizedDescription(typeof (FTPFileSensorData), cPropertyContent + cDescription)]
        [TemplateEngineToolStripIcon("book16")]
        [Visibility(Visibility.Expert)]
        public virtual String Content
        {
            // Decodes the stored bytes as UTF-8; it returns null when no bytes are stored.
            get
            {
                String vContent = null;
                FTPFileSensorData vData;
                try
                {
                    // Reading ContentBytes can trigger the lazy load, which throws when the owning
                    // session is already closed.
                    if (ContentBytes != null)
                    {
                        vContent = new UTF8Encoding().GetString(ContentBytes);
                    }
                }
                catch (NHibernate.LazyInitializationException)
                {
                    // Reloads the row in a new session and copies its bytes here, so later reads
                    // no longer need that reload.
                    vData = FetchAll() as FTPFileSensorData;
                    ContentBytes = vData.ContentBytes;
                    if (ContentBytes != null)
                    {
                        vContent = new UTF8Encoding().GetString(ContentBytes);
                    }
                }
                return vContent;
            }
            set
            {
                // A null string clears the bytes instead of encoding an empty array.
                if (value != null)
                {
                    ContentBytes = new UTF8Encoding().GetBytes(value);
                }
                else
                {
                    ContentBytes = null;
                }
            }
        }

        /// <summary>
        /// Lazy, so the blob is loaded only when first read, not with the rest of the row.
        /// </summary>
        [Property(Type = "BinaryBlob", Lazy = true)]
        [Browsable(false)]
        [Visibility(Visibility.None)]
        public virtual byte[] ContentBytes { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Loads this row again by Id in its own session. It returns as soon as a copy has non-null
        /// Content; otherwise it returns the last loaded copy after all tries. At most 10 tries
        /// with 500 ms pauses means about five seconds of waiting.
        /// </summary>
        public virtual SensorData FetchAll()
        {
            SensorData vReturn = null;

            // A fresh session is used because the entity's original session may be closed, which
            // is the case Content handles.
            using (var vSession = WatchConfig.Instance.SessionFactory.OpenSession())
            using (var vTransaction = vSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
            {
                IQueryable<FTPFileSensorData> vElement = from vFTPData in vSession.Query<FTPFileSensorData>()
                                                         where vFTPData.Id == this.Id
                                                         select vFTPData;

                for (Int32 vTries = 0; vTries < cFetchTries; vTries++)
                {
                    try
                    {
                        FTPFileSensorData vReturnTmp = vElement.First();
                        vReturn = vReturnTmp;
                        // Reading Content here runs while the new session is open, so the lazy
                        // blob can load.
                        if (vReturnTmp.Content != null)
                        {
                            return vReturnTmp;
                        }
                    }
                    catch (Exception)
                    {
                        // Errors are swallowed until the last attempt, whose exception reaches the
                        // caller.
                        if (vTries == cFetchTries - 1)
                        {
                            throw;
                        }
                    }
                    // Also runs after a load that returned no content, giving the data time to
                    // appear before the next query.
                    System.Threading.Thread.Sleep(500);
                }
            }
            return vReturn;
        }

        #endregion
    }
}
