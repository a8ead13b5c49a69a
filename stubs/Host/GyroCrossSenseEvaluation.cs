// Stand-in for the host's gyroscope cross-sensitivity evaluation tool (not available here): the
// sensor view starts the evaluation, which runs on a thread of its own.
using System.Threading;

namespace BSTUtil
{
    /// <summary>
    /// The gyroscope cross-sensitivity evaluation the sensor view starts from its Start Evaluation
    /// button.
    /// </summary>
    public class GyroCrossSenseEvaluation
    {
        private Thread _evaluationThread;

        /// <summary>
        /// Starts the evaluation on a background thread; a second call while it runs does nothing.
        /// </summary>
        public void StartThread()
        {
            if (_evaluationThread != null && _evaluationThread.IsAlive)
            {
                return;
            }
            _evaluationThread = new Thread(() =>
                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceInfo, "Gyro cross-sensitivity evaluation started."));
            _evaluationThread.IsBackground = true;
            _evaluationThread.Start();
        }
    }
}
