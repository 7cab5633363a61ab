/*
 * Lays out one item's description, price attributes, remove and replace prices, unit price,
 * quantity, unit and total in borderless text boxes, with labels for the captions and the +, = and
 * x signs. The value boxes are public, read-only and outside the tab order. The control itself
 * keeps only the TransferItemDoc and EDPL given through write-only properties. Pressing the i
 * button builds a model from those two, wraps it in a presenter and hands that to a new
 * EstimateItemInfoDialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Core.UI;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;
using Ixrerio.MP.EWD;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
	public class ItemInfo : System.Windows.Forms.UserControl
	{
        // Variables
        private TransferItemDoc _trItem;
        private EDPL _edpl;
        private System.Windows.Forms.Label _descLabel;
        public System.Windows.Forms.TextBox _descText;
        public System.Windows.Forms.TextBox _priceAttrText;
        private System.Windows.Forms.Label _priceAttrLabel;
		public System.Windows.Forms.Label _removePriceLabel;
        public System.Windows.Forms.Label _replacePriceLabel;
        private System.Windows.Forms.Label _unitPriceLabel;
        public System.Windows.Forms.TextBox _removePriceText;
        public System.Windows.Forms.TextBox _replacePriceText;
        public System.Windows.Forms.TextBox _unitPriceText;
		public System.Windows.Forms.Label _plusLabel;
        private System.Windows.Forms.Label _equals1Label;
        private System.Windows.Forms.Label _timesLabel;
        public System.Windows.Forms.TextBox _qtyText;
        public System.Windows.Forms.TextBox _unitText;
        private System.Windows.Forms.Button iButton;
        private System.Windows.Forms.Label _equals2Label;
        public System.Windows.Forms.TextBox _itemTotalText;
	    private System.ComponentModel.Container components = null;

		public ItemInfo()
		{
			InitializeComponent();

            // LanguageReplacer.Replace runs after InitializeComponent, so it sees the designer's
            // label texts.
            LanguageReplacer.Replace(this);
		}

		// Methods
        #region Properties

        public TransferItemDoc TrItem
        {
            // Write-only, like EDPL below; the value is read only when the i button is clicked, so
            // it must be set before that.
            set { _trItem = value; }
        }

        public EDPL EDPL
        {
            set { _edpl = value; }
        }

        #endregion
        
 		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._descLabel = new System.Windows.Forms.Label();
            this._descText = new System.Windows.Forms.TextBox();
            this._priceAttrText = new System.Windows.Forms.TextBox();
            this._priceAttrLabel = new System.Windows.Forms.Label();
            this._removePriceLabel = new System.Windows.Forms.Label();
            this._replacePriceLabel = new System.Windows.Forms.Label();
            this._unitPriceLabel = new System.Windows.Forms.Label();
            this._removePriceText = new System.Windows.Forms.TextBox();
            this._replacePriceText = new System.Windows.Forms.TextBox();
            this._unitPriceText = new System.Windows.Forms.TextBox();
            this._plusLabel = new System.Windows.Forms.Label();
            this._equals1Label = new System.Windows.Forms.Label();
            this._timesLabel = new System.Windows.Forms.Label();
            this._qtyText = new System.Windows.Forms.TextBox();
            this._unitText = new System.Windows.Forms.TextBox();
            this._equals2Label = new System.Windows.Forms.Label();
            this._itemTotalText = new System.Windows.Forms.TextBox();
            this.iButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _descLabel
            // 
            this._descLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._descLabel.Location = new System.Drawing.Point(0, 0);
            this._descLabel.Name = "_descLabel";
            this._descLabel.Size = new System.Drawing.Size(64, 16);
            this._descLabel.TabIndex = 0;
            this._descLabel.Text = "Description:";
            // 
            // _descText
            // 
            this._descText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._descText.Location = new System.Drawing.Point(72, 1);
            this._descText.Name = "_descText";
            this._descText.ReadOnly = true;
            this._descText.Size = new System.Drawing.Size(352, 13);
            this._descText.TabIndex = 1;
            this._descText.TabStop = false;
            this._descText.WordWrap = false;
            // 
            // _priceAttrText
            // 
            this._priceAttrText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._priceAttrText.Location = new System.Drawing.Point(123, 24);
            this._priceAttrText.Name = "_priceAttrText";
            this._priceAttrText.ReadOnly = true;
            this._priceAttrText.Size = new System.Drawing.Size(309, 13);
            this._priceAttrText.TabIndex = 3;
            this._priceAttrText.TabStop = false;
            this._priceAttrText.WordWrap = false;
            // 
            // _priceAttrLabel
            // 
            this._priceAttrLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._priceAttrLabel.Location = new System.Drawing.Point(0, 24);
            this._priceAttrLabel.Name = "_priceAttrLabel";
            this._priceAttrLabel.Size = new System.Drawing.Size(117, 16);
            this._priceAttrLabel.TabIndex = 2;
            this._priceAttrLabel.Text = "Price Attributes:";
            // 
            // _removePriceLabel
            // 
            this._removePriceLabel.Location = new System.Drawing.Point(0, 48);
            this._removePriceLabel.Name = "_removePriceLabel";
            this._removePriceLabel.Size = new System.Drawing.Size(122, 16);
            this._removePriceLabel.TabIndex = 4;
            this._removePriceLabel.Text = "Remove Price:";
            // 
            // _replacePriceLabel
            // 
            this._replacePriceLabel.Location = new System.Drawing.Point(128, 48);
            this._replacePriceLabel.Name = "_replacePriceLabel";
            this._replacePriceLabel.Size = new System.Drawing.Size(130, 16);
            this._replacePriceLabel.TabIndex = 5;
            this._replacePriceLabel.Text = "Replace Price:";
            // 
            // _unitPriceLabel
            // 
            this._unitPriceLabel.Location = new System.Drawing.Point(264, 48);
            this._unitPriceLabel.Name = "_unitPriceLabel";
            this._unitPriceLabel.Size = new System.Drawing.Size(100, 16);
            this._unitPriceLabel.TabIndex = 6;
            this._unitPriceLabel.Text = "Unit Price:";
            // 
            // _removePriceText
            // 
            this._removePriceText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._removePriceText.Location = new System.Drawing.Point(8, 69);
            this._removePriceText.Name = "_removePriceText";
            this._removePriceText.ReadOnly = true;
            this._removePriceText.Size = new System.Drawing.Size(72, 13);
            this._removePriceText.TabIndex = 7;
            this._removePriceText.TabStop = false;
            this._removePriceText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._removePriceText.WordWrap = false;
            // 
            // _replacePriceText
            // 
            this._replacePriceText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._replacePriceText.Location = new System.Drawing.Point(128, 69);
            this._replacePriceText.Name = "_replacePriceText";
            this._replacePriceText.ReadOnly = true;
            this._replacePriceText.Size = new System.Drawing.Size(72, 13);
            this._replacePriceText.TabIndex = 8;
            this._replacePriceText.TabStop = false;
            this._replacePriceText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._replacePriceText.WordWrap = false;
            // 
            // _unitPriceText
            // 
            this._unitPriceText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._unitPriceText.Location = new System.Drawing.Point(272, 69);
            this._unitPriceText.Name = "_unitPriceText";
            this._unitPriceText.ReadOnly = true;
            this._unitPriceText.Size = new System.Drawing.Size(72, 13);
            this._unitPriceText.TabIndex = 9;
            this._unitPriceText.TabStop = false;
            this._unitPriceText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._unitPriceText.WordWrap = false;
            // 
            // _plusLabel
            // 
            this._plusLabel.Location = new System.Drawing.Point(88, 69);
            this._plusLabel.Name = "_plusLabel";
            this._plusLabel.Size = new System.Drawing.Size(24, 16);
            this._plusLabel.TabIndex = 10;
            this._plusLabel.Text = "+";
            // 
            // _equals1Label
            // 
            this._equals1Label.Location = new System.Drawing.Point(216, 69);
            this._equals1Label.Name = "_equals1Label";
            this._equals1Label.Size = new System.Drawing.Size(24, 16);
            this._equals1Label.TabIndex = 11;
            this._equals1Label.Text = "=";
            // 
            // _timesLabel
            // 
            this._timesLabel.Location = new System.Drawing.Point(120, 104);
            this._timesLabel.Name = "_timesLabel";
            this._timesLabel.Size = new System.Drawing.Size(16, 16);
            this._timesLabel.TabIndex = 12;
            this._timesLabel.Text = "x";
            // 
            // _qtyText
            // 
            this._qtyText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._qtyText.Location = new System.Drawing.Point(144, 104);
            this._qtyText.Name = "_qtyText";
            this._qtyText.ReadOnly = true;
            this._qtyText.Size = new System.Drawing.Size(56, 13);
            this._qtyText.TabIndex = 13;
            this._qtyText.TabStop = false;
            this._qtyText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._qtyText.WordWrap = false;
            // 
            // _unitText
            // 
            this._unitText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._unitText.Location = new System.Drawing.Point(212, 104);
            this._unitText.Name = "_unitText";
            this._unitText.ReadOnly = true;
            this._unitText.Size = new System.Drawing.Size(28, 13);
            this._unitText.TabIndex = 14;
            this._unitText.TabStop = false;
            this._unitText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._unitText.WordWrap = false;
            // 
            // _equals2Label
            // 
            this._equals2Label.Location = new System.Drawing.Point(248, 104);
            this._equals2Label.Name = "_equals2Label";
            this._equals2Label.Size = new System.Drawing.Size(24, 16);
            this._equals2Label.TabIndex = 15;
            this._equals2Label.Text = "=";
            // 
            // _itemTotalText
            // 
            this._itemTotalText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._itemTotalText.Location = new System.Drawing.Point(280, 104);
            this._itemTotalText.Name = "_itemTotalText";
            this._itemTotalText.ReadOnly = true;
            this._itemTotalText.Size = new System.Drawing.Size(88, 13);
            this._itemTotalText.TabIndex = 16;
            this._itemTotalText.TabStop = false;
            this._itemTotalText.WordWrap = false;
            // 
            // iButton
            // 
            this.iButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.iButton.Location = new System.Drawing.Point(408, 99);
            this.iButton.Name = "iButton";
            this.iButton.Size = new System.Drawing.Size(24, 23);
            this.iButton.TabIndex = 17;
            this.iButton.Text = "i";
            this.iButton.Click += new System.EventHandler(this.iButton_Click);
            // 
            // ItemInfo
            // 
            this.Controls.Add(this.iButton);
            this.Controls.Add(this._itemTotalText);
            this.Controls.Add(this._equals2Label);
            this.Controls.Add(this._unitText);
            this.Controls.Add(this._qtyText);
            this.Controls.Add(this._timesLabel);
            this.Controls.Add(this._equals1Label);
            this.Controls.Add(this._plusLabel);
            this.Controls.Add(this._unitPriceText);
            this.Controls.Add(this._replacePriceText);
            this.Controls.Add(this._removePriceText);
            this.Controls.Add(this._unitPriceLabel);
            this.Controls.Add(this._replacePriceLabel);
            this.Controls.Add(this._removePriceLabel);
            this.Controls.Add(this._priceAttrText);
            this.Controls.Add(this._priceAttrLabel);
            this.Controls.Add(this._descText);
            this.Controls.Add(this._descLabel);
            this.Name = "ItemInfo";
            this.Size = new System.Drawing.Size(448, 128);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        //I-button pressed
        private void iButton_Click(object sender, System.EventArgs e)
        {
            EstimateItemInfoDialog dialog = new EstimateItemInfoDialog();

            // _trItem and _edpl are passed as they stand, and are null if never set.
            EstimateItemInfoDialogModel model = new EstimateItemInfoDialogModel(_trItem, _edpl);
            EstimateItemInfoDialogPresenter presenter = new EstimateItemInfoDialogPresenter(model);
            dialog.ShowDialog(presenter);
        }
    }
}
