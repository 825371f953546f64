using Cysaren.ErrorReporting.Contracts;

namespace Cysaren.ErrorReporting
{
    /// <summary>
    /// View model of the error report window: the views bind to the details of the reported exception.
    /// </summary>
    public class ErrorReportViewModel
    {
        public ErrorReportViewModel(ExceptionDetail pExceptionDetail)
        {
            ExceptionDetail = pExceptionDetail;
        }

        /// <summary>
        /// The details of the reported exception, as ErrorReport.CreateReport gives them.
        /// </summary>
        public ExceptionDetail ExceptionDetail { get; private set; }
    }
}
