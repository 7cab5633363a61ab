/*
 * Keeps view styles in a hashtable keyed by style name and lets owners hook into how styles are
 * created, added and serialized. Creation goes through OnCreateViewStyle, which uses a style
 * supplied by a CreateViewStyle handler or else builds a plain ViewStyle. Every insertion passes
 * through the object-typed Add, which links the style to this table and raises StyleAdded.
 * RaiseIsNeedSerializeStyle lets a handler veto serializing a style, and the default is to
 * serialize.
 */
using System;
using System.Collections;
using System.ComponentModel.Design.Serialization;

namespace DevExpress.Utils {
	public class CreateViewStyleEventArgs : EventArgs {
		private string styleName;
		private string creatorName;
		private ViewStyle style;

		public CreateViewStyleEventArgs(string styleName, string creatorName) {
			this.styleName = styleName;
			this.creatorName = creatorName;
			this.style = null;
		}

		public string StyleName { get {	return styleName; } }
		public string CreatorName { get { return creatorName; } }
		public ViewStyle Style { get { return style; } set { style = value; } }
	}

	public class CheckIsNeedSerializeStyleEventArgs : EventArgs {
		private ViewStyle style;
		public bool NeedSerialize;

		public CheckIsNeedSerializeStyleEventArgs(ViewStyle style) {
			this.NeedSerialize = true;
			this.style = style;
		}

		public ViewStyle Style { get { return style; } }
	}

	[DesignerSerializer("DevExpress.Utils.ViewStyleCodeDomSerializer, DevExpress.Utils",
	"System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design")]
	public class ViewStyleHashtable : Hashtable {
		public event EventHandler StyleAdded;
		public event CheckIsNeedSerializeStyleEventHandler IsNeedSerializeStyle;
		public event CreateViewStyleEventHandler CreateViewStyle;

		public ViewStyleHashtable() {
			this.StyleAdded = null;
		}

		/// <summary>
		/// Uses the first unused name in the series "Style1", "Style2", and so on; for example,
		/// with Style1 and Style2 present it creates Style3.
		/// </summary>
		public ViewStyle Add() {
			int i = 1;
			while (true) {
				string s = "Style" + i.ToString();
				if (!this.Contains(s)) {
					return this.Add(s, (string)null);
				}
				i = (i + 1);
			}
		}

		public virtual ViewStyle CreateStyle(string styleName, string creator) {
			return OnCreateViewStyle(styleName, creator);
		}

		protected virtual ViewStyle OnCreateViewStyle(string styleName, string creator) {
			CreateViewStyleEventArgs e = new CreateViewStyleEventArgs(styleName, creator);
			if(this.CreateViewStyle != null) {
				this.CreateViewStyle(this, e);
				// If a handler leaves Style null, a default ViewStyle is created instead.
				if(e.Style != null) return e.Style;
			}
			return new ViewStyle(styleName, creator);
		}

		/// <summary>
		/// Hides Hashtable.Add. Values that are not ViewStyle objects are dropped silently. The
		/// style's collection field is pointed at this table before insertion, and a duplicate key
		/// throws from base.Add.
		/// </summary>
		public new void Add(object key, object value) {
			ViewStyle vs = value as ViewStyle;
			if(vs == null) return;
			vs.collection = this;
			base.Add(key, vs);
			RaiseOnStyleAdded(vs);
		}

		/// <summary>
		/// Removes the old entry through base.Remove, so CanDelete is not checked here.
		/// </summary>
		public void AddReplace(string key, object value) {
			if(Contains(key))
				base.Remove(key);
			Add(key, value);
		}

		public ViewStyle Add(string styleName, string creator) {
			if(this.Contains(styleName)) throw new ArgumentException("Style " + styleName + " already exists");
			ViewStyle res = OnCreateViewStyle(styleName, creator);
			// The key is the created style's own StyleName, so a handler that returns a style with
			// a different name stores it under that name.
			Add(res.StyleName, res);
			return res;
		}
		public ViewStyle this[string styleName] {
			get { return base[styleName] as ViewStyle; }
		}

		public void Remove(string styleName) {
			if(!this.Contains(styleName)) return;
			// Styles whose CanDelete is false remain in the table.
			if(this[styleName].CanDelete) base.Remove(styleName);
		}

		protected void RaiseOnStyleAdded(ViewStyle style) {
			// The sender is the added style, not the table; the serialization query below does the
			// same.
			if(StyleAdded != null) this.StyleAdded(style, new EventArgs());
		}

		internal bool RaiseIsNeedSerializeStyle(ViewStyle style) {
			bool res = true;
			if(this.IsNeedSerializeStyle != null) {
				CheckIsNeedSerializeStyleEventArgs e = new CheckIsNeedSerializeStyleEventArgs(style);
				this.IsNeedSerializeStyle(style, e);
				res = e.NeedSerialize;
			}
			return res;
		}
	}
}
