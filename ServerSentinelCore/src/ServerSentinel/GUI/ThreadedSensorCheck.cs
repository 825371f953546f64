/*
 * Runs one sensor check on a background thread against a copy of a model sensor and reports the
 * result on the UI thread. The constructor clones the sensor and prepares a named MTA thread;
 * Start hands the clone to it. The worker resets and executes the clone, then, if the control is
 * visible, marshals the data through BeginInvoke to ShowSensorDataResult, which stores it on the
 * model sensor and raises CheckPerformed.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using log4net;

namespace Cysaren.ServerSentinel.GUI
{
    public class ThreadedSensorCheck
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(ThreadedSensorCheck));
        private readonly Control m_Control;
        private readonly Thread m_CheckThread;
        /// <summary>
        /// The model sensor receives the new data only once the check completes, and is set to null
        /// afterwards.
        /// </summary>
        private Sensor m_SensorInModel;
        /// <summary>
        /// Working copy executed by the thread; stays null when the sensor type lacks a
        /// parameterless constructor.
        /// </summary>
        private Sensor m_Sensor;

        private ThreadCheckResultBehaviour m_ThreadCheckResultBehaviour;
        public ThreadCheckResultBehaviour ThreadCheckResultBehaviour
        {
            get { return m_ThreadCheckResultBehaviour; }
        }

        private bool m_IsCancelled;
        public bool IsCancelled
        {
            get { return m_IsCancelled; }
            set
            {
                m_IsCancelled = value;
                // Forwarded to the copy so a check already running can observe cancellation;
                // before a copy exists only the local flag changes.
                if (m_Sensor != null)
                    m_Sensor.IsCancelled = value;
            }
        }

        /// <summary>
        /// Helper to invoke ShowSensorDataResult from another thread / control.
        /// </summary>
        private delegate void ShowResult(SensorData pSensorData,
                                         ConditionEvaluationException pConditionEvaluationException);
        public event EventHandler<ThreadedEventArgs> CheckPerformed;

        public ThreadedSensorCheck(Control pControl,
                                   Sensor pSensor,
                                   ThreadCheckResultBehaviour pThreadCheckResultBehaviour)
        {
            if (pControl == null) throw new ArgumentNullException(Resources.ArgNameControl);
            if (pSensor == null) throw new ArgumentNullException(Resources.ArgNameSensor);

            m_Control = pControl;
            m_ThreadCheckResultBehaviour = pThreadCheckResultBehaviour;

            if (m_CheckThread != null)
            {
                if (!m_CheckThread.Join(300))
                    logger.InfoFormat(Resources.MessageThreadTimeOut, m_CheckThread.Name);
            }
            m_CheckThread = new Thread(ThreadedExecuteSensorCheck);
            m_CheckThread.Name = Resources.ThreadNameSensorCheck + pSensor.Name;
            m_CheckThread.TrySetApartmentState(ApartmentState.MTA);

            m_SensorInModel = pSensor;
            Type pSensorType = pSensor.GetType();
            ConstructorInfo pCtorType = pSensorType.GetConstructor(Type.EmptyTypes);
            // Without a parameterless constructor no copy can be made; the user is told and
            // m_Sensor stays null, which makes Start do nothing.
            if (pCtorType == null)
            {
                MessageBox.Show(
                    Resources.ThreadedSensorCheck_CannotCheckHeader,
                    Resources.ThreadedSensorCheck_CannotCheckMessage);
                return;
            }
            m_Sensor = pCtorType.Invoke(new object[] { }) as Sensor;
            // Copying into a fresh instance keeps the run from changing the model sensor; the Id
            // is then assigned explicitly.
            pSensor.CopyTo(m_Sensor);
            m_Sensor.Id = pSensor.Id;
        }

        public void Start()
        {
            if (m_Sensor == null)
                return;
            // A Thread can be started only once, so each instance runs a single check.
            m_CheckThread.Start(m_Sensor);
        }

        private void ThreadedExecuteSensorCheck(object pSensorObject)
        {
            try
            {
                Sensor lSensor =
                    pSensorObject as Sensor;
                if (lSensor == null)
                {
                    throw new ArgumentException(
                        Resources.ThreadedSensorCheck_ExpectedOfTypeSensor,
                        Resources.ArgNameSensorObject);
                }
                // Old data is cleared before Execute(true) so SensorData afterwards holds only
                // this run's result.
                lSensor.ResetSensorData();
                SensorData lSensorData = null;
                ConditionEvaluationException lCondition = null;
                lSensor.Execute(true);
                lSensorData = lSensor.SensorData;

                // Callback for Control.BeginInvoke
                var uiCheckResultCallBack = new ShowResult(ShowSensorDataResult);

                // BeginInvoke does not wait, so the worker ends while the UI thread applies the
                // result; a hidden control drops the result and no event is raised.
                if (m_Control != null && m_Control.Visible)
                {
                    m_Control.BeginInvoke(uiCheckResultCallBack, new object[] { lSensorData, lCondition });
                }
            }
            catch (Exception e)
            {
                // Failures are logged and shown from the worker thread, and CheckPerformed is not
                // raised.
                logger.Error(Resources.ThreadedSensorCheck_ErrorOccurredDuringSensorCheck, e);
                MessageBox.Show(
                    Resources.ThreadedSensorCheck_ErrorOccurredDuringSensorCheck.FormatString(e.Message),
                    String.Empty,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void ShowSensorDataResult(SensorData pSensorData,
                                          ConditionEvaluationException pConditionEvaluationException)
        {
            // Runs on the UI thread; the event also carries the behaviour passed to the
            // constructor.
            m_SensorInModel.SensorData = pSensorData;
            m_SensorInModel = null;

            if (CheckPerformed != null)
            {
                CheckPerformed(this, new ThreadedEventArgs(pSensorData, pConditionEvaluationException, this.ThreadCheckResultBehaviour));
            }
        }

        private void OnTestSensorBeforeCondition(object pSensor, ConditionEventArgs pArgs)
        {
            pArgs.AlwaysEvaluate = true;
        }

        private void OnTestSensorAfterCheck(object pSender, CheckEventArgs pArgs)
        {
            pArgs.PersistResult = false;
        }
    }
}
