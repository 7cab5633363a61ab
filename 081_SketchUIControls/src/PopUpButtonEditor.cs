/*
 * Grid cell editor that shows a button drawing its Tag text and raises ButtonClicked when it is
 * pressed. Subscribers go into a private event and also into a list, so UnhookHandlers can remove
 * all of them at once. Click is wired to DoClick when a cell's control is activated and removed
 * when it is deactivated. ShowingDialog keeps a second click from re-entering while handlers run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid.Editors;
using Xceed.Grid;
using System.Diagnostics.CodeAnalysis;


namespace Sketch.UI.Controls
{
	public class PopUpButtonEditor : CellEditorManager
	{
		private event EventHandler ButtonClickedHidden;
		public event EventHandler ButtonClicked
		{
			add
			{
				ButtonClickedHidden += value;
				// Each added handler is recorded here so UnhookHandlers can detach it without the
				// subscriber's help.
				_handlers.Add(value);
			}
			remove
			{
				ButtonClickedHidden -= value;
				_handlers.Remove(value);
			}
		}
		private List<EventHandler> _handlers = new List<EventHandler>();
		public PopUpButtonEditor()
			: base(new Button(), "Tag", true, true)
		{
			Button b = TemplateControl as Button;
			b.UseCompatibleTextRendering = true;
			b.Paint += b_Paint;
		}
		private void b_Paint(object sender, PaintEventArgs e)
		{
			Button b = sender as Button;
			Rectangle rect = e.ClipRectangle;
			// The text is inset 3 pixels on each side, centered on one line, and cut with an
			// ellipsis when it does not fit.
			rect.Inflate(-3, -3);
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			format.Trimming = StringTrimming.EllipsisCharacter;
			format.FormatFlags = StringFormatFlags.NoWrap;
			e.Graphics.DrawString(b.Tag.ToString(), TemplateControl.Font, SystemBrushes.WindowText, rect, format);
		}
		public void UnhookHandlers()
		{
			foreach (EventHandler del in _handlers)
			{
				// Only the private event changes inside the loop, so the list being walked stays
				// intact until Clear below.
				ButtonClickedHidden -= del;
			}
			_handlers.Clear();
		}
		// Private Accessors
		public bool ShowingDialog
		{
			get;
			private set;
		}
		private void DoClick(object sender, EventArgs e)
		{
			// If a handler pumps messages, for example by showing a modal dialog, a second click
			// arrives while this flag is set and returns without raising the event again.
			if (!ShowingDialog)
			{
				ShowingDialog = true;
				if (ButtonClickedHidden != null)
				{
					ButtonClickedHidden(this, EventArgs.Empty);
				}
				ShowingDialog = false;
			}
		}
		protected override void ActivateControlCore(Control control, Cell cell)
		{
			Button valueEditBtn = control as Button;
			// Each activation adds one Click handler and DeactivateControlCore removes it again;
			// they must stay paired, or one click would raise the event several times.
			valueEditBtn.Click += new EventHandler(DoClick);
			base.ActivateControlCore(control, cell);
		}

		protected override void DeactivateControlCore(Control control, Cell cell)
		{
			base.DeactivateControlCore(control, cell);
			Button valueEditBtn = control as Button;
			valueEditBtn.Click -= new EventHandler(DoClick);
		}
		/// <summary>
		/// Overridden with an empty body, so the base appearance logic is not applied to the
		/// button.
		/// </summary>
		protected override void SetControlAppearanceCore(Control control, Cell cell)
		{
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Just forwarding parameter value")]
		protected override void CalculateEditorBoundsCore(Control control, Cell cell, ref Rectangle bounds)
		{
			base.CalculateEditorBoundsCore(control, cell, ref bounds);
			Button valueEditBtn = control as Button;
			valueEditBtn.UseVisualStyleBackColor = true;
		}
	}
}
