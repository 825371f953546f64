/*
 * Holds the persisted result of an FTP directory check: file count, subdirectory count, total
 * bytes and newest modification time. The sensor fills one instance per directory level and folds
 * them together with Copy, which adds the counts and keeps the later timestamp. The copy
 * constructor uses the same rule on a new, empty object, so it produces a copy of its argument.
 */
using System;
using System.ComponentModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.ListView;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;

namespace Cysaren.DataModel.Sensors
{
    [UnionSubclass(ExtendsType = typeof (Cysaren.ServerSentinel.Core.Sensors.SensorData))]
    [Key(1, Column = "SensorData_Id")]
    public class FTPDirectorySensorData : Cysaren.ServerSentinel.Core.Sensors.SensorData
    {
        #region Constants

        /// <summary>
        /// Property names used as template engine keys and as resource keys for display names and
        /// descriptions.
        /// </summary>
        private const string cPropertyFileCount = "FileCount";
        private const string cPropertyDirectoryCount = "DirectoryCount";
        private const string cPropertyLastModification = "LastModification";
        private const string cPropertySize = "Size";

        #endregion

        #region Member

        private Int32 m_FileCount;
        private Int32 m_DirectoryCount;
        private Int64 m_Size;
        /// <summary>
        /// Nullable: it stays null when no file has been seen, such as for an empty directory.
        /// </summary>
        private DateTime? m_LastModification;

        #endregion

        #region Properties

        /// <summary>
        /// The display texts come from DirectorySensorData's resources, not from this class.
        /// </summary>
        [Property]
        [TemplateEngineSource(cPropertyFileCount, ContextSensorData)]
        [ImportantProperty]
        [ListViewDisplay(typeof (DefaultDefinition))]
        [Validation(Minimum = "0")]
        [ReadOnly(true)]
        [LocalizedDisplayName(typeof (Cysaren.ServerSentinel.Core.Sensors.DirectorySensorData), cPropertyFileCount)]
        [LocalizedDescription(typeof (Cysaren.ServerSentinel.Core.Sensors.DirectorySensorData), cPropertyFileCount + cDescription)]
        [TemplateEngineToolStripIcon("book16")]
        public virtual Int32 FileCount
        {
            get { return m_FileCount; }
            set { m_FileCount = value; }
        }

        [Property]
        [TemplateEngineSource(cPropertyDirectoryCount, ContextSensorData)]
        [ImportantProperty]
        [ListViewDisplay(typeof (DefaultDefinition))]
        [Validation(Minimum = "0")]
        [ReadOnly(true)]
        [LocalizedDisplayName(typeof (Cysaren.ServerSentinel.Core.Sensors.DirectorySensorData), cPropertyDirectoryCount)]
        [LocalizedDescription(typeof (Cysaren.ServerSentinel.Core.Sensors.DirectorySensorData), cPropertyDirectoryCount + cDescription)]
        [TemplateEngineToolStripIcon("book16")]
        public virtual Int32 DirectoryCount
        {
            get { return m_DirectoryCount; }
            set { m_DirectoryCount = value; }
        }

        /// <summary>
        /// Sum of file sizes in bytes, shown through ByteUnitConverter; Int64 so totals over 2 GB
        /// do not overflow.
        /// </summary>
        [Property]
        [TemplateEngineSource(typeof (Cysaren.ServerSentinel.Core.Sensors.SizeSensorData), cPropertySize, ContextSensorData)]
        [ImportantProperty]
        [ListViewDisplay(typeof (SizeColumnDefinition))]
        [Validation(Minimum = "0")]
        [ReadOnly(true)]
        [LocalizedDisplayName(typeof (Cysaren.ServerSentinel.Core.Sensors.SizeSensorData), cPropertySize)]
        [LocalizedDescription(typeof (Cysaren.ServerSentinel.Core.Sensors.SizeSensorData), cPropertySize + cDescription)]
        [TemplateEngineToolStripIcon("book16")]
        [TypeConverter(typeof (Cysaren.ServerSentinel.Core.Converter.ByteUnitConverter))]
        public virtual Int64 Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        /// <summary>
        /// The mapping declares the datetime type explicitly for this nullable value.
        /// </summary>
        [Property(Type = "datetime")]
        [TemplateEngineSource(typeof (Cysaren.ServerSentinel.Core.Sensors.SizeSensorData), cPropertyLastModification, ContextSensorData)]
        [ListViewDisplay(typeof (DefaultNoneGroupingDefinition))]
        [ReadOnly(true)]
        [LocalizedDisplayName(typeof (Cysaren.ServerSentinel.Core.Sensors.SizeSensorData), cPropertyLastModification)]
        [LocalizedDescription(typeof (Cysaren.ServerSentinel.Core.Sensors.SizeSensorData), cPropertyLastModification + cDescription)]
        [TemplateEngineToolStripIcon("book16")]
        public virtual DateTime? LastModification
        {
            get { return m_LastModification; }
            set { m_LastModification = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        ///   Copies the values from another FTPSensorDataObject
        /// </summary>
        /// <param name = "pFTPSensorData">OtherObject from which the value is taken</param>
        public virtual void Copy(FTPDirectorySensorData pFTPSensorData)
        {
            // Adds to the current totals rather than replacing them. For example, 3 files and 200
            // bytes merged with 2 files and 50 bytes give 5 files and 250 bytes.
            this.Size += pFTPSensorData.Size;
            this.DirectoryCount += pFTPSensorData.DirectoryCount;
            this.FileCount += pFTPSensorData.FileCount;
            // Nullable.Compare ranks null below any date, so a non-null time replaces a null one,
            // while a null source never clears an existing time.
            if (Nullable.Compare(pFTPSensorData.LastModification, this.LastModification) > 0)
            {
                this.LastModification = pFTPSensorData.LastModification;
            }
        }

        #endregion
                
        #region Constructors

        /// <summary>
        /// Parameterless constructor, which NHibernate needs to create instances.
        /// </summary>
        public FTPDirectorySensorData() : base() {}

        /// <summary>
        ///   Copy constructor of FTPSensorData
        /// </summary>
        /// <param name = "pFTPSensorData">Other SensorData from which values should be taken</param>
        public FTPDirectorySensorData(FTPDirectorySensorData pFTPSensorData) : this()
        {
            // The new object starts at zero, so adding here yields the source's values.
            this.Size += pFTPSensorData.Size;
            this.DirectoryCount += pFTPSensorData.DirectoryCount;
            this.FileCount += pFTPSensorData.FileCount;
            if (Nullable.Compare(pFTPSensorData.LastModification, this.LastModification) > 0)
            {
                this.LastModification = pFTPSensorData.LastModification;
            }
        }

        #endregion
    }
}
