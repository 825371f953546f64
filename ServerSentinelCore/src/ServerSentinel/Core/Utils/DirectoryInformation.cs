/*
 * Carries one folder's sizes, counts and times across the WCF boundary as a data contract.
 * GetDirectoryInformation fills each member on its own and leaves a member at 0 or
 * DateTime.MinValue when the reported value does not parse.
 */
using System;
using System.Runtime.Serialization;

namespace Cysaren.ServerSentinel.Core.Utils
{
    /// <summary>
    /// The size and times of a directory that SpaceObServer reports (<see cref="ISpaceObServerHelper.GetDirectoryInformation"/>).
    /// </summary>
    [DataContract]
    public class DirectoryInformation
    {
        [DataMember]
        public long Size { get; set; }

        [DataMember]
        public long AllocatedSize { get; set; }

        [DataMember]
        public int FileCount { get; set; }

        [DataMember]
        public int FolderCount { get; set; }

        [DataMember]
        public DateTime CreationTime { get; set; }

        [DataMember]
        public DateTime LastAccessTime { get; set; }

        [DataMember]
        public DateTime LastWriteTime { get; set; }
    }
}
