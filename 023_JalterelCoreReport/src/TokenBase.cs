using System;
using System.Collections.Generic;
using System.ComponentModel;

using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Report
{
	public class TokenBase
	{
		internal const string PROPERTY_CAT_POSITION = "Position";
		internal const string PROPERTY_CAT_SIZE = "Size";

		public const uint CHANGED_LEFT = 0x00000001;
		public const uint CHANGED_WIDTH = 0x00000002;

		/// <summary>the name of this instance</summary>
		protected string _name;
		/// <summary>the parent of this instance</summary>
		protected Section _parent;
		/// <summary>the children of this instance</summary>
		protected List<TokenBase> _children;

		///<summary>Portrait position coordinates.</summary>
		protected float _pTop;
		protected float _lTop;
		protected float _lLeft;
		protected float _pLeft;
		///<summary>Portrait-oriented width.</summary>
		protected float _lWidth;
		protected float _pWidth;

        protected float _height;

		/// <summary>flags useful for reporting which pass the position or size was chaged</summary>
		protected uint _changedFlags;

		/// <summary>is this token part of a project comparison report</summary>
		protected bool _isProjComp;

		/// <summary>
		/// Shared orientation state. Top, Left and Width read and write the portrait or landscape
		/// field according to it.
		/// </summary>
		public OrientationData OrientationData { get; }

		/// <summary>
		/// -1 marks a token without an assigned key.
		/// </summary>
		protected int _key = -1;

		//===================															   
		// Constructor
		//===================
		public TokenBase(OrientationData orientationData)
		{
			this.OrientationData = orientationData;
		}

		/// <summary>
		/// Name of the token instance
		/// </summary>
		public string Name
		{
			get
			{
				if (this._name == null)
					return "";
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}

		/// <summary>
		/// Parent 
		/// </summary>
		[Browsable(false)]
		public Section Parent
		{
			get
			{
				return this._parent;
			}
			set
			{
				this._parent = value;
			}
		}

		/// <summary>
		/// Child tokens
		/// </summary>
		[Browsable(false)]
		public List<TokenBase> Children
		{
			get
			{
				// Created lazily. HasChildren and ChildrenCount read the field directly so they do
				// not allocate it.
				if (this._children == null)
					this._children = new List<TokenBase>(1);

				return this._children;
			}
		}

		/// <summary>
		/// Determines whether this project has tokens
		/// </summary>
		[Browsable(false)]
		public bool HasChildren
		{
			get
			{
				// false if List is null
				if (this._children == null)
					return false;
				// false if this project has no tokens
				if (this._children.Count == 0)
					return false;
				// else true
				return true;
			}
		}

		/// <summary>
		/// Count of child tokens
		/// </summary>
		[Browsable(false)]
		public int ChildrenCount
		{
			get
			{
				if (this._children == null)
					return 0;
				return this._children.Count;
			}
		}

		public int Key
		{
			get
			{
				return this._key;
			}
			set
			{
				this._key = value;
			}
		}

		/// <summary>
		/// Returns the first direct child with a matching key, or null. Grandchildren are not
		/// searched.
		/// </summary>
		public TokenBase FindChildByKey(int key)
		{
			foreach (TokenBase t in this.Children)
			{
				if (t.Key == key)
					return t;
			}
			return null;
		}

        //================================
        // Measurememts
        //================================

		/// <summary>
		/// Y position in report (from top)
		/// </summary>
		[Category(PROPERTY_CAT_POSITION)]
		public float Top
        {
            get
            {
				if (this.OrientationData.Orientation == PaperOrientation.Portrait)
					return this._pTop;
				else
					return this._lTop;
 
           }
            set
            {
				// Sections are clamped to a top of 0 or more; other tokens may take negative
				// values, which IsValidPosition then rejects.
				if ((this is Section) && value < 0)
					value = 0;

				if (this.OrientationData.Orientation == PaperOrientation.Portrait)
					this._pTop = value;
				else
					this._lTop = value;
			}
        }

		public float LTop
		{
			get
			{
				return this._lTop;
			}
			set
			{
				this._lTop = value;
			}
		}
		public float PTop
		{
			get
			{
				return this._pTop;
			}
			set
			{
				this._pTop = value;
			}
		}

		/// <summary>Gets the orientation independent left as a string.</summary>
		/// <remarks>Printport requires the short/long lefts to be backed up together.</remarks>
		public string TopOrientations
		{
			get
			{
                string sReturn = this._pTop.ToString(NumberFormats.EngNumFmtNoSep);
				// A landscape value of 0 is left out, so on a LoadBoth read it becomes a copy of
				// the portrait value.
				if (this._lTop != 0)
                    return sReturn + "|" + this._lTop.ToString(NumberFormats.EngNumFmtNoSep);
				else
					return sReturn;
			}
			set
			{
				// Deal with backwards-compatibility with old project files.
				if (this.OrientationData.OrientationToLoad == OrientationToLoad.All)
				{
					int idx = value.IndexOf('|');
					if (idx != -1)
					{
						StringToFloat(value.Substring(0, idx), out this._pTop);
						StringToFloat(value.Substring(idx + 1), out this._lTop);
					}
					else
					{
						StringToFloat(value, out this._pTop);
						// Without a separator, both orientations take the single value.
						this._lTop = this._pTop;
					}
				}
				else if (this.OrientationData.OrientationToLoad == OrientationToLoad.Landscape)
					StringToFloat(value, out this._lTop);
				else
					StringToFloat(value, out this._pTop);
			}
		}

		/// <summary>
		/// X Position on page (from left margin)
		/// </summary>
		[Category(PROPERTY_CAT_POSITION)]
		public float Left
        {
            get
            {
				if (this.OrientationData.Orientation == PaperOrientation.Portrait)
					return this._pLeft;
				else
					return this._lLeft;
			}
            set
            {
				if (this.OrientationData.Orientation == PaperOrientation.Portrait)
					this._pLeft = value;
				else
					this._lLeft = value;
			}
        }

		public float LLeft
		{
			get
			{
				return this._lLeft;
			}
			set
			{
				this._lLeft = value;
			}
		}

		public float PLeft
		{
			get
			{
				return this._pLeft;
			}
			set
			{
				this._pLeft = value;
			}
		}

		/// <summary>Gets the orientation independent left as a string.</summary>
		/// <remarks>Printport requires the short/long lefts to be backed up together.</remarks>
		public string LeftOrientations
		{
			get
			{
                string sReturn = this._pLeft.ToString( NumberFormats.EngNumFmtNoSep );
				// Same format and zero rule as TopOrientations.
				if (this._lLeft != 0)
                    return sReturn + "|" + this._lLeft.ToString( NumberFormats.EngNumFmtNoSep );
				else
					return sReturn;
			}
			set
			{
				// Deal with backwards-compatibility with old project files.
				if (this.OrientationData.OrientationToLoad == OrientationToLoad.All)
				{
					int idx = value.IndexOf('|');
					if (idx != -1)
					{
						StringToFloat(value.Substring(0, idx), out this._pLeft);
						StringToFloat(value.Substring(idx + 1), out this._lLeft);
					}
					else
					{
						StringToFloat(value, out this._pLeft);
						this._lLeft = this._pLeft;
					}
				}
				else if (this.OrientationData.OrientationToLoad == OrientationToLoad.Landscape)
					StringToFloat(value, out this._lLeft);
				else
					StringToFloat(value, out this._pLeft);
			}
		}

		/// <summary>
		/// Widthe in report (in inches)
		/// </summary>
		[Category(PROPERTY_CAT_SIZE)]
		public float Width
        {
            get
            {
				if (this.OrientationData.Orientation == PaperOrientation.Portrait)
					return this._pWidth;
				else
					return this._lWidth;
			}
			set
			{
				if (this.OrientationData.Orientation == PaperOrientation.Portrait)
					this._pWidth = value;
				else
					this._lWidth = value;
			}
        }

		public float LWidth
		{
			get
			{
				return this._lWidth;
			}
			set
			{
				this._lWidth = value;
			}
		}

		public float PWidth
		{
			get
			{
				return this._pWidth;
			}
			set
			{
				this._pWidth = value;
			}
		}

		/// <summary>
		/// Height in report (in inches)
		/// </summary>
		[Category(PROPERTY_CAT_SIZE)]
		public float Height
        {
            get
            {
				return this._height;
			}
			set
			{
				this._height = value;
			}
        }

		public bool IsProjectComparison
		{
			get { return this._isProjComp; }
			set { this._isProjComp = value; }
		}

		/// <summary>Realigns the short/long position members to be the same as the orientation of this instance.</summary>
		public void AlignOrientAttributes()
		{
			// Copies the current orientation's top, left and width onto the other one; height is
			// shared and is not copied.
			if (this.OrientationData.Orientation == PaperOrientation.Portrait)
			{
				this._lTop = this._pTop;
				this._lLeft = this._pLeft;
				this._lWidth = this._pWidth;
			}
			else
			{
				this._pTop = this._lTop;
				this._pLeft = this._lLeft;
				this._pWidth = this._lWidth;
			}
		}

		public void SetChanged(uint flag, bool changed)
		{
			if (changed)
				this._changedFlags |= flag;
			else
				this._changedFlags &= ~flag;
		}

		public bool IsChanged(uint flag)
		{
			return (this._changedFlags & flag) != 0;
		}

		/// <summary>
		/// Check if a token is going past the paper or bleed boundary.
		/// </summary>
		public virtual bool IsValidPosition()
		{
			// The base type never reports a valid position; Token overrides this.
			return false;
		}

		/// <summary>
		/// Copy to Peer
		/// </summary>
		protected void CopyValues(TokenBase peer)
		{
			peer._name		= this._name;
			// The parent reference is shared, not copied, so the copy reports the same section
			// without being added to its token list.
			peer._parent	= this._parent;
			peer._key		= this._key;

			peer._pTop		= this._pTop;
			peer._lTop		= this._lTop;
			peer._pLeft		= this._pLeft;
			peer._lLeft		= this._lLeft;
			peer._pWidth	= this._pWidth;
			peer._lWidth	= this._lWidth;
			peer._height	= this._height;

			peer._isProjComp = this._isProjComp;
		}

		/// <summary>
		/// Subclasses of Token need to implement this.
		/// </summary>
		public virtual TokenBase Copy()
		{
			// Base types return null; only subclasses produce a copy.
			return null;
		}

		/// <summary>parse a string into a float.</summary>
		protected static bool StringToFloat(string str, out float result)
		{
			// The returned success flag is ignored by the callers in this type.
			return Converter.StringToFloat(str, out result);
		}
	}
}
