using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Core.UI;

namespace XV.UI
{
    /// <summary>
    /// One row of the user-defined features list (UserDefinedFeature): feature text, count, amount, the row total
    /// (count times amount) and the Add/Remove link. Written from UserDefinedFeature, its one user; its layout follows
    /// the sample row UserDefinedFeature shows before the first item is added.
    /// </summary>
    public class UserDefinedFeatureItem : UserControl
    {
        private const int LABELS_HEIGHT = 16;

        private readonly Label _lblFeatureHeader = new Label();
        private readonly Label _lblCountHeader = new Label();
        private readonly Label _lblAmountHeader = new Label();
        private readonly Label _lblTotalHeader = new Label();
        private readonly TextBox _txtFeature = new TextBox();
        private readonly TextBox _txtCount = new TextBox();
        private readonly NumericUpDown _upDownAmount = new NumericUpDown();
        private readonly Label _lblTotal = new Label();
        private readonly LinkLabel _lblAddRemove = new LinkLabel();
        private bool _labelsVisible = true;

        /// <summary>The Add/Remove link was clicked.</summary>
        public event UserDefinedFeatureAddRemoveClickedEventHandler UserDefinedFeatureAddRemoveClicked;

        /// <summary>The feature, count or amount was changed.</summary>
        public event UserDefinedFeatureItemChangedEventHandler UserDefinedFeatureItemChanged;

        public UserDefinedFeatureItem()
        {
            Font headerFont = new Font("Tahoma", 8.25F, FontStyle.Bold);
            // The texts of UserDefinedFeature's sample row, replaced from the language table below as there.
            SetUp(_lblFeatureHeader, "Feature", 4, 48, headerFont);
            SetUp(_lblCountHeader, "Count", 164, 40, headerFont);
            SetUp(_lblAmountHeader, "Amount", 220, 54, headerFont);
            SetUp(_lblTotalHeader, "Total", 340, 38, headerFont);

            _txtFeature.Size = new Size(152, 20);
            _txtCount.Size = new Size(42, 20);
            _upDownAmount.Size = new Size(112, 20);
            _upDownAmount.DecimalPlaces = 2;
            _upDownAmount.Maximum = 99999999.99m;
            _lblTotal.Size = new Size(128, 16);
            _lblAddRemove.Size = new Size(48, 16);
            _lblAddRemove.Text = "Add";

            _txtFeature.TextChanged += OnItemChanged;
            _txtCount.TextChanged += OnItemChanged;
            _upDownAmount.ValueChanged += OnItemChanged;
            _lblAddRemove.LinkClicked += (s, e) =>
            {
                var handler = UserDefinedFeatureAddRemoveClicked;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            };

            Controls.AddRange(new Control[] { _lblFeatureHeader, _lblCountHeader, _lblAmountHeader, _lblTotalHeader,
                _txtFeature, _txtCount, _upDownAmount, _lblTotal, _lblAddRemove });
            Size = new Size(528, 40);
            LayOut();

            // Replace words from the language table
            LanguageReplacer.Replace(this);
        }

        /// <summary>The tag the row was loaded under.</summary>
        public string Key { get; set; }

        public string Feature
        {
            get { return _txtFeature.Text; }
            set { _txtFeature.Text = value ?? string.Empty; }
        }

        /// <summary>The count as typed (UserDefinedFeature parses it; empty or not a number counts as 0).</summary>
        public string Count
        {
            get { return _txtCount.Text; }
            set { _txtCount.Text = value ?? string.Empty; }
        }

        public double Amount
        {
            get { return (double)_upDownAmount.Value; }
            set { _upDownAmount.Value = Math.Max(_upDownAmount.Minimum, Math.Min(_upDownAmount.Maximum, (decimal)value)); }
        }

        /// <summary>Whether the amount may be below zero.</summary>
        public bool AllowNegativeValue
        {
            get { return _upDownAmount.Minimum < 0; }
            set { _upDownAmount.Minimum = value ? -_upDownAmount.Maximum : 0; }
        }

        /// <summary>The first row of the list: its link adds a row, the others' remove theirs.</summary>
        public bool IsAddItem { get; set; }

        public string AddRemoveText
        {
            get { return _lblAddRemove.Text; }
            set { _lblAddRemove.Text = value; }
        }

        /// <summary>Whether the column headers show above the row (only the first row has them).</summary>
        public bool LabelsVisible
        {
            get { return _labelsVisible; }
            set { _labelsVisible = value; LayOut(); }
        }

        public void SetEnabled(bool enabled)
        {
            _txtFeature.Enabled = _txtCount.Enabled = _upDownAmount.Enabled = _lblAddRemove.Enabled = enabled;
        }

        private static void SetUp(Label label, string text, int left, int width, Font font)
        {
            label.Text = text;
            label.Font = font;
            label.Location = new Point(left, 0);
            label.Size = new Size(width, LABELS_HEIGHT);
        }

        private void LayOut()
        {
            int top = _labelsVisible ? LABELS_HEIGHT : 4;
            foreach (Label header in new[] { _lblFeatureHeader, _lblCountHeader, _lblAmountHeader, _lblTotalHeader })
                header.Visible = _labelsVisible;
            _txtFeature.Location = new Point(4, top);
            _txtCount.Location = new Point(164, top);
            _upDownAmount.Location = new Point(220, top);
            _lblTotal.Location = new Point(344, top + 2);
            _lblAddRemove.Location = new Point(480, top + 2);
        }

        private void OnItemChanged(object sender, EventArgs e)
        {
            int count;
            int.TryParse(_txtCount.Text, out count);
            _lblTotal.Text = (count * _upDownAmount.Value).ToString("N2", CultureInfo.CurrentCulture);

            var handler = UserDefinedFeatureItemChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
