using BSTBoard;
using BSTASICS;
using System;

namespace BMy42
{
    public class BmyUtility
    {

        public const string Bmi290Sensor = "BMI290";
        public const string EmptySettingsValue = "0";

        private static BmyUtility _instance;
        private BmyUtility()
        {
        }

        public static BmyUtility Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BmyUtility();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Extract the sub value of the given length starting at the given bit offset.
        /// </summary>
        /// <param name="offset">The bit offset of the sub value.</param>
        /// <param name="length">The bit length of the sub value.</param>
        /// <param name="value">The complete value.</param>
        /// <returns></returns>
        public ushort ExtractSubHexValueOffsetandLength(ushort offset, ushort length, ushort value)
        {
            // Shift right by offset bits.
            int valueLeftShifted = value >> offset;

            // Masking to return the sub hex value.
            // The & value is decided by the sub hex length.
            // Eg: A length of 10 bits will give us the & value of 1111111111
            int mskCodeValue = (1 << length) - 1;
            // Example: value 0xABCD, offset 4, length 8 gives 0xABC & 0xFF = 0xBC. Length 16 keeps
            // every remaining bit.
            ushort newValue = (ushort)(valueLeftShifted & mskCodeValue);

            return newValue;
        }

        /// <summary>
        /// Quaternion to euler
        /// </summary>
        /// <param name="qx">Quaternion X-axis</param>
        /// <param name="qy">Quaternion Y-axis</param>
        /// <param name="qz">Quaternion Z-axis</param>
        /// <param name="qw">Quaternion W-Axis</param>
        public Tuple<float, float, float> ConvertQuadToEuler(float qx, float qy, float qz, float qw)
        {
            // Calculate Euler angles
            float quaLKmag = (float)Math.Sqrt((qx * qx) + (qy * qy) + (qz * qz) + (qw * qw));

            // Normalising to unit length keeps the Asin argument within [-1, 1]. An all-zero
            // quaternion divides by zero here and yields NaN for every angle.
            qx = qx / quaLKmag;
            qy = qy / quaLKmag;
            qz = qz / quaLKmag;
            qw = qw / quaLKmag;

            // Calculate the Euler YAW angle
            float heading = (float)-(Math.Atan2(-2 * qx * qz + 2 * qw * qy, qz * qz - qy * qy - qx * qx + qw * qw));

            // Calculate the Euler PITCH angle
            float bank = (float)-(Math.Asin(2 * qy * qz + 2 * qw * qx));

            // Calculate the Euler ROLL angle.
            float attitude = (float)(Math.Atan2(-2 * qx * qy + 2 * qw * qz, qy * qy - qz * qz + qw * qw - qx * qx));

            // 57.2957... is 180/π, converting radians to degrees.
            attitude = -(float)(57.29577951308232 * attitude);

            // Wraps negative degrees into 0..360, so -90 becomes 270.
            attitude = (attitude < 0) ? attitude + 360 : attitude;

            bank = (float)(bank * 180 / Math.PI);

            heading = (float)(heading * 180 / Math.PI);

            // Item order is attitude, bank, heading; callers read the tuple by position.
            return new Tuple<float, float, float>(attitude, bank, heading);
            
        }
    }

}
