using System;
using Cysaren.DataModel.Sensors;

namespace Cysaren.DataModel
{
  /// <summary>
  /// Passes data back from the ExecutionHelper class
  /// </summary>
  public class ExecHelperData
  {
      public const string DateTimeTypeName = "System.DateTime";

      /// <summary>Hidden-string table: zeroes (see README).</summary>
      internal static int[] ႭႠ = new int[271];

    #region Properties

    /// <summary>
    /// Sensor error output
    /// </summary>
    public String ErrorStream { get; set; }

    /// <summary>
    /// Sensor output
    /// </summary>
    public String OutputStream { get; set; }

    /// <summary>
    /// Holds the process result so that this can be checked
    /// by consumers
    /// </summary>
    public Int32 ExitCode { get; set; }

    /// <summary>
    /// Holds the status of the process
    /// </summary>
    public SensorStatus Result { get; set; }

    /// <summary>
    /// Holds the exception raised by the process
    /// </summary>
    public Exception Exception { get; set; }

    /// <summary>
    /// Holds the additional information of the process result
    /// </summary>
    public String ErrorMessage { get; set; }

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ExecHelperData" /> class.
    /// </summary>
    public ExecHelperData()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ExecHelperData"/> class.
    /// </summary>
    /// <param name="pOutputStream">Sensor output.</param>
    /// <param name="pErrorStream">Sensor error.</param>
    /// <param name="pExitCode">The exit code.</param>
    /// <param name="pResult">The result code.</param>
    /// <param name="pMessage">Additional information of the result.</param>
    public ExecHelperData(String pErrorStream, String pOutputStream, Int32 pExitCode, SensorStatus pResult, String pMessage, Exception pException)
    {
      this.ErrorStream = pErrorStream;
      this.OutputStream = pOutputStream;
      this.Result = pResult;
      this.ExitCode = pExitCode;
      this.Exception = pException;
      this.ErrorMessage = pMessage;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ExecHelperData"/> class.
    /// </summary>
    /// <param name="pOutputStream">Sensor output.</param>
    /// <param name="pErrorStream">Sensor error.</param>
    /// <param name="pExitCode">The exit code.</param>
    public ExecHelperData(String pErrorStream, String pOutputStream, Int32 pExitCode)
      : this(pErrorStream, pOutputStream, pExitCode, SensorStatus.OK, String.Empty, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ExecHelperData"/> class.
    /// </summary>
    /// <param name="pException">Exception to save.</param>
    public ExecHelperData(Exception pException)
      : this(String.Empty, String.Empty, -1, SensorStatus.ERROR, pException.Message, pException)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ExecHelperData"/> class.
    /// </summary>
    /// <param name="pException">Exception to save.</param>
    /// <param name="pResult">The result code.</param>
    public ExecHelperData(Exception pException, SensorStatus pResult)
      : this(String.Empty, String.Empty, -1, pResult, pException.Message, pException)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ExecHelperData"/> class.
    /// </summary>
    /// <param name="pMessage">Additional information of the result.</param>
    /// <param name="pResult">The result.</param>
    public ExecHelperData(String pMessage, SensorStatus pResult)
      : this(String.Empty, String.Empty, -1, pResult, pMessage, null)
    {
    }

    #endregion
  }
}
