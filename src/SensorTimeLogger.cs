/*
 * Records streaming sensor timestamps in the shared DataValidator singleton and asks it for loss
 * figures and log output. The first LogSensorTime call after construction or a reset replaces the
 * validator's time collection. CalculateLoss works from the accelerometer ODR.
 * PerformStartLoggingReset writes a configuration summary, so the next logging call starts a fresh
 * collection.
 */
using DataValidationUtility;
using SensorSerializerManager;
using System;
using System.Text;

namespace BMy42
{
    public class SensorTimeLogger
    {
        private readonly BMy42 _bmy4xy;
        /// <summary>
        /// True once a time collection has been started; PerformStartLoggingReset clears it.
        /// </summary>
        private bool _isStartedLogging = false;
        public SensorTimeLogger(BMy42 bmyObj)
        {
            _bmy4xy = bmyObj;
        }

        public void LogSensorTime(bool isFifo = false)
        {
            if (!DataValidator.Instance.IsLoggingEnabled)
            {
                return;
            }

            if (!_isStartedLogging)
            {
                _isStartedLogging = true;
                DataValidator.Instance.SensorTimeCollection = new System.Collections.Generic.List<SensorTimeData>();
            }
            // The time stays 0 unless the accelerometer reports valid data.
            double sensorTime = 0;
            if (_bmy4xy.SensorObject.ObjBmiAsic.StreamingAsic.Accel.AccelValidData)
            {
                sensorTime = _bmy4xy.SensorObject.ObjBmiAsic.StreamingAsic.SensorTime;
            }

            // Zero times are dropped, except for FIFO calls, which are logged even with a time of
            // 0.
            if (sensorTime != 0 || isFifo)
            {
                SensorTimeData sensorTimeData = new SensorTimeData
                {
                    SensorTime = sensorTime,
                    SensorType = SensorType.Streaming,
                    IsPrimary = true,
                    IsFifo = isFifo,
                    FifoSensorLoggedTime = DateTime.Now
                };

                DataValidator.Instance.AddSensorTime(sensorTimeData);
            }
        }
        public DataValidatorResponse CalculateLoss()
        {
            if (!DataValidator.Instance.IsLoggingEnabled)
            {
                return null;
            }
            return DataValidator.Instance.CalculateDataLossPercentage(_bmy4xy.AccelODR);
        }

        public void PerformStartLoggingReset()
        {
            // Runs only if logging started since the last reset, so repeated calls log once.
            if (_isStartedLogging)
            {
                _isStartedLogging = false;
                StringBuilder log = new StringBuilder();
                log.Append(String.Format("Range: {0}\n", _bmy4xy.AccelRange));
                log.Append(String.Format("Performance Mode: {0}\n", _bmy4xy.PerformanceMode));
                log.Append(String.Format("Interrupt Streaming:{0}",_bmy4xy.InterruptStreamingEnabled));
                DataValidator.Instance.LogDataValidationData(_bmy4xy.AccelODR, _bmy4xy.SensorName, log.ToString());
            }
        }
    }
}
