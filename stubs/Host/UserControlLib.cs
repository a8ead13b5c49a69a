// Stand-in for the host's BSTUserControlLib library (not available here): the plain user controls
// the plug-in uses (self-test evaluation, register cell, LED, numeric inputs), with the members it
// calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BSTUserControlLib
{
    /// <summary>
    /// Accelerometer self-test evaluation: compares the data read with positive and negative
    /// excitation against the thresholds it is given and gives a verdict per axis.
    /// </summary>
    public class UserControlSelfTest : UserControl
    {
        /// <summary>
        /// Accelerometer data of one excitation, per axis in LSB.
        /// </summary>
        public struct accelData
        {
            /// <summary>X axis.</summary>
            public double accelDataX;

            /// <summary>Y axis.</summary>
            public double accelDataY;

            /// <summary>Z axis.</summary>
            public double accelDataZ;
        }

        /// <summary>
        /// Self-test by axis difference: an axis passes when the difference between positive and
        /// negative excitation, converted to mg with the factor (mg per LSB), reaches its minimum
        /// difference less the tolerance percentage.
        /// </summary>
        /// <returns>the verdicts for X, Y and Z</returns>
        public List<string> DoSelfTest(accelData positive, accelData negative, byte percentage, short xAxisDifference, short yAxisDifference, short zAxisDifference, double factor)
        {
            double tolerance = 1.0 - percentage / 100.0;
            return new List<string>
            {
                Verdict("X", (positive.accelDataX - negative.accelDataX) * factor, d => d >= xAxisDifference * tolerance),
                Verdict("Y", (positive.accelDataY - negative.accelDataY) * factor, d => d >= yAxisDifference * tolerance),
                Verdict("Z", (positive.accelDataZ - negative.accelDataZ) * factor, d => d >= zAxisDifference * tolerance)
            };
        }

        /// <summary>
        /// Self-test by windows: an axis passes when its positive-excitation value (mg) lies in the
        /// positive window, its negative-excitation value in the negative window and their
        /// difference in the overall window. Each window is widened by the tolerance percentage.
        /// </summary>
        /// <param name="positive">data with positive excitation</param>
        /// <param name="negative">data with negative excitation</param>
        /// <param name="percentage">tolerance in percent</param>
        /// <param name="positiveWindow">bounds (mg) for the positive excitation, either order</param>
        /// <param name="negativeWindow">bounds (mg) for the negative excitation, either order</param>
        /// <param name="overallWindow">bounds (mg) for positive minus negative, either order</param>
        /// <param name="factor">mg per LSB</param>
        /// <returns>the verdicts for X, Y and Z</returns>
        public List<string> DoSelfTest(accelData positive, accelData negative, byte percentage, List<short> positiveWindow, List<short> negativeWindow, List<short> overallWindow, double factor)
        {
            bool AxisPasses(double positiveValue, double negativeValue)
            {
                double positiveMg = positiveValue * factor;
                double negativeMg = negativeValue * factor;
                return InWindow(positiveMg, positiveWindow, percentage)
                    && InWindow(negativeMg, negativeWindow, percentage)
                    && InWindow(positiveMg - negativeMg, overallWindow, percentage);
            }

            return new List<string>
            {
                Verdict("X", (positive.accelDataX - negative.accelDataX) * factor, d => AxisPasses(positive.accelDataX, negative.accelDataX)),
                Verdict("Y", (positive.accelDataY - negative.accelDataY) * factor, d => AxisPasses(positive.accelDataY, negative.accelDataY)),
                Verdict("Z", (positive.accelDataZ - negative.accelDataZ) * factor, d => AxisPasses(positive.accelDataZ, negative.accelDataZ))
            };
        }

        private static bool InWindow(double value, List<short> window, byte percentage)
        {
            double low = Math.Min(window[0], window[1]);
            double high = Math.Max(window[0], window[1]);
            double widen = (high - low) * percentage / 100.0;
            return value >= low - widen && value <= high + widen;
        }

        private static string Verdict(string axis, double differenceMg, Func<double, bool> passes)
        {
            return string.Format(CultureInfo.InvariantCulture, "Self Test {0}: {1} ({2:F1} mg)", axis, passes(differenceMg) ? "PASS" : "FAIL", differenceMg);
        }
    }

    /// <summary>
    /// One register cell of the binary view: address, eight bit check boxes and the value in hex.
    /// Changing a bit raises <see cref="UserControlEvent"/> with the address and the new value.
    /// </summary>
    public class MemoryMapByte : UserControl
    {
        /// <summary>
        /// Handler of a cell change: register address and new value.
        /// </summary>
        public delegate void CustomEventWithTwoArgs(byte address, byte memvalue);

        /// <summary>
        /// Raised when the user changes a bit.
        /// </summary>
        public event CustomEventWithTwoArgs UserControlEvent;

        private readonly Label _addressLabel = new Label();
        private readonly CheckBox[] _bits = new CheckBox[8];
        private readonly Label _valueLabel = new Label();
        private byte _memValue;
        private bool _updating;

        /// <summary>
        /// Creates the cell.
        /// </summary>
        public MemoryMapByte()
        {
            FlowLayoutPanel layout = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, Margin = Padding.Empty };
            _addressLabel.AutoSize = false;
            _addressLabel.Size = new Size(40, 20);
            _addressLabel.TextAlign = ContentAlignment.MiddleLeft;
            layout.Controls.Add(_addressLabel);
            for (int bit = 7; bit >= 0; bit--)
            {
                CheckBox box = new CheckBox { AutoSize = false, Size = new Size(18, 20), Margin = Padding.Empty, Tag = bit };
                box.CheckedChanged += Bit_CheckedChanged;
                _bits[bit] = box;
                layout.Controls.Add(box);
            }
            _valueLabel.AutoSize = false;
            _valueLabel.Size = new Size(36, 20);
            _valueLabel.TextAlign = ContentAlignment.MiddleLeft;
            layout.Controls.Add(_valueLabel);
            Controls.Add(layout);
            Size = new Size(230, 22);
            ShowValue();
        }

        /// <summary>
        /// Register address of the cell.
        /// </summary>
        public int Address { get; set; }

        /// <summary>
        /// Address text shown in the cell.
        /// </summary>
        public string AddressLabel
        {
            get { return _addressLabel.Text; }
            set { _addressLabel.Text = value; }
        }

        /// <summary>
        /// Register value shown in the cell.
        /// </summary>
        public byte MemValue
        {
            get { return _memValue; }
            set
            {
                _memValue = value;
                ShowValue();
            }
        }

        private void ShowValue()
        {
            _updating = true;
            for (int bit = 0; bit < 8; bit++)
            {
                _bits[bit].Checked = ((_memValue >> bit) & 1) == 1;
            }
            _valueLabel.Text = _memValue.ToString("X2", CultureInfo.InvariantCulture) + "h";
            _updating = false;
        }

        private void Bit_CheckedChanged(object sender, EventArgs e)
        {
            if (_updating)
            {
                return;
            }
            int bit = (int)((CheckBox)sender).Tag;
            _memValue = ((CheckBox)sender).Checked ? (byte)(_memValue | (1 << bit)) : (byte)(_memValue & ~(1 << bit));
            _valueLabel.Text = _memValue.ToString("X2", CultureInfo.InvariantCulture) + "h";
            UserControlEvent?.Invoke((byte)Address, _memValue);
        }
    }

    /// <summary>
    /// A status LED with its text: red when on, grey when off.
    /// </summary>
    public class LedControl : UserControl
    {
        private readonly Label _led = new Label();
        private readonly Label _text = new Label();
        private bool _ledState;

        /// <summary>
        /// Creates the LED.
        /// </summary>
        public LedControl()
        {
            _led.AutoSize = false;
            _led.Size = new Size(14, 14);
            _led.Location = new Point(2, 3);
            _led.BorderStyle = BorderStyle.FixedSingle;
            _text.AutoSize = true;
            _text.Location = new Point(20, 3);
            Controls.Add(_led);
            Controls.Add(_text);
            ShowState();
        }

        /// <summary>
        /// LED on (true) or off.
        /// </summary>
        public bool LedState
        {
            get { return _ledState; }
            set
            {
                _ledState = value;
                ShowState();
            }
        }

        /// <summary>
        /// Text beside the LED.
        /// </summary>
        public string LedText
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }

        private void ShowState()
        {
            _led.BackColor = _ledState ? Color.Red : Color.Gainsboro;
        }
    }

    /// <summary>
    /// The host's numeric up/down box.
    /// </summary>
    public class CustomNumUpdown : NumericUpDown
    {
    }

    /// <summary>
    /// A text box holding a number, limited to <see cref="MaximumValue"/>.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        /// <summary>
        /// Largest value the box accepts; a larger value is set to this.
        /// </summary>
        public double MaximumValue { get; set; } = double.MaxValue;

        /// <summary>
        /// The number in the box (0 when the text is not a number).
        /// </summary>
        public double DoubleValue
        {
            get
            {
                double value;
                return double.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
            }
            set
            {
                Text = Math.Min(value, MaximumValue).ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Accepts digits, one decimal point and control keys only.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && !(e.KeyChar == '.' && !Text.Contains(".")))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Limits an entered value to <see cref="MaximumValue"/> when the box is left.
        /// </summary>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            if (DoubleValue > MaximumValue)
            {
                DoubleValue = MaximumValue;
            }
            base.OnValidating(e);
        }
    }
}
