/*
 * Turns a RichTextBox into a plain-text editor with its own Copy, Paste and Cut context menu, and
 * prints its contents through a PrintDocument. Copy takes the selected substring of Text. Cut and
 * paste rebuild the Text string directly and then put the caret back. Paste is refused when the
 * box is read-only or the clipboard holds more than text. RTBPrintDoc pages the text: BeginPrint
 * resets the start index, each PrintPage calls FormatRange from that index and keeps the returned
 * next index, and EndPrint calls FormatRangeDone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;
using RichTextBox = System.Windows.Forms.RichTextBox;
using Core.Win32;
using static Core.Win32.Structures;
using Core.Sys;

namespace Core.UI
{
	public class TextOnlyRTB : RichTextBox
	{
		private ContextMenuStrip _contextMenuStrip;
		private ToolStripMenuItem _tsMICopy;
		private ToolStripMenuItem _tsMIPaste;
		private ToolStripMenuItem _tsMICut;
		private System.ComponentModel.IContainer components;

		public TextOnlyRTB(System.ComponentModel.IContainer container)
		{
			container.Add(this);        //needed for the DesignTime to work
			InitializeComponent();
			CommonInit();
		}

		public TextOnlyRTB()
		{
			InitializeComponent();
			CommonInit();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// I've hijacked this method from RichTextBox because
		/// it has all the properties I need to do this
		public override bool PreProcessMessage(ref Message msg)
		{
			// Each WM_KEYDOWN is turned into a KeyEventArgs, combining the key code with the
			// current modifier keys, and run through OnKeyDown first. A Ctrl+V refused there is
			// never seen by the base preprocessing.
			bool b = false;
			/// called on keyboard input
			if (msg.Msg == NativeMethods.WM_KEYDOWN)
			{
				KeyEventArgs kEvent = new KeyEventArgs((Keys) msg.WParam.ToInt32() | ModifierKeys);
				OnKeyDown(kEvent);
				b |= kEvent.Handled;
			}
			if (!b)
			{
				b = base.PreProcessMessage(ref msg);
			}
			return b;
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip();
			_tsMICopy = new System.Windows.Forms.ToolStripMenuItem();
			_tsMIPaste = new System.Windows.Forms.ToolStripMenuItem();
			_tsMICut = new System.Windows.Forms.ToolStripMenuItem();
			this.SuspendLayout();
			//
			// _contextMenuStrip
			//
			this._contextMenuStrip.Items.AddRange(new ToolStripItem[] {this._tsMICopy, this._tsMIPaste, this._tsMICut});
			this._contextMenuStrip.Name = "_contextMenu";
			//
			// _tsMICopy
			//
			this._tsMICopy.Name = "_tsMICopy";
			this._tsMICopy.Text = "Copy";
			//
			// _tsMIPaste
			//
			this._tsMIPaste.Name = "_tsMIPaste";
			this._tsMIPaste.Text = "Paste";
			//
			// _tsMICut
			//
			this._tsMICut.Name = "_tsMICut";
			this._tsMICut.Text = "Cut";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Returns false for a read-only box, whatever the clipboard holds; otherwise the result
		/// comes from ClipBoardUtils.
		/// </summary>
		public bool CanPasteFromClipboard()
		{
			if (ReadOnly)
			{
				return false;
			}
			return ClipboardIsOnlyText;
		}

		public static bool ClipboardIsOnlyText
		{
			get { return ClipBoardUtils.ClipboardIsOnlyText(); }
		}

		private void CommonInit()
		{
			DetectUrls = false;
			// Limits the text to Int16.MaxValue, which is 32767 characters.
			MaxLength = Int16.MaxValue;
			_tsMICopy.Click += new System.EventHandler(_tsMICopy_Click);
			_tsMIPaste.Click += new System.EventHandler(_tsMIPaste_Click);
			_tsMICut.Click += new System.EventHandler(_tsMICut_Click);
			ContextMenuStrip = _contextMenuStrip;
		}

		private void _tsMICut_Click(object sender, EventArgs e)
		{
			CutToClipboard();
		}

		/// <summary>
		/// The selection is copied even when read-only, so Cut then acts as Copy and the text is
		/// left alone.
		/// </summary>
		public void CutToClipboard()
		{
			CopyToClipboard();
			if (!ReadOnly)
			{
				DeleteText();
			}
		}

		private void DeleteText()
		{
			/// remove the selected text
			int iSelStart = SelectionStart;
			int iSelLen = SelectionLength;
			// Keeps the text before and after the selection, e.g. "abcdef" with start 2 and length
			// 2 gives "ab" + "ef" = "abef". Setting Text loses the selection, so the start was
			// saved first.
			StringBuilder s = new StringBuilder(Text.Substring(0, iSelStart));
			s.Append(Text.Substring(iSelStart + iSelLen, Text.Length - (iSelStart + iSelLen)));
			Text = s.ToString();
			/// clear
			System.Windows.Forms.Application.DoEvents();
			SelectionStart = iSelStart;
		}

		private void _tsMIPaste_Click(object sender, EventArgs e)
		{
			PasteFromClipboard();
		}

		public void PasteFromClipboard()
		{
			/// only if it's allowed
			if (CanPasteFromClipboard())
			{
				int iSelStart = SelectionStart;
				int iSelLen = SelectionLength;
				// After DeleteText the caret sits at iSelStart, so the later insert at
				// SelectionStart lands where the selection was.
				if (iSelLen > 0)
				{
					/// Delete selected text
					DeleteText();
				}
				IDataObject iData;
				try
				{
					/// get the DataObject from the Clipboard
					iData = Clipboard.GetDataObject();
					if (iData == null)
					{
						return; //nothing on the Clipboard
					}
				}
				catch (ExternalException)
				{
					//the Clipboard is busy...
					return;
				}
				// Any exception in this block is swallowed. A failed read or cast leaves the text
				// as it was, apart from the selection already deleted above.
				try
				{
					/// create a new StringBuilder on the existing Text
					StringBuilder s = new StringBuilder(Text);
					/// get the text from the Clipboard
					String sPaste = (String) iData.GetData(DataFormats.Text);
					/// Insert this text
					s.Insert(SelectionStart, sPaste);
					/// change the text
					Text = s.ToString();
					/// clear
					System.Windows.Forms.Application.DoEvents();
					// Puts the caret after the pasted text, e.g. start 2 plus a three-character
					// paste gives 5.
					SelectionStart = iSelStart + sPaste.Length;
				}
				catch (System.Exception)
				{
					/// invalid Data...
				}
			}
		}

		private void _tsMICopy_Click(object sender, EventArgs e)
		{
			CopyToClipboard();
		}

		public void CopyToClipboard()
		{
			/// Set the DataObject, get the text from the selection.
			int iSelStart = Math.Min(SelectionStart, SelectionStart + SelectionLength);
			int iSelEnd = Math.Max(SelectionStart, SelectionStart + SelectionLength);
			try
			{
				Clipboard.SetDataObject(Text.Substring(iSelStart, iSelEnd - iSelStart), true);
			}
			catch (ExternalException)
			{
				/// Clipboard is Busy...
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Only a refused Ctrl+V is swallowed; every other key goes on to the base handler.
			if (e.Modifiers == Keys.Control
				&& e.KeyCode == Keys.V
				&& CanPasteFromClipboard() == false)
			{
				/// Blocking the Paste event here
				e.Handled = true;
				return;
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Hides the base property, so the colour and menu changes happen only when ReadOnly is set
		/// through this type. Paste and Cut are disabled, while Copy stays enabled.
		/// </summary>
		[Category("Behavior"), Description("Gets or sets whether or not the TextOnlyRTB is ReadOnly")]
		public new bool ReadOnly
		{
			get { return base.ReadOnly; }
			set
			{
				base.ReadOnly = value;
				BackColor = (value ? System.Drawing.SystemColors.Control : System.Drawing.SystemColors.Window);
				_tsMIPaste.Enabled = !value;
				_tsMICut.Enabled = !value;
			}
		}

		/// <summary>
		/// Sends EM_SETTARGETDEVICE with the Graphics' HDC and a line width converted to twips,
		/// then releases the HDC. A nonzero reply means success.
		/// </summary>
		public bool SetTargetDevice(System.Drawing.Graphics g, int lineLen)
		{
			var hdc = g.GetHdc();
			var lineLenT = new IntPtr(SysConvert.HundredthInchToTwips(lineLen));

			IntPtr result = User32.SendMessage(Handle, NativeMethods.EM_SETTARGETDEVICE, hdc, lineLenT);

			g.ReleaseHdc(hdc);

			return (result.ToInt64() != 0); //return true if it did not fail
		}

		/// <summary>
		/// Fills a FORMATRANGE with the character range, the margin rectangle and the page
		/// rectangle, all converted to twips. The same HDC is used for drawing and as the target.
		/// The struct is copied into CoTaskMem for SendMessage and freed afterwards. The result is
		/// the index of the first character that did not fit.
		/// </summary>
		public int FormatRange(bool measureOnly,
			System.Drawing.Printing.PrintPageEventArgs e,
			int charFrom, int charTo)
		{
			CHARRANGE cr;
			cr.cpMin = charFrom;
			cr.cpMax = charTo;
			RECT rcMargin;
			rcMargin.top = SysConvert.HundredthInchToTwips(e.MarginBounds.Top);
			rcMargin.bottom = SysConvert.HundredthInchToTwips(e.MarginBounds.Bottom);
			rcMargin.left = SysConvert.HundredthInchToTwips(e.MarginBounds.Left);
			rcMargin.right = SysConvert.HundredthInchToTwips(e.MarginBounds.Right);
			RECT rcPage;
			rcPage.top = SysConvert.HundredthInchToTwips(e.PageBounds.Top);
			rcPage.bottom = SysConvert.HundredthInchToTwips(e.PageBounds.Bottom);
			rcPage.left = SysConvert.HundredthInchToTwips(e.PageBounds.Left);
			rcPage.right = SysConvert.HundredthInchToTwips(e.PageBounds.Right);
			IntPtr hdc = e.Graphics.GetHdc();
			FORMATRANGE fr;
			fr.chrg = cr;
			fr.hdc = hdc;
			fr.hdcTarget = hdc;
			fr.rc = rcMargin;
			fr.rcPage = rcPage;
			// A wParam of 0 only measures the range; 1 also draws it.
			IntPtr wpar = new IntPtr(measureOnly ? 0 : 1);
			IntPtr lpar = Marshal.AllocCoTaskMem(Marshal.SizeOf(fr));
			Marshal.StructureToPtr(fr, lpar, false);
			/// Do transfer process...
			IntPtr res = User32.SendMessage(Handle,
				NativeMethods.EM_FORMATRANGE, wpar, lpar);
			Marshal.FreeCoTaskMem(lpar);
			e.Graphics.ReleaseHdc(hdc);
			return res.ToInt32();
		}

		/// <summary>
		/// EM_FORMATRANGE with a zero lParam frees the formatting data cached by the earlier calls;
		/// this belongs after the last page.
		/// </summary>
		public void FormatRangeDone()
		{
			IntPtr wpar = new IntPtr(0);
			IntPtr lpar = new IntPtr(0);
			User32.SendMessage(Handle, NativeMethods.EM_FORMATRANGE, wpar, lpar);
		}
	}

	/// <summary>Extends <see cref="PrintDocument"/> for
	/// use in printing the contents of a RichTextBox.</summary>
	public class RTBPrintDoc : PrintDocument
	{
		/// <summary>
		/// Index of the next character to print, carried from one PrintPage call to the next.
		/// </summary>
		int _firstChar;
		readonly TextOnlyRTB _rtb;

		public RTBPrintDoc(TextOnlyRTB rtb)
		{
			_rtb = rtb;
			BeginPrint += RTBPrintDoc_BeginPrint;
			PrintPage += RTBPrintDoc_PrintPage;
			EndPrint += RTBPrintDoc_EndPrint;
		}

		protected override void Dispose(bool disposing)
		{
			BeginPrint -= RTBPrintDoc_BeginPrint;
			PrintPage -= RTBPrintDoc_PrintPage;
			EndPrint -= RTBPrintDoc_EndPrint;
			base.Dispose(disposing);
		}

		void RTBPrintDoc_BeginPrint(object sender, PrintEventArgs e)
		{
			// Resetting here lets the same document be printed again from its first character.
			_firstChar = 0;
		}

		void RTBPrintDoc_PrintPage(object sender, PrintPageEventArgs e)
		{
			_firstChar = _rtb.FormatRange(false, e, _firstChar, _rtb.TextLength);
			// E.g. with 5000 characters, if the first page fits characters 0 to 2199, FormatRange
			// returns 2200, which is below 5000, so another page follows.
			e.HasMorePages = (_firstChar < _rtb.TextLength);
		}

		void RTBPrintDoc_EndPrint(object sender, PrintEventArgs e)
		{
			_rtb.FormatRangeDone();
		}
	}
}
