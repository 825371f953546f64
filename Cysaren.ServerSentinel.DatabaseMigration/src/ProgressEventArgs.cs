/*
 * Carries progress as a current count out of a maximum, both writable after construction.
 */
using System;

namespace Cysaren.ServerSentinel.DatabaseMigration
{
	public class ProgressEventArgs : EventArgs
	{
		public int MaxCount
		{
			get;
			set;
        }

		public int CurrentCount
		{
			get;
			set;
        }

		public ProgressEventArgs(int pMax, int pCurrentCount)
		{
			MaxCount = pMax;
			CurrentCount = pCurrentCount;
        }
    }
}
