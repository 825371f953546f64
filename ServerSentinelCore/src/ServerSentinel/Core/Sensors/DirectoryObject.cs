/*
 * Holds the results of scanning a directory: total size, folder and file counts, and whether
 * access was denied somewhere. Each value is a plain property read and set by callers.
 */
namespace Cysaren.ServerSentinel.Core.Sensors
{
    public class DirectoryObject
    {
        private long m_Size;
        public long Size 
		{
			get{
				return m_Size;
			}
			set{
				m_Size = value;
			}
		}
        private int m_FolderCount;
        public int FolderCount 
		{
			get{
				return m_FolderCount;
			}
			set{
				m_FolderCount = value;
			}
		}
        private int m_FileCount;
        public int FileCount 
		{
			get{
				return m_FileCount;
			}
			set{
				m_FileCount = value;
			}
		}
		/// <summary>
		/// Starts false and stays so unless a caller sets it.
		/// </summary>
		private bool m_UnauthorizedAccessExceptionOccured = false;
		public bool UnauthorizedAccessExceptionOccured 
		{
			get{
				return m_UnauthorizedAccessExceptionOccured;
			}
			set{
				m_UnauthorizedAccessExceptionOccured = value;
			}
		}

       
	}
    
}
