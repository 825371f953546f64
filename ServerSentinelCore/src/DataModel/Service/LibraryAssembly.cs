/*
 * Holds a .NET library's name, version and raw bytes as an NHibernate-mapped entity, and counts
 * its exported subclasses of the sensor, condition and action base types. The file-path
 * constructor reads the file's bytes through LoadRawAssembly and takes name and version from the
 * file's assembly metadata. DetermineComplexityLevels loads the stored Data bytes and adds its
 * counts into a caller-supplied dictionary, so repeated calls over several libraries accumulate
 * totals per base type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Cysaren.ExtensionMethods;
using NHibernate.Mapping.Attributes;

namespace Cysaren.DataModel.Service
{
    /// <summary>
    /// A .net library for the ServerSentinel
    /// </summary>
    [Class]
    public class LibraryAssembly
    {
        /// <summary>
        /// The key is produced by the native generator, with "uid_sequence" passed as its sequence
        /// parameter.
        /// </summary>
        [Id(0, Name = "Id", Column = "Id", Type = "int", Length = 10)]
        [Generator(1, Class = "native")]
        [Param(2, Content = "uid_sequence", Name = "sequence")]
        public virtual int Id { get { return m_Id; } set { m_Id = value; } }
        [Property(Length = 255)]
        public virtual string Name { get { return m_AssemblyName; } set { m_AssemblyName = value.Truncate(255); } }
        [Property(Length = 255)]
        public virtual string Version { get { return m_AssemblyVersion; } set { m_AssemblyVersion = value.Truncate(255); } }
        /// <summary>
        /// Mapped as a binary blob of up to 1048576 bytes.
        /// </summary>
        [Property(Type = "BinaryBlob", Length = 1048576)]
        public virtual byte[] Data { get { return m_AssemblyData; } set { m_AssemblyData = value; } }

        #region private instance variables

        private int m_Id;
        private string m_AssemblyName;
        private string m_AssemblyVersion;
        private byte[] m_AssemblyData;

        #endregion

        #region constructors & destructors

        public LibraryAssembly() { }
        public LibraryAssembly(String pAssemblyFilename)
        {
            if (pAssemblyFilename == null) throw new ArgumentNullException("aAssemblyFilename");
            var assemblyData = LoadRawAssembly(pAssemblyFilename);
            // Name and version come from the file's assembly metadata, while Data holds the bytes
            // read just before.
            var assemblyName = AssemblyName.GetAssemblyName(pAssemblyFilename);
            Name = assemblyName.Name;
            Version = assemblyName.Version.ToString();
            Data = assemblyData;
        }

        #endregion

        #region methods



        public static Assembly GetAssembly(String pAssemblyFilename)
        {
            var assemblyData = LoadRawAssembly(pAssemblyFilename);
            return Assembly.Load(assemblyData);
        }

        public static byte[] LoadRawAssembly(String pAssemblyFilename)
        {
            byte[] data = new byte[0];
            using (var f = File.OpenRead(pAssemblyFilename))
            {
                data = new byte[f.Length];
                int bytesReadTotal = 0;
                int bytesRead;
                // Read may return fewer bytes than requested, so the loop keeps asking for the
                // remainder at the current offset; a 10-byte file read as 6 then 4 bytes ends when
                // the next Read returns 0.
                while ((bytesRead = f.Read(data, bytesReadTotal, (int)f.Length - bytesReadTotal)) > 0)
                    bytesReadTotal += bytesRead;
            }
            return data;
        }

        /// <summary>
        /// Determines the complexety level of the classes of this assembly.
        /// Has to be used before accessing the Data property.
        /// </summary>
        public virtual void DetermineComplexityLevels(Dictionary<Type,int> pDict)
        {
            var assembly = Assembly.Load(Data);
            var satBaseTypes = new Type[] {
                                              typeof(ServerSentinel.Core.Sensors.Sensor),
                                              typeof(Conditions.Condition),
                                              typeof(ServerSentinel.Core.Actions.Action)
                                          };
            // Only exported types are scanned, and IsSubclassOf also matches indirect subclasses
            // but never the base type itself.
            var allTypes = assembly.GetExportedTypes();
            foreach (var satBaseType in satBaseTypes)
            {
                var complexety = 0;
                foreach (var t in allTypes) if (t.IsSubclassOf(satBaseType)) complexety++;
                // A base type already in the dictionary gets this assembly's count added, so
                // Sensor at 2 plus 3 new sensor subclasses becomes 5.
                if (!pDict.ContainsKey(satBaseType)) pDict.Add(satBaseType, complexety);
                else pDict[satBaseType] = pDict[satBaseType] + complexety;
            }
        }

        #endregion
    }
}
