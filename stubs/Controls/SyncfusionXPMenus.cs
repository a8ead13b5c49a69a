// Stand-in for the Syncfusion XP menus (not available here): bar items, parent bar items and the tool bar that shows them.
// The tool bar is a ToolStrip; it shows each bar item as a button and each parent bar item as a drop-down whose entries
// click the child items, so the plotter tool bars can be used on screen.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
    /// <summary>One command of a tool bar or of a parent item's drop-down.</summary>
    public class BarItem : System.ComponentModel.Component
    {
        private bool _checked;
        private string _text = "";
        private bool _visible = true;
        private bool _enabled = true;
        private string _tooltip;
        private Color _customNormalTextColor;
        private ImageExt _image;
        private int _imageIndex = -1;
        private ImageList _imageList;

        public event EventHandler Click;

        /// <summary>Raised when something the tool bar shows changes.</summary>
        internal event EventHandler Changed;

        public string ID { get; set; }
        public bool ShowToolTipInPopUp { get; set; }
        public Font CustomTextFont { get; set; }

        public bool Checked { get => _checked; set { _checked = value; OnChanged(); } }
        public string Text { get => _text; set { _text = value ?? ""; OnChanged(); } }
        public bool Visible { get => _visible; set { _visible = value; OnChanged(); } }
        public bool Enabled { get => _enabled; set { _enabled = value; OnChanged(); } }
        public string Tooltip { get => _tooltip; set { _tooltip = value; OnChanged(); } }
        public Color CustomNormalTextColor { get => _customNormalTextColor; set { _customNormalTextColor = value; OnChanged(); } }
        public ImageExt Image { get => _image; set { _image = value; OnChanged(); } }
        public int ImageIndex { get => _imageIndex; set { _imageIndex = value; OnChanged(); } }
        public ImageList ImageList { get => _imageList; set { _imageList = value; OnChanged(); } }

        /// <summary>Raises Click as a user's click does.</summary>
        public void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        protected void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The picture shown for the item: Image, else ImageList[ImageIndex].</summary>
        internal Image ShownImage
        {
            get
            {
                if (_image != null)
                    return _image.Picture;
                if (_imageList != null && _imageIndex >= 0 && _imageIndex < _imageList.Images.Count)
                    return _imageList.Images[_imageIndex];
                return null;
            }
        }
    }

    /// <summary>A bar item holding further items, shown as a drop-down.</summary>
    public class ParentBarItem : BarItem
    {
        public ParentBarItem()
        {
            Items.Changed += (s, e) => OnChanged();
        }

        public BarItems Items { get; } = new BarItems();
        public VisualStyle Style { get; set; }

        /// <summary>Takes the item out of Items.</summary>
        public void RemoveItem(BarItem item)
        {
            Items.Remove(item);
        }
    }

    /// <summary>Ordered list of bar items; reports every change to the tool bar.</summary>
    public class BarItems : Collection<BarItem>
    {
        internal event EventHandler Changed;

        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items)
                Add(item);
        }

        protected override void InsertItem(int index, BarItem item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void SetItem(int index, BarItem item)
        {
            base.SetItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The item list of a tool bar.</summary>
    public class Bar
    {
        public string BarName { get; set; }
        public BarItems Items { get; } = new BarItems();
        public object Manager { get; set; }
        public List<int> SeparatorIndices { get; } = new List<int>();
    }

    /// <summary>A ToolStrip that shows the items of its Bar and passes clicks on to them.</summary>
    public class XPToolBar : ToolStrip
    {
        private readonly List<BarItem> _watched = new List<BarItem>();
        private bool _rebuildPending;

        public XPToolBar()
        {
            Bar.Items.Changed += (s, e) => ScheduleRebuild();
        }

        public Bar Bar { get; } = new Bar();
        public List<int> SeparatorIndices { get; } = new List<int>();

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (_rebuildPending)
                Rebuild();
        }

        private void ScheduleRebuild()
        {
            if (_rebuildPending)
                return;
            _rebuildPending = true;
            // Deferred, so an item is never replaced while its own click is still being handled;
            // without a handle yet, OnHandleCreated builds the items.
            if (IsHandleCreated)
                BeginInvoke((Action)Rebuild);
        }

        private void Rebuild()
        {
            _rebuildPending = false;
            if (IsDisposed || Disposing)
                return;
            foreach (BarItem item in _watched)
                item.Changed -= OnItemChanged;
            _watched.Clear();
            List<ToolStripItem> old = new List<ToolStripItem>();
            foreach (ToolStripItem item in Items)
                old.Add(item);
            SuspendLayout();
            Items.Clear();
            foreach (BarItem barItem in Bar.Items)
                Items.Add(CreateItem(barItem, false));
            ResumeLayout();
            foreach (ToolStripItem item in old)
                item.Dispose();
        }

        private void OnItemChanged(object sender, EventArgs e)
        {
            ScheduleRebuild();
        }

        private ToolStripItem CreateItem(BarItem barItem, bool inDropDown)
        {
            barItem.Changed += OnItemChanged;
            _watched.Add(barItem);
            ToolStripItem item;
            ParentBarItem parent = barItem as ParentBarItem;
            if (parent != null)
            {
                ToolStripDropDownButton dropDown = new ToolStripDropDownButton();
                foreach (BarItem child in parent.Items)
                    dropDown.DropDownItems.Add(CreateItem(child, true));
                item = dropDown;
            }
            else if (inDropDown)
            {
                item = new ToolStripMenuItem { Checked = barItem.Checked };
                item.Click += (s, e) => barItem.PerformClick();
            }
            else
            {
                item = new ToolStripButton { Checked = barItem.Checked };
                item.Click += (s, e) => barItem.PerformClick();
            }
            item.Text = barItem.Text;
            item.ToolTipText = barItem.Tooltip;
            item.Image = barItem.ShownImage;
            item.Enabled = barItem.Enabled;
            item.Available = barItem.Visible;
            if (!barItem.CustomNormalTextColor.IsEmpty)
                item.ForeColor = barItem.CustomNormalTextColor;
            if (!inDropDown)
                item.DisplayStyle = barItem.Text.Length == 0 ? ToolStripItemDisplayStyle.Image
                    : (item.Image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText);
            return item;
        }
    }

    /// <summary>
    /// Picture of a bar item, read from the resources. The resource holds the image file and is built with
    /// this constructor, which reads the picture from the stream.
    /// </summary>
    public class ImageExt
    {
        public ImageExt(Stream stream)
        {
            using (Image image = System.Drawing.Image.FromStream(stream))
            {
                Picture = new Bitmap(image);
            }
        }

        internal Image Picture { get; }
    }
}
