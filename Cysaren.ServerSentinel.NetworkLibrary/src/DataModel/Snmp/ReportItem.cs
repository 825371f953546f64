/*
 * Progress of a walk for the dialogs, written from its callers: the walk reports each step through
 * the BackgroundWorker it is given, with the message (a format taking the current OID) and the
 * progress value it was created with. Without a worker nothing is reported.
 */
using System.ComponentModel;
using System.Globalization;

namespace Cysaren.DataModel.Snmp
{
    public class ReportItem
    {
        public ReportItem()
        {
            Message = "{0}";
        }

        public ReportItem(BackgroundWorker pBackgroundWorker, int pProgress, string pMessage)
        {
            BackgroundWorker = pBackgroundWorker;
            Progress = pProgress;
            Message = pMessage;
        }

        public BackgroundWorker BackgroundWorker { get; set; }

        public int Progress { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Reports <see cref="Message"/> formatted with <paramref name="pState"/> through the worker.
        /// </summary>
        public void Report(string pState)
        {
            if (BackgroundWorker == null || !BackgroundWorker.WorkerReportsProgress)
                return;
            BackgroundWorker.ReportProgress(Progress, string.Format(CultureInfo.CurrentCulture, Message ?? "{0}", pState));
        }
    }
}
