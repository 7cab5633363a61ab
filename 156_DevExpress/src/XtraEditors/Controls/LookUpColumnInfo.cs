/*
 * Declares a column description for a lookup list and a popup control that lays out and paints
 * that list as a header row, a grid of text rows and an optional footer panel. LayoutChanged
 * computes every rectangle into the view info, sizes the vertical scroll bar and fills
 * VisibleStrings with formatted cell text. OnPaint only reads those results, so layout must run
 * before painting reflects a change. Column resizing starts from width snapshots in
 * SizeInfo.InfoBefore, and UpdateLeftSides then recomputes each column's LeftSide. Row height,
 * visible row count and search state live in the editor's TableInfo, and the scroll bar value is
 * the index of the top visible row.
 */
#region using directives

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.Popup;
using DevExpress.Utils.Paint;
#endregion using directives

namespace DevExpress.XtraEditors.Controls
{
	#region ColumnInfo
	[TypeConverter("DevExpress.XtraEditors.TypeConverters.LookUpColumnInfoTypeConverter, DevExpress.XtraEditors.Design")]
	public class LookUpColumnInfo
	{
		private int width;
		/// <summary>
		/// Pixel x of the column's left edge in the popup, recomputed by UpdateLeftSides and used
		/// to build repaint rectangles.
		/// </summary>
		internal int LeftSide;
		internal int orderIndex;
		private string caption;
		private string fieldName;
		private string formatString;

		private LookUpFormatType formatType;
		private StringAlignment alignment;
		private bool visible;

		/// <summary>
		/// Constructors assign width directly, so the minimum of 5 enforced by the Width setter
		/// does not apply to widths passed in here.
		/// </summary>
		public LookUpColumnInfo()
		{
			fieldName = string.Empty;
			LeftSide = 0;
			orderIndex = -1;
			width = 20;
			caption = string.Empty;
			formatString = string.Empty;

			formatType = LookUpFormatType.None;
			alignment = StringAlignment.Near;
			visible = true;
		}

		/// <summary>
		/// The same name serves as both data field name and header caption.
		/// </summary>
		public LookUpColumnInfo(string name): this()
		{
			fieldName = name;
			caption = name;
		}

		public LookUpColumnInfo(int w): this()
		{
			width = w;
		}

		public LookUpColumnInfo(string name, int w): this(name)
		{
			width = w;
		}


		/// <summary>
		/// This overload does not chain to this(), so it sets every field itself; a new field needs
		/// initializing here and in the LookUpFormatType overload as well.
		/// </summary>
		public LookUpColumnInfo(string name, int w, string caption)
		{
			LeftSide = 0;
			orderIndex = -1;
			visible = true;

			fieldName = name;
			width = w;
			this.caption = caption;
			alignment = StringAlignment.Near;
			formatType = LookUpFormatType.None;
			formatString = string.Empty;
		}

		public LookUpColumnInfo(string name, int w, string caption, bool vis): this(name, w, caption)
		{
			visible = vis;
		}

		public LookUpColumnInfo(string name, int w, string caption, LookUpFormatType ft)
		{
			LeftSide = 0;
			orderIndex = -1;
			visible = true;

			fieldName = name;
			width = w;
			this.caption = caption;
			alignment = StringAlignment.Near;
			formatType = ft;
			formatString = string.Empty;
		}

		public LookUpColumnInfo(string name, int w, string caption, LookUpFormatType ft, string fs): this(name, w, caption, ft)
		{
			formatString = fs;
		}

		public LookUpColumnInfo(string name, int w, string caption, LookUpFormatType ft, string fs, bool vis): this(name, w, caption, ft, fs)
		{
			visible = vis;
		}

		public LookUpColumnInfo(string name, int w, string caption, LookUpFormatType ft, string fs, bool vis, StringAlignment al): this(name, w, caption, ft, fs, vis)
		{
			alignment = al;
		}

		public int Width
		{
			get
			{   
				return width;	
			}				

			set
			{     
				// Clamped to at least 5 pixels, matching the decorator's MinColumnWidth; for
				// example a value of 2 stores 5.
				width = Math.Max(5, value);
			}
		}

		public string Caption
		{
			get
			{   
				return caption;	
			}				

			set
			{     
				// Null is stored as an empty string, so the getter never returns null.
				if (value == null)
					value = string.Empty;
                 
				caption = value;
			}			
		}

		public string FieldName
		{
			get
			{   
				return fieldName;
			}

			set
			{
				if (value == null)
					value = string.Empty;
                 
				fieldName = value;
			}
		}

		public LookUpFormatType FormatType
		{
			get
			{   
				return formatType;
			}

			set
			{
				if (FormatType == value) 
					return;
         
				formatType = value;
			}
		}


		public string FormatString
		{
			get
			{   
				return formatString;
			}

			set
			{    
				if (value == null)
					value = string.Empty;
                 
				if (FormatString == value) 
					return;
         
				formatString = value;
			}
		}

		public StringAlignment Alignment
		{
			get
			{   
				return alignment;
			}

			set
			{
				if (Alignment == value) 
					return;
         
				alignment = value;
			}
		}


		public bool Visible
		{
			get
			{   
				return visible;
			}

			set
			{
				if (Visible == value) 
					return;
         
				visible = value;
			}
		}
	}

	#endregion ColumnInfo

	#region LookUpDecorator
	[
	ToolboxItem(false), DesignTimeVisible(false),
	]
	public class LookUpDecorator: PopupBaseControl
	{
		protected LookUpDecoratorViewInfo viewInfo;
		protected SizeInfo sizeInfo;
		protected VScrollBar vScrollBar;

		#region LookUpDecoratorViewInfo
		/// <summary>
		/// Holds the layout results written by InternalLayoutChanged and read by the paint methods;
		/// VisibleStrings holds one RowInfo of display strings per row in view.
		/// </summary>
		protected class LookUpDecoratorViewInfo
		{
			public Rectangle CloseRect;
			public Rectangle SizeGripRect;

			public Rectangle TableRect;
			public Rectangle HeaderRect;
			public Rectangle PanelRect;

			public bool ClosePushed;
			public bool CloseFocused;
			public bool DrawBar;
			public Size MinSize;
			/// <summary>
			/// Absolute record index of the highlighted row, not an offset from the top visible
			/// row.
			/// </summary>
			public int BarPosition;
			public ArrayList VisibleStrings;
			/// <summary>
			/// Static, so the search image is loaded by the first instance and shared by all later
			/// ones.
			/// </summary>
			private static ImageList findImages;

			public Image FindImage { get { return findImages.Images[0]; } }

			internal LookUpDecoratorViewInfo()
			{
				VisibleStrings = new ArrayList();
				Clear();
				ClosePushed = false;
				CloseFocused = false;
				DrawBar = true;
				BarPosition = 0;
				if (findImages == null)
				{
					findImages = new ImageList();
					findImages.ImageSize = new Size(15, 13);
					// Magenta pixels of the bitmap are treated as transparent by the image list.
					findImages.Images.Add(
						Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(
						"Images.Find.bmp")), Color.Magenta);
				}
			}

			/// <summary>
			/// Resets rectangles, minimum size and row strings but leaves bar and close-button
			/// state, which is why InternalLayoutChanged saves BarPosition around this call.
			/// </summary>
			internal void Clear()
			{
				CloseRect = SizeGripRect = TableRect = HeaderRect = PanelRect = Rectangle.Empty;
				MinSize = new Size();
				VisibleStrings.Clear();
			}
		}
		#endregion LookUpDecoratorViewInfo

		#region SizeInfo
		/// <summary>
		/// Snapshot taken when a resize begins: InfoBefore holds column copies indexed like
		/// Table.Columns and serves as the base widths for the resize methods.
		/// </summary>
		protected class SizeInfo
		{
			public ArrayList InfoBefore;
			public Size SizeBefore;
			public int WidthBefore;
			public int SizedColumnIndex;
			public int SelectedRow;

			public bool IsClientSizing;
			public bool FirstTime;

			public SizeInfo()
			{
				// Clear sets FirstTime to false, so it is set back to true afterwards; any later
				// Clear turns on last-column stretching in UpdateLeftSides.
				Clear();
				FirstTime = true;
			}

			public void Clear()
			{
				InfoBefore = new ArrayList();
				SizeBefore = Size.Empty;
				WidthBefore = 0;
				SizedColumnIndex = -1;
				SelectedRow = -1;
				IsClientSizing = false;
				FirstTime = false;
			}
		}
		#endregion SizeInfo

		#region Common
		protected LookUpDecorator(PopupBase be): base(be)
		{}

		protected override void InitializeComponent() 
		{
			base.InitializeComponent();
			viewInfo = new LookUpDecoratorViewInfo();
			sizeInfo = new SizeInfo();

			vScrollBar = new VScrollBar();
			vScrollBar.Visible = false;
			vScrollBar.SmallChange = 1;
			vScrollBar.LargeChange = 1;
			vScrollBar.Width = SystemInformation.HorizontalScrollBarArrowWidth;
			Controls.Add(vScrollBar);

			SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.StandardDoubleClick | ControlStyles.UserPaint, true);
		}

		/// <summary>
		/// Drawing order is table, then footer panel, then border; style resources are released in
		/// finally even if a draw call throws.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			XPaint.Graphics.BeginPaint(g);
			Properties.Style.CreateResources();
			try
			{
				DrawTable(g);
				DrawPanel(g);
				DrawBorder(g);
			}
			finally
			{
				Properties.Style.ReleaseResources();
				XPaint.Graphics.EndPaint(g);
			}
		}

		private void DrawTable(Graphics g)
		{
			DrawHeader(g);
			DrawTableArea(g);
		}

		/// <summary>
		/// With no columns, one blank button spans the header; otherwise one button per column is
		/// laid left to right at each column's width, and the search column gets the find image.
		/// </summary>
		private void DrawHeader(Graphics g)
		{
			if (viewInfo.HeaderRect.IsEmpty) 
				return;

			StringFormat strFmt = new StringFormat();
			strFmt.Alignment = StringAlignment.Center;
			strFmt.LineAlignment = StringAlignment.Center;
			strFmt.Trimming = StringTrimming.EllipsisCharacter;
			strFmt.FormatFlags |= StringFormatFlags.NoWrap;

			Borders bs = new Borders(BorderStyles.Flat);
			Rectangle bounds;
			if (Table.Columns.Count == 0)
			{
				bounds = viewInfo.HeaderRect;
				DrawButton(g, bounds, string.Empty, bs, strFmt, false);
				return;
			}

			int left = viewInfo.HeaderRect.Left;
			for (int i = 0; i < Table.Columns.Count; i++)
			{
				LookUpColumnInfo info = Table.Columns[i];
				bounds = new Rectangle(left, viewInfo.HeaderRect.Top, info.Width, viewInfo.HeaderRect.Height);
				DrawButton(g, bounds, info.Caption, bs, strFmt, i == Table.SearchInfo.columnIndex);
				left += info.Width;
			}
		}

		/// <summary>
		/// DrawEdges returns the interior left after the border; the image sits at its left,
		/// vertically centred, and text starts 2 pixels past it, so a 15-pixel image in an 80-pixel
		/// interior leaves 63 pixels for text.
		/// </summary>
		private void DrawButton(Graphics g, Rectangle bounds, string caption, Borders bs, StringFormat sf, 
			bool drawFindImage)
		{
			bounds = bs.DrawEdges(g, bounds, ButtonStates.Hottrack, SystemColors.Control);
			XPaint.Graphics.FillRectangle(g, SystemBrushes.Control, bounds);
			if (drawFindImage && (bounds.Width >= viewInfo.FindImage.Width))
			{
				Rectangle r = new Rectangle(bounds.Left, 
					bounds.Top + (bounds.Height - viewInfo.FindImage.Height) / 2, 
					viewInfo.FindImage.Width,
					viewInfo.FindImage.Height);
				g.DrawImageUnscaled(viewInfo.FindImage, r);
				bounds.Offset(r.Width + 2, 0);
				bounds.Width -= r.Width + 2;
			}
			XPaint.Graphics.DrawString(g, caption, Properties.Style.Font, SystemBrushes.WindowText, bounds, sf);
		}

		private void DrawTableArea(Graphics g)
		{	
			InternalDrawTableArea (g);

			if(Properties.ShowHeader) 
			{
				g.DrawLine(Pens.Black, viewInfo.TableRect.Left, viewInfo.TableRect.Top - 1, viewInfo.TableRect.Width, viewInfo.TableRect.Top - 1);
			}
			if(Properties.ShowFooter) 
			{
				g.DrawLine(Pens.Black, viewInfo.TableRect.Left, viewInfo.TableRect.Bottom, 
					viewInfo.PanelRect.Width, viewInfo.TableRect.Bottom);
			}
		}

		/// <summary>
		/// Rows are drawn only while a whole row still fits: with a 100-pixel table and 18-pixel
		/// rows, rows start at offsets 0 to 72 (five rows), and the remaining 10 pixels are filled
		/// with the back brush below.
		/// </summary>
		private void InternalDrawTableArea(Graphics g)
		{
			Rectangle r = viewInfo.TableRect;
			int bPos = r.Top;
			int i = 0;
			int j = 0;
			RowInfo info = null;
			string s = string.Empty;
			StringFormat strFmt = new StringFormat();
			strFmt.Trimming = StringTrimming.EllipsisCharacter;
			strFmt.FormatFlags |= StringFormatFlags.NoWrap;

			while ((bPos - r.Top + Table.RowHeight <= r.Height) && j < viewInfo.VisibleStrings.Count)
			{
				int left = r.Left;
				info = viewInfo.VisibleStrings[j] as RowInfo;
				// The highlighted row gets a caption-coloured background only when DrawBar is set;
				// otherwise its background stays normal and just its text takes the caption
				// colour.
				bool isBp = viewInfo.BarPosition == info.RowIndex;
				Brush back = isBp && viewInfo.DrawBar ? SystemBrushes.ActiveCaption : Properties.Style.BackBrush;
				Brush fore;
				if (isBp)
					fore = viewInfo.DrawBar ? SystemBrushes.ActiveCaptionText : SystemBrushes.ActiveCaption;
				else
					fore = Properties.Style.ForeBrush;

				for (int k = 0; k < Table.Columns.Count; k++)
				{
					LookUpColumnInfo info2 = Table.Columns[k];
					// i indexes the row's cells, which were added in Table.Columns order, and is
					// reset for every row.
					s = (string)info.Cells[i];
					Rectangle cr;
					// With lines on, each cell is one pixel narrower and that pixel becomes a
					// vertical separator at its right edge.
					if (Properties.ShowLines)
					{
						cr = new Rectangle(left, bPos, info2.Width - 1, Table.RowHeight);
						XPaint.Graphics.FillRectangle(g, SystemBrushes.ActiveBorder, cr.Right, cr.Top, 1, cr.Height);
					}
					else
					{
						cr = new Rectangle(left, bPos, info2.Width, Table.RowHeight);
					}
					XPaint.Graphics.FillRectangle(g, back, cr);
					strFmt.Alignment = info2.Alignment;
					cr.Inflate(-2, 0);
					// The search column of the highlighted row goes through DrawSelectedCell so
					// the typed prefix can be coloured separately.
					if (isBp && Table.SearchInfo.columnIndex == k) 
						DrawSelectedCell(g, s, Properties.Style.Font, cr, strFmt);
					else
						XPaint.Graphics.DrawString(g, s, Properties.Style.Font, fore, cr, strFmt);
					left += info2.Width;
					i++;
				}
				i = 0;
				bPos += Table.RowHeight;
				j++;
			}
			if (bPos < r.Bottom)
			{
				Rectangle cr = new Rectangle(r.Left, bPos, r.Width, r.Bottom- bPos);
				XPaint.Graphics.FillRectangle(g, Properties.Style.BackBrush, cr);
			}
		}

		private void DrawPanel(Graphics g)
		{
			XPaint.Graphics.FillRectangle(g, SystemBrushes.Control, viewInfo.PanelRect);
			if (!viewInfo.SizeGripRect.IsEmpty)
				ControlPaint.DrawSizeGrip(g, SystemColors.Control, viewInfo.SizeGripRect);
			DrawCloseButton(g);
		}

		/// <summary>
		/// A 3D border appears only while the button is focused, sunken when pushed; the X is drawn
		/// 4 pixels inside and shifted up-left by 1 when not pushed, so pressing appears to move
		/// it.
		/// </summary>
		private void DrawCloseButton(Graphics g)
		{
			if (viewInfo.CloseRect.IsEmpty) 
				return;

			if (viewInfo.CloseFocused) 
			{
				Border3DStyle style = (viewInfo.ClosePushed) ? 
					Border3DStyle.SunkenOuter : Border3DStyle.RaisedInner ; 
				ControlPaint.DrawBorder3D(g, viewInfo.CloseRect, style);
			}

			Rectangle r = Rectangle.Inflate(viewInfo.CloseRect, -4, -4);
			if (!viewInfo.ClosePushed) 
				r.Offset(-1, -1);

			g.DrawLine(Pens.Black, r.Left, r.Top, r.Right, r.Bottom);
			g.DrawLine(Pens.Black, r.Left, r.Bottom, r.Right, r.Top);
		}
	
		#endregion Common

		#region Helpers
		private int CalcTextHeight(string s, Graphics g)
		{
			return Convert.ToInt32(Properties.Style.CalcTextSize(g, s, 0).Height);
		}

		/// <summary>
		/// With an empty search the cell is drawn in plain highlight colours; otherwise the first
		/// searchValue.Length characters use Info colours and the rest use caption colours, so
		/// search "ab" on "abcde" marks characters 0 and 1.
		/// </summary>
		private void DrawSelectedCell(Graphics g, string s, Font font, Rectangle rect, StringFormat strFmt)
		{
			if (Table.SearchInfo.searchValue.Length == 0)
			{
				Brush fore = viewInfo.DrawBar ? SystemBrushes.ActiveCaptionText : SystemBrushes.ActiveCaption;
				XPaint.Graphics.DrawString(g, s, font, fore, rect, strFmt);
				return;
			}

			MultiColorDrawStringParams prms = new MultiColorDrawStringParams();
			prms.Text = s;
			prms.Bounds = rect;
			prms.BackBrush = SystemBrushes.ActiveCaption;
			prms.Format = strFmt;
			prms.Format.Trimming = StringTrimming.None;
			prms.Format.FormatFlags = StringFormatFlags.LineLimit | StringFormatFlags.NoWrap;
			prms.Font = font;
			prms.Ranges = new CharacterRangeWithFormat[2];
			prms.Ranges[0] = new CharacterRangeWithFormat(0, Table.SearchInfo.searchValue.Length, SystemBrushes.WindowText, SystemBrushes.Info);
			prms.Ranges[1] = new CharacterRangeWithFormat(Table.SearchInfo.searchValue.Length, s.Length - Table.SearchInfo.searchValue.Length, SystemBrushes.ActiveCaptionText, SystemBrushes.ActiveCaption);
			XPaint.Graphics.MultiColorDrawString(g, prms);
		}

		/// <summary>
		/// Repaints only the search cell of the highlighted row, skipping it when the search column
		/// is out of range or the bar row is scrolled out of view.
		/// </summary>
		protected void InvalidateSelection()
		{
			if (Table.SearchInfo.columnIndex < 0 || Table.SearchInfo.columnIndex > Table.Columns.Count - 1) 
				return;
			if (viewInfo.BarPosition < TopVisibleRow ||
				viewInfo.BarPosition > TopVisibleRow + Table.VisibleRowCount - 1) 
				return;
			// The bar index is made relative to the first visible row before converting it to a
			// rectangle.
			Rectangle bpRect = GetBarRectByIndex(viewInfo.BarPosition - TopVisibleRow);
			LookUpColumnInfo info = Table.Columns[Table.SearchInfo.columnIndex];
			Rectangle r = new Rectangle(info.LeftSide, bpRect.Top, info.Width, bpRect.Height);
			Invalidate(r);
		}
		#endregion Helpers

		#region Layout
		/// <summary>
		/// Clamps to MinSize, then rounds the height down so the part above the minimum is whole
		/// rows: minimum 120, row 18 and request 160 give rem 40, count 2, height 156.
		/// </summary>
		protected Size GetCorrectSize(Size sz)
		{
			if (sz.Width < viewInfo.MinSize.Width)
				sz.Width = viewInfo.MinSize.Width;
			if (sz.Height < viewInfo.MinSize.Height) 
				sz.Height = viewInfo.MinSize.Height;
			int rem = sz.Height - viewInfo.MinSize.Height;
			int count = rem / Table.RowHeight;
			if (count * Table.RowHeight != rem)
				sz.Height = viewInfo.MinSize.Height + count * Table.RowHeight;
			return sz;
		}

		/// <summary>
		/// barIndex counts from the first visible row; -1 means no bar and yields an empty
		/// rectangle.
		/// </summary>
		protected Rectangle GetBarRectByIndex(int barIndex)
		{
			if (barIndex == -1) 
				return Rectangle.Empty;
			Rectangle tRect = viewInfo.TableRect;
			return new Rectangle(tRect.Left, tRect.Top + barIndex * Table.RowHeight, tRect.Width, Table.RowHeight); 
		}

		/// <summary>
		/// Layout is measured with a temporary Graphics in calc mode, and the whole control is
		/// invalidated afterwards.
		/// </summary>
		protected virtual void LayoutChanged() 
		{
			using(Graphics g = CreateGraphics()) 
			{
				XPaint.Graphics.BeginCalc(g);
				try 
				{
					InternalLayoutChanged(g);
				}
				finally 
				{
					XPaint.Graphics.EndCalc(g);
				}
			}
			Invalidate();
		}

		protected virtual void InternalLayoutChanged(Graphics g) 
		{
			int bPos = viewInfo.BarPosition;
			viewInfo.Clear();
			viewInfo.BarPosition = bPos;
			// The bar is drawn highlighted only when the editor reports that its value was found.
			viewInfo.DrawBar = ((LookUpEdit)editor).valueFound;
			viewInfo.TableRect = Rectangle.Inflate(ClientRectangle, -BorderWidth, -BorderWidth);

			int wb = SystemInformation.HorizontalScrollBarArrowWidth;
			int hb = SystemInformation.VerticalScrollBarArrowHeight;

			int topDelta = 0;
			int bottomDelta = 0;

			// The footer is as tall as a scroll arrow: size grip at its right when sizeable, close
			// button square at its left shrunk by 2; bottomDelta reserves the 1-pixel line that
			// DrawTableArea draws above the footer.
			if (Properties.ShowFooter) 
			{
				viewInfo.PanelRect = new Rectangle(viewInfo.TableRect.Left, viewInfo.TableRect.Bottom - hb, viewInfo.TableRect.Width, hb);
				viewInfo.TableRect.Height -= hb;
				if (Properties.Sizeable)
					viewInfo.SizeGripRect = new Rectangle(viewInfo.PanelRect.Right - wb, viewInfo.PanelRect.Top, wb, hb);
				else
				{
					viewInfo.SizeGripRect.Width = 0;
					viewInfo.SizeGripRect.Height = 0;
				}				viewInfo.CloseRect = new Rectangle(viewInfo.PanelRect.Left, viewInfo.PanelRect.Top, hb, hb);
				viewInfo.CloseRect.Inflate(-2, -2);
				bottomDelta = 1;
			}

			viewInfo.HeaderRect = viewInfo.TableRect;
			if (Properties.ShowHeader) 
			{
				// hb is reused: with a header it becomes the text height of "Wg" plus 2 and is
				// later passed as the row height; without a header the row height stays the
				// scroll-arrow height.
				hb = CalcTextHeight("Wg", g) + 2;
				viewInfo.HeaderRect.Height = (hb + 4);
				topDelta = 1;
			}
			else
			{
				viewInfo.HeaderRect.Width = 0;
				viewInfo.HeaderRect.Height = 0;
			}
			// The table starts 1 pixel below the header, leaving room for the separator line.
			viewInfo.TableRect.Y = viewInfo.HeaderRect.Bottom + topDelta;
			viewInfo.TableRect.Height -= viewInfo.HeaderRect.Height + topDelta + bottomDelta;

			// The scroll bar spans header and table at the right edge; its final visibility is set
			// only after the row count is known.
			if (IsNeededScrollBar != vScrollBar.Visible) vScrollBar.Visible = false;
			vScrollBar.Height = viewInfo.TableRect.Height + viewInfo.HeaderRect.Height + 1;
			vScrollBar.Location = new Point(viewInfo.TableRect.Right - vScrollBar.Width, viewInfo.HeaderRect.Top);

			RecalcTableInfo(hb);
			// LargeChange becomes one page of rows, left alone when no row fits.
			if ((vScrollBar.LargeChange != Table.VisibleRowCount) && (Table.VisibleRowCount > 0))
				vScrollBar.LargeChange = Table.VisibleRowCount;
			vScrollBar.Maximum = Math.Max(0, Properties.RecordCount - 1);	
			vScrollBar.Visible = IsNeededScrollBar;
			if (vScrollBar.Visible)
			{
				viewInfo.TableRect.Width -= vScrollBar.Width;
				viewInfo.HeaderRect.Width = viewInfo.TableRect.Width;
			}

			// During a popup resize, the width gained or lost since the start is spread over all
			// columns.
			if (sizeInfo.IsClientSizing)
			{
				ResizeColumns(0, viewInfo.TableRect.Width - sizeInfo.WidthBefore);
			}
			UpdateLeftSides();
			RecalcVisibleStringsInfo(TopVisibleRow);
			// Minimum width is 100 or room for every column at minimum width plus borders and
			// scroll bar; minimum height fits borders, footer, header and three rows plus 2.
			viewInfo.MinSize = new Size(Math.Max(100, Table.Columns.Count * MinColumnWidth + 2 * BorderWidth + (vScrollBar.Visible ? vScrollBar.Width : 0)), 2 * BorderWidth + viewInfo.PanelRect.Height + viewInfo.HeaderRect.Height + 3 * hb + 2);
		}

		private void RecalcTableInfo(int rowHeight)
		{
			Table.RowHeight = rowHeight;
			
			// Only rows that fully fit count, capped by record count: 100 pixels of 18-pixel rows
			// gives 5.
			Table.VisibleRowCount = Math.Min(Properties.RecordCount, viewInfo.TableRect.Height / Table.RowHeight);
            
			if (sizeInfo.IsClientSizing)
				SetBarVisible(TopVisibleRow);
		}

		/// <summary>
		/// Builds one RowInfo per record from topRowIndex through topRowIndex + VisibleRowCount
		/// inclusive, stopping at the data count; the extra row is cut off by the fit test when
		/// drawing. Nothing is built without columns or a data source.
		/// </summary>
		protected void RecalcVisibleStringsInfo(int topRowIndex) 
		{
			viewInfo.VisibleStrings.Clear();
			if (Table.Columns.Count == 0) return;

			IList Data = Properties.DataSource;
			if (Data == null) return;

			for(int count = topRowIndex; count <= topRowIndex + Table.VisibleRowCount && count < Data.Count; count++) 
			{
				RowInfo rowInfo = new RowInfo();
				rowInfo.RowIndex = count;

				foreach(LookUpColumnInfo info in Table.Columns)
				{
					object obj = LookUpDataAdapter.GetValueByIndex(Properties, info.FieldName, count);
					rowInfo.Cells.Add(LookUpDataAdapter.GetStringByObject(obj, info));
				}
				viewInfo.VisibleStrings.Add(rowInfo);
			}
		}

		/// <summary>
		/// Sets column index to its snapshot width plus byUnits and takes the same amount from the
		/// columns after it; the last column is excluded because nothing follows it.
		/// </summary>
		protected virtual void ResizeThe(int index, int byUnits)
		{
			if (byUnits == 0) 
				return;
			if (index < 0 || index > Table.Columns.Count - 2) 
				return;
			LookUpColumnInfo info = (LookUpColumnInfo)sizeInfo.InfoBefore[index];
			Table.Columns[index].Width = info.Width + byUnits;
			ResizeColumns(index + 1, -byUnits);
		}

		/// <summary>
		/// Spreads a remainder one pixel per column from fromIndex, skipping columns that would
		/// drop below MinColumnWidth; after adds to the current width, otherwise the snapshot width
		/// is the base. byUnits must be nonzero since its sign comes from dividing by its absolute
		/// value.
		/// </summary>
		protected virtual void PoorResize(int fromIndex, int byUnits, bool after)
		{
			int rem = byUnits;
			int dir = byUnits / Math.Abs(byUnits);
			for (int i = fromIndex; (i < Table.Columns.Count) && rem != 0; i++)
			{
				LookUpColumnInfo info = Table.Columns[i];
				LookUpColumnInfo info2 = (LookUpColumnInfo)sizeInfo.InfoBefore[i];
				if (info.Width + dir >= MinColumnWidth)
				{
					if (after)
						info.Width += dir;
					else
						info.Width = info2.Width + dir;
					rem -= dir;
				}
			}
			// Recurses for what is left only if this pass moved something, so a round where no
			// column can change ends the loop.
			if (rem != 0 && rem != byUnits)
				PoorResize(fromIndex, rem, after);
		}

		/// <summary>
		/// Splits byUnits evenly from fromIndex, pinning columns at MinColumnWidth and carrying
		/// their shortfall in rest: snapshot widths 6, 40, 40 with byUnits -6 give toSize -2; the
		/// first column is pinned at 5 with rest -1, the others become 38, then PoorResize takes
		/// the last pixel from the second column.
		/// </summary>
		protected virtual void ResizeColumns(int fromIndex, int byUnits)
		{
			if (byUnits == 0) 
				return;
			if (fromIndex < 0 || fromIndex > Table.Columns.Count - 1) 
				return;
			int toSize = byUnits / (Table.Columns.Count - fromIndex);
			int rest = byUnits - toSize * (Table.Columns.Count - fromIndex);
			LookUpColumnInfo info; LookUpColumnInfo info2;
			if (toSize == 0)
			{
				PoorResize(fromIndex, rest, false);
			}
			else
			{
				for (int i = fromIndex; i < Table.Columns.Count; i++)
				{
					info = Table.Columns[i];
					info2 = (LookUpColumnInfo)sizeInfo.InfoBefore[i];
					if (info2.Width + toSize < MinColumnWidth)
					{
						rest += toSize + (info2.Width - MinColumnWidth);
						info.Width = MinColumnWidth;
					}
					else
						info.Width = info2.Width + toSize;
				}

				if (rest != 0) 
					if (rest > Table.Columns.Count - fromIndex) 
						ResizeColumns(fromIndex, rest);
					else
						PoorResize(fromIndex, rest, true);
			}
			UpdateLeftSides();

			// Repaints from the column before fromIndex to the right edge, so the moved border is
			// redrawn too.
			info = Table.Columns[Math.Max(0, fromIndex - 1)];
			Rectangle r = new Rectangle(info.LeftSide, viewInfo.HeaderRect.Top, 
				viewInfo.TableRect.Right - info.LeftSide, 
				viewInfo.TableRect.Bottom - viewInfo.HeaderRect.Top);
			Invalidate(r);
		}

		/// <summary>
		/// Assigns LeftSide cumulatively; after the first layout the last column is stretched to
		/// the table's right edge, at least 5 wide: left 1, right 200 and widths 50, 60, 30 give
		/// lefts 1, 51, 111 and a last width of 89.
		/// </summary>
		protected virtual void UpdateLeftSides()
		{
			int left = viewInfo.TableRect.Left;
			foreach(LookUpColumnInfo info in Table.Columns)
			{
				info.LeftSide = left;
				left += info.Width;
			}
			if (Table.Columns.Count > 0 && !sizeInfo.FirstTime)
			{
				LookUpColumnInfo info = Table.Columns[Table.Columns.Count - 1];
				info.Width = Math.Max(5, viewInfo.TableRect.Right - info.LeftSide);
			}
		}

		protected virtual void OnSelectedRowChanged(int absoluteIndex)
		{}

		/// <summary>
		/// Scrolls so the bar is visible: above the top it becomes the top row; below the view it
		/// becomes the last visible row, so with 5 visible rows, bar 12 and top 3 the top becomes
		/// 8.
		/// </summary>
		internal void SetDrawBar(bool drawBar, int barPos)
		{
			viewInfo.DrawBar = drawBar;
			viewInfo.BarPosition = barPos;
			if (vScrollBar.Visible && barPos > -1)
			{
				if (viewInfo.BarPosition < TopVisibleRow) 
					vScrollBar.Value = viewInfo.BarPosition;
				if (viewInfo.BarPosition >= TopVisibleRow + Table.VisibleRowCount) 
					vScrollBar.Value = Math.Min(viewInfo.BarPosition - Table.VisibleRowCount + 1,  Properties.RecordCount - Table.VisibleRowCount + 1);
			}
		}

		/// <summary>
		/// While the popup is resized, scrolls down to keep the bar in view, or up when the view
		/// runs past the last record: 20 records, top 17 and 5 visible rows move the top back 2 to
		/// 15.
		/// </summary>
		private void SetBarVisible(int topRowIndex)
		{
			if (vScrollBar.Visible)
			{
				if (viewInfo.BarPosition >= topRowIndex + Table.VisibleRowCount)
				{
					vScrollBar.Value += Math.Max(0, viewInfo.BarPosition - ((topRowIndex + Table.VisibleRowCount) - 1));
				}
				else
				{
					if (topRowIndex + Table.VisibleRowCount > Properties.RecordCount)
						vScrollBar.Value -= topRowIndex + Table.VisibleRowCount - Properties.RecordCount;
				}
			}
		}

		protected int TopVisibleRow { get { return vScrollBar.Value; } }

		protected PersistentLookUpEdit Properties { get { return editor.Properties as PersistentLookUpEdit;} }

		/// <summary>
		/// A scroll bar is needed when all records don't fit, or when already scrolled and more
		/// records exist than visible rows.
		/// </summary>
		private bool IsNeededScrollBar { get { return (viewInfo.TableRect.Height < (Table.RowHeight * Properties.RecordCount)) || (vScrollBar.Value != 0 && Properties.RecordCount > Table.VisibleRowCount); } }

		protected LookUpEdit Editor { get {return editor as LookUpEdit;} }

		/// <summary>
		/// Row height, visible row count, columns and search state are shared with the owning
		/// editor through this object.
		/// </summary>
		internal TableInfo Table { get { return Editor.tableInfo; } }

		protected int MinColumnWidth { get { return 5; } }
		#endregion
	}

	#endregion LookUpDecorator
}
