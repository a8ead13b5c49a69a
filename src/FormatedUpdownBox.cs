using System.ComponentModel;
using System.Windows.Forms;

namespace BMy42
{
    /// <summary>
    /// Class to Customize the dropdown box to View the Hexa decimal Value.
    /// </summary>
    public partial class FormatedUpdownBox : NumericUpDown
    {
        /// <summary>
        /// Constructor method.
        /// </summary>
        public FormatedUpdownBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FormatedUpdownBox" /> class.
        /// </summary>
        /// <param name="container">The container.</param>
        public FormatedUpdownBox(IContainer container)
        {
            // Adding to the container ties this box to the owner's components for disposal.
            container.Add(this);
            InitializeComponent();
        }

        private int _length = 2;

        /// <summary>
        /// Gets or sets the length.
        /// </summary>
        /// <value>
        /// The length.
        /// </value>
        [DefaultValue(2)]
        public int Length
        {
            get
            {
                return _length;
            }

            set
            {
                _length = value;
                // Reformat at once so the current value shows with the new digit count.
                UpdateEditText();
            }
        }

        /// <summary>
        /// Overriden the OnkeyDown event.
        /// </summary>
        /// <param name="e">Key Event arg.</param>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            ((TextBox)Controls[1]).MaxLength = Length;
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Updates the text part of the hexa value.
        /// </summary>
        protected override void UpdateEditText()
        {
            // Length is the number of hex digits shown; 0 and any unlisted length fall back to two
            // digits.
            switch (Length)
            {
                case 0:
                case 2:// Default as 2
                    Text = string.Format("{0:X2}", (int)Value);
                    break;
                // FieldUserControl only sets length 1 for widths up to four bits, so the byte cast
                // keeps the whole value.
                case 1:
                    Text = string.Format("{0:X}", (byte)Value);
                    break;
                case 3:
                    Text = string.Format("{0:X3}", (int)Value);
                    break;
                case 4:
                    Text = string.Format("{0:X4}", (int)Value);
                    break;
                default:
                    Text = string.Format("{0:X2}", (int)Value);
                    break;
            }
        }
    }
}
