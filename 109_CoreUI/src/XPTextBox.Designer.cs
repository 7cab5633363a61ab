using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Core.Data.Res;
using DevExpress.Utils.WXPaint;
using Core.UI.Converters;

namespace Core.UI
{
	public class XPTextBox : System.Windows.Forms.UserControl
	{
		NoFlickerGroupBox _grp = new NoFlickerGroupBox();
		public TextBox _text = new TextBox();
		public Label _lbl = new Label();
		private OldNBFormat _format;
		private System.Globalization.NumberFormatInfo _numFmt;

		public XPTextBox()
		{
			this.InitializeComponent();
			// context menu engineered out
			_text.ContextMenuStrip = new ContextMenuStrip();
			_grp.ContextMenuStrip = new ContextMenuStrip();
			_lbl.ContextMenuStrip = new ContextMenuStrip();
            _numFmt = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo.CurrentInfo.Clone();
		}
		private void InitializeComponent()
		{
			this._grp.SuspendLayout();
			this.SuspendLayout();
			// 
			// _grp
			// 
			this._grp.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
						  | AnchorStyles.Left)
						  | AnchorStyles.Right)));
			this._grp.Controls.Add(this._text);
			this._grp.Controls.Add(this._lbl);
			this._grp.FlatStyle = FlatStyle.System;
			this._grp.Location = new System.Drawing.Point(0, -5);
			this._grp.Name = "_grp";
			this._grp.Size = new System.Drawing.Size(150, 35);
			this._grp.TabIndex = 0;
			this._grp.TabStop = false;
			// 
			// _text
			// 
			this._text.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
						  | AnchorStyles.Left)
						  | AnchorStyles.Right)));
			this._text.BorderStyle = BorderStyle.None;
			this._text.Location = new Point(2, 7);
			this._text.Name = "_text";
			this._text.Size = new Size(143, 26);
			this._text.TabIndex = 0;
			this._text.Text = "";
			this._text.ReadOnlyChanged += new System.EventHandler(this._text_ReadOnlyChanged);
			this._text.BackColorChanged +=new EventHandler(_text_BackColorChanged);
			// 
			// _lbl
			// 
			this._lbl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
						  | AnchorStyles.Left)
						  | AnchorStyles.Right)));
			this._lbl.BackColor = System.Drawing.SystemColors.Window;
			this._lbl.FlatStyle = FlatStyle.System;
			this._lbl.Location = new Point(2, 7);
			this._lbl.Name = "_lbl";
			this._lbl.Size = new Size(146, 26);
			this._lbl.TabIndex = 3;
			// 
			// XPTextBox
			// 
			this.Controls.Add(this._grp);
			this.Name = "XPTextBox";
			this.Size = new System.Drawing.Size(150, 30);
			this.EnabledChanged += new System.EventHandler(this.XPTextBox_EnabledChanged);
			this.Load += new EventHandler(XPTextBox_Load);
			this.BackColorChanged +=new EventHandler(this.XPTextBox_BackColorChanged);

			this._grp.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		private void _text_BackColorChanged(object sender, EventArgs e)
		{
			_lbl.BackColor = _text.BackColor;
		}
		private void _text_ReadOnlyChanged(object sender, System.EventArgs e)
		{
			if(_text.ReadOnly)
				_lbl.BackColor = System.Drawing.SystemColors.Control;
			else
				_lbl.BackColor = _text.BackColor;
		}

		private void XPTextBox_EnabledChanged(object sender, System.EventArgs e)
		{
			if(this.Enabled)
				_lbl.BackColor = _text.BackColor;
			else
				_lbl.BackColor = System.Drawing.SystemColors.Control;
		}
		private void XPTextBox_BackColorChanged(object sender, System.EventArgs e)
		{
			if(this.Enabled && !_text.ReadOnly)
			{
				_text.BackColor = this.BackColor;
				_lbl.BackColor = this.BackColor;
			}
			else
			{
				_lbl.BackColor = System.Drawing.SystemColors.Control;
				_text.BackColor = System.Drawing.SystemColors.Control;
			}
		}
		private void XPTextBox_Load(object sender, System.EventArgs e)
		{
			if(!Painter.ThemesEnabled)
				this.Height++;
		}
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Globalization.NumberFormatInfo NumFmt
        {
            get { return _numFmt; }
            set { _numFmt = value; }
        }

		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return _text.ReadOnly; }
			set { _text.ReadOnly = value; }
		}
		public HorizontalAlignment TextAlign
		{
			get { return _text.TextAlign; }
			set { _text.TextAlign = value; }
		}
		[Category("Appearance"), Localizable(true),
		RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
		DefaultValue(OldNBFormat.Currency), Browsable(true)]
		public OldNBFormat Format
		{
			get { return _format; }
			set { _format = value; }
		}
		[DefaultValue(0), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double DoubleVal
		{
			get 
			{
                double num;
                string txt = _text.Text;
                bool rate = _format == OldNBFormat.Rate && txt.Contains(_numFmt.PercentSymbol);
                if (rate)
                    txt = txt.Replace(_numFmt.PercentSymbol, "");
                if (Double.TryParse(txt, System.Globalization.NumberStyles.Currency, _numFmt, out num))
				    {return rate ? num / 100.0 : num;}
                    return 0.0;
			}
			set 
			{
                switch (_format)
                {
                    case OldNBFormat.Currency:
                        _text.Text = value.ToString("c2", _numFmt);
                        break;
                    case OldNBFormat.Number:
                        _text.Text = value.ToString("n2", _numFmt);
                        break;
                    case OldNBFormat.Rate:
                        _text.Text = value.ToString("p0", _numFmt);
                        break;
                    default:
                        break;
                }
			}
		}
		public override ContextMenu ContextMenu
		{
			set 
			{
				base.ContextMenu=value;
				_text.ContextMenu=value;
				_grp.ContextMenu=value;
				_lbl.ContextMenu=value;
			}
		}
	}
}
