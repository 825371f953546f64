/*
 * Carries the outcome of one migration stage to event handlers: which stage ran, the progress-list
 * state it ended in, and, when one is given, the exception behind that state.
 */
using System;
using Cysaren.ServerSentinel.DatabaseMigration.Controls;

namespace Cysaren.ServerSentinel.DatabaseMigration
{
    public class MigrationEventArgs :EventArgs
    {
        private readonly MigrationStage m_Stage;
        private readonly ProgressListItemStates m_Result;
        	
		public MigrationStage Stage
		{ 
			get { return m_Stage; } 
		}
		public ProgressListItemStates Result
		{ 
			get { return m_Result; } 
		}

        private readonly Exception m_Error;
        public Exception Error
        {
            get { return m_Error; }
        }

		/// <summary>
		/// Reads the number of MigrationStage values through reflection on every access.
		/// </summary>
		public static int Count
		{
			get { return Enum.GetValues(typeof (MigrationStage)).Length; }
		}

		public MigrationEventArgs(MigrationStage pStage, ProgressListItemStates pResult)
		{
			m_Stage = pStage;
			m_Result = pResult;
		}

        /// <summary>
        /// Error stays null when the two-argument constructor is used instead.
        /// </summary>
        public MigrationEventArgs(MigrationStage pStage, ProgressListItemStates pResult, Exception pException)
            : this(pStage, pResult)
		{
			m_Error = pException;
		}
    }
}
