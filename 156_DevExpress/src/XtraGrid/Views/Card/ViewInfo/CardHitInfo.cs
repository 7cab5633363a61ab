using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Persistent;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Painters;
using DevExpress.Utils;
namespace DevExpress.XtraGrid.Views.Card.ViewInfo { 
	/// <summary>
	/// Card View HitTest Information class
	/// </summary>
	public class CardHitInfo {
		/// <summary>
		/// Empty constructor
		/// </summary>
		public CardHitInfo() { 
			// A new instance starts in the cleared state and stays invalid until HitPoint is set.
			Clear();
		}
		/// <summary>
		/// Clears this instance
		/// </summary>
		public void Clear() { 
			// Column is nulled and RowHandle set to InvalidRowHandle, so stale values from an
			// earlier hit never carry over.
			Column = null; RowHandle = GridControl.InvalidRowHandle; HitTest = CardHitTest.None;
			// (-1000, -1000) marks a cleared instance. IsValid tests only X against -1000, so any
			// hit point whose X is -1000 also reads as invalid.
			HitPoint = new Point(-1000, -1000);
		}
		/// <summary>
		/// Gets a value indicating whether the stored information is valid
		/// </summary>
		public bool IsValid { 
			// Every In* property checks this first, so a cleared instance answers false to all of
			// them whatever HitTest holds.
			get { return HitPoint.X != -1000; }
		}
		/// <summary>
		/// Gets a value that indicates whether the hit was result of a mouse click 
		/// occurred within field related controls
		/// </summary>
		public bool InField { 
			// Field, FieldCaption and FieldValue all count, so callers need not test each part
			// separately.
			get { return IsValid && (HitTest == CardHitTest.Field || HitTest == CardHitTest.FieldCaption || HitTest == CardHitTest.FieldValue); }
		}
		/// <summary>
		/// Gets a value that indicates whether the hit was result of a mouse click 
		/// occurred within any card field or related controls
		/// </summary>
		public bool InCard {
			// Anything but None and Separator counts as inside a card, including the card buttons,
			// not just fields.
			get { return IsValid && HitTest != CardHitTest.None  && HitTest != CardHitTest.Separator; }
		}
		/// <summary>
		/// Gets a value that indicates whether the hit was result of a mouse click 
		/// occurred within card header buttons
		/// </summary>
		public bool InCardButtons {
			// Only the up and down buttons count; other card areas are excluded.
			get { return IsValid && (HitTest == CardHitTest.CardUpButton || HitTest == CardHitTest.CardDownButton); }
		}
		/// <summary>
		/// Gets or sets related grid column object .
		/// </summary>
		public GridColumn Column;
		/// <summary>
		/// Gets or sets related row's handle
		/// </summary>
		public int RowHandle;
		/// <summary>
		/// Gets or sets the result of mouse inspection
		/// </summary>
		public CardHitTest HitTest;
		/// <summary>
		/// Gets or sets the coordinates of mouse point
		/// </summary>
		public Point HitPoint;
		/// <summary>
		/// Determines whether the specified Object is equal to the current Object
		/// </summary>
		/// <param name="e"><see cref="CardHitInfo"/> object</param>
		public virtual bool IsEquals(CardHitInfo e) {
			// Only RowHandle and HitTest are compared. Column and HitPoint are ignored, so two
			// hits of the same kind on different fields of one card count as equal. e must not be
			// null.
			return RowHandle == e.RowHandle && HitTest == e.HitTest;
		}
	}
	/// <summary>
	/// Provides information about Card View's areas
	/// </summary>
	public class CardViewRects {
		/// <summary>
		/// Empty constructor
		/// </summary>
		public CardViewRects() {
			Clear();
		}
		/// <summary>
		/// Clears this instance
		/// </summary>
		public void Clear() {
			ClipRectangle = Window = Client = Cards = Rectangle.Empty;
		}
		/// <summary>
		/// Gets or sets the clip rectangle
		/// </summary>
		public Rectangle ClipRectangle;
		/// <summary>
		/// Gets or sets the client area of the view
		/// </summary>
		public Rectangle Window;
		/// <summary>
		/// Gets or sets the client area
		/// </summary>
		public Rectangle Client;
		/// <summary>
		/// Gets or sets the cards area
		/// </summary>
		public Rectangle Cards;
	}
	/// <summary>
	/// Provides information about a card
	/// </summary>
	public class CardInfo {
		/// <summary>
		/// Empty constructor
		/// </summary>
		public CardInfo() {
			// Each card gets its own ConditionInfo instance, so format state is never shared
			// between cards.
			ConditionInfo = new XtraGrid.Views.Base.ViewInfo.ConditionInfo();
			UpButtonRect = DownButtonRect = CardRect = CaptionRect = DataRect = BorderRect = Rectangle.Empty;
			Fields = new ArrayList();
			// Fields starts as an empty list but FieldsCache stays null until assigned, so
			// look-ups must check it for null first.
			FieldsCache = null;
			// RowHandle starts at 0 here, unlike CardHitInfo.Clear, which uses
			// GridControl.InvalidRowHandle.
			CardCaption = ""; RowHandle = 0; VertIndex = HorzIndex = 0; CanScrollDown = false;
		}
		/// <summary>
		/// Gets or sets an entire card's rectangle
		/// </summary>
		public Rectangle CardRect;
		/// <summary>
		/// Gets or sets a card's caption rectangle
		/// </summary>
		public Rectangle CaptionRect;
		/// <summary>
		/// Gets or sets a card's data rectangle
		/// </summary>
		public Rectangle DataRect;
		/// <summary>
		/// Gets or sets a card's Up navigation button's rectangle
		/// </summary>
		public Rectangle UpButtonRect;
		/// <summary>
		/// Gets or sets a card's Down navigation button's rectangle
		/// </summary>
		public Rectangle DownButtonRect;
		/// <summary>
		/// Gets or sets a card's border rectangle
		/// </summary>
		public Rectangle BorderRect;
		/// <summary>
		/// Gets or sets a card's caption's text
		/// </summary>
		public string CardCaption;
		/// <summary>
		/// Gets or sets the related row's handle
		/// </summary>
		public int RowHandle;
		/// <summary>
		/// Gets or sets a card's horizontal position
		/// </summary>
		public int HorzIndex;
		/// <summary>
		/// Gets or sets a card's vertical position
		/// </summary>
		public int VertIndex;
		/// <summary>
		/// Gets or sets a <see cref="XtraGrid.Views.Base.ViewInfo.ConditionInfo"/> object that represents
		/// a FormatCondition provided for this card
		/// </summary>
		public ConditionInfo ConditionInfo;
		/// <summary>
		/// Gets or sets the value indicating whether a card can be scrolled down
		/// </summary>
		public bool CanScrollDown;
		/// <summary>
		/// Gets or sets an ArrayList object that contains all paintable fields for this card
		/// </summary>
		public ArrayList Fields;
		/// <summary>
		/// Gets or sets a hashtable object that maps painted field's column to a <see cref="CardFieldInfo"/> object
		/// </summary>
		public Hashtable FieldsCache;
	}
	/// <summary>
	/// Provides information about a card's field
	/// </summary>
	public class CardFieldInfo {
		/// <summary>
		/// Empty constructor
		/// </summary>
		public CardFieldInfo() {
			FieldBorderRect = FieldRect = FieldCaptionRect = FieldValueRect = Rectangle.Empty;
			FieldCaption = "";
			// Column, Persistent, ViewInfo and Style stay null until the field is filled in, so
			// painting code must set them before use.
			Column = null;
			Persistent = null;
			ViewInfo = null;
			Style = null;
		}
		/// <summary>
		/// Gets or sets an entire field's rectangle
		/// </summary>
		public Rectangle FieldRect;
		/// <summary>
		/// Gets or sets a field's border's rectangle
		/// </summary>
		public Rectangle FieldBorderRect;
		/// <summary>
		/// Gets or sets a field caption's rectangle
		/// </summary>
		public Rectangle FieldCaptionRect;
		/// <summary>
		/// Gets or sets a field value's rectangle
		/// </summary>
		public Rectangle FieldValueRect;
		/// <summary>
		/// Gets or sets a currently used <see cref="PersistentBaseEdit"/> object
		/// </summary>
		public PersistentBaseEdit Persistent;
		/// <summary>
		/// Gets or sets a currently used <see cref="BaseEditViewInfo"/> object
		/// </summary>
		public BaseEditViewInfo ViewInfo;
		/// <summary>
		/// Gets or sets a <see cref="ViewStyle"/> object that's been used to paint a field
		/// </summary>
		public ViewStyle Style;
		/// <summary>
		/// Get or sets a related to this field <see cref="GridColumn"/> object
		/// </summary>
		public GridColumn Column;
		/// <summary>
		/// Gets or sets a field's caption
		/// </summary>
		public string FieldCaption;
	}
}
