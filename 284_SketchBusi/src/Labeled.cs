/*
 * A scene object that carries a name. Depending on the hasLabel flag fixed at construction, the
 * name is held either in a private field or as the text of a child Lbl object. The Name and
 * ShowLabel properties go to the Lbl child when one exists and otherwise fall back to the field or
 * to defaults. The property API (GetProperties, GetProperty, SetProperty) exposes both values, and
 * any name change goes through the virtual Rename. Read and Write persist the private name only
 * for unlabeled objects; labeled ones leave their text to the contained Lbl.
 */
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
	[System.Serializable]
	public class Labeled : Base
	{
		/// <summary>
		/// Built once when the class is initialized, from a fresh list to which AddToTypeIDs
		/// appends TypeID.Labeled.
		/// </summary>
		private static readonly TypeIDs _typeIDs = InitTypeIDs();

		private string _name;
		private bool _hasLabel;

		/// <summary>
		/// Protected and static, so derived classes can add Labeled to their own type-ID lists.
		/// </summary>
		protected static void AddToTypeIDs(TypeIDs typeIDs)
		{
			typeIDs.Add(TypeID.Labeled);
		}

		private static TypeIDs InitTypeIDs()
		{
			TypeIDs typeIDs = new TypeIDs();
			AddToTypeIDs(typeIDs);
			return typeIDs;
		}

		protected Labeled(ObjectsContainer container, TypeID objType, SktID objID, bool hasLabel, TypeIDs typeIDs)
			: base(container, objType, objID, typeIDs)
		{
			Construct();
			_hasLabel = hasLabel;
			// No child Lbl is created while the container is reading; this avoids a second Lbl
			// beside any that the read supplies.
			if (_hasLabel && (!container.IsReading)) CreateChildLabel();
		}

		private void Construct()
		{
			_name = "";
		}

		private void CreateChildLabel()
		{
			Lbl lbl = AddChildObject<Lbl>();
			lbl.SetJustify(SK_TEXT_JUSTIFY.SK_TEXT_CENTER);
		}

		/// <summary>
		/// Handles PropID.Name only; any other ID returns a new, untouched Result. The value must
		/// be a string, or the cast throws.
		/// </summary>
		protected Result SetNameProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
		{
			Result result = new Result();

			if (prop.ID == PropID.Name)
			{
				string s = ((string)prop.Value).Trim();
				if (!result.IsError()) result = Rename(s);
			}

			return result;
		}

		public string Name
		{
			get
			{
				// With a Lbl child, its text takes precedence over _name. Without one, _name is
				// used even on labeled objects.
				if (_hasLabel)
				{
					Lbl lbl = GetLabel();
					if (lbl != null) return lbl.Text;
				}
				return _name;
			}
			set
			{
				if (_hasLabel)
				{
					Lbl lbl = GetLabel();
					if (lbl != null)
						lbl.Text = value;
					else _name = value;
				}
				else _name = value;
			}
		}

		public bool ShowLabel
		{
			get
			{
				// Reports false for unlabeled objects or a missing Lbl, and the setter below
				// silently ignores both cases.
				if (!_hasLabel) return false;
				Lbl lbl = GetLabel();
				return lbl != null && lbl.IsVisible;
			}
			set
			{
				if (_hasLabel)
				{
					Lbl lbl = GetLabel();
					if (lbl != null)
						lbl.IsVisible = value;
				}
			}
		}

		public Lbl GetLabel()
		{
			// Returns the first Lbl child, so only that one label is ever read or changed through
			// this class.
			return !_hasLabel ? null : GetFirstChildOfType<Lbl>();
		}

		public void UpdateLabelPosition()
		{
			if (_hasLabel)
			{
				Lbl lbl = GetLabel();
				if (lbl != null)
				{
					// Labels placed by the user, not set to auto position, keep their position.
					if (lbl.IsAutoPosition)
					{
						PointD pos = GetAutoLabelPosition();
						lbl.Position = pos;
					}
				}
			}
		}

		public virtual PointD GetAutoLabelPosition()
		{
			// Default for objects with no geometry-based position; derived classes override it to
			// place the label.
			return PointD.Origin;
		}

		public virtual void GetFormattedSubLabelText(View view, out string formatted)
		{
			formatted = "";
		}

		/// <summary>
		/// Names are compared with string.CompareTo, which uses the current culture. The check
		/// applies only under a Labeled parent, and Rename in this class does not call it.
		/// </summary>
		public virtual Result ValidateName(string name)
		{
			// uniqueness is the only way to "fail" this this validation at this level
			Result result = new Result();

			Base prnt = Parent;
			if (prnt != null)
			{
				if (prnt.IsA(TypeID.Labeled))
				{
					Labeled l = (Labeled)prnt;
					if (l.Name != null && l.Name.CompareTo(name) == 0)
					{
						result.Set(ResultCodes.RC_OBJECT_NAME_NOT_UNIQUE);
					}
					else
					{
						foreach (Labeled ll in l.ChildrenOfType<Labeled>())
						{
							if (ll.Name != null && ll.Name.CompareTo(name) == 0)
							{
								result.Set(ResultCodes.RC_OBJECT_NAME_NOT_UNIQUE);
								break;
							}
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// This base version always succeeds; overrides can return an error Result to refuse a
		/// name.
		/// </summary>
		public virtual Result Rename(string newName)
		{
			Name = newName;
			return new Result();
		}

		/// <summary>
		/// Name is always valid, while ShowLabel is valid only for labeled objects. A null property
		/// is never valid.
		/// </summary>
		public override bool IsValidProperty(Property prop)
		{
			if (prop != null)
			{
				switch (prop.ID)
				{
					case PropID.Name:
						return true;

					case PropID.ShowLabel:
						return _hasLabel;

					default:
						return base.IsValidProperty(prop);
				}
			}
			return false;
		}

		protected override bool CopyFrom(Base srcObj, Fixup<SktID> pFixup, SktIDPath pPath)
		{
			Labeled srcLabeled = (Labeled)srcObj;

			if (!base.CopyFrom(srcObj, pFixup, pPath)) return false;
			if (!srcObj.IsA(TypeID.Labeled)) return false;

			// When this object is labeled but the source is not, no name data is copied here.
			if (!_hasLabel)
				// only do if this level of the class hierarchy is not handling the label since that
				// is the only place we know how to handle the case of copying the label.
				_name = srcLabeled._name;
			else if (srcLabeled._hasLabel)
			{
				Lbl lbl = GetLabel();
				// This object is labeled but has no Lbl child yet, so the source name is kept in
				// _name, which Name falls back to.
				if (lbl == null)
					_name = srcLabeled._name;
				else
				{
					Lbl lblSrc = srcLabeled.GetLabel();
					if (lblSrc != null)
					{
						// text and position are handled by the Lbl itself, handle the other stuff in the Labeled Class
						lbl.IsVisible = lblSrc.IsVisible;
					}
				}
			}

			return true;
		}

		public override bool Read(InStream stream)
		{
			if (!base.Read(stream)) return false;

			if (!_hasLabel)
			{
				string name = string.Empty;
				// ATTR_SKT_FN_NAME is preferred. The default-name field is used only when the
				// first is absent and non-empty, otherwise _name stays empty.
				if (!stream.ReadField(SketchTag.ATTR_SKT_FN_NAME, ref name))
				{
					if (stream.ReadField(SketchTag.ATTR_SKT_FN_DEFAULT_NAME, ref name) && (name.Length > 0))
						_name = name;
				}
				else
				{
					_name = name;
				}
			}

			return true;
		}

		[SktSketchSchemaElement(ClassName = "Sketch.Busi.Lbl", IsContained = true, Recurrance = SktRecurrance.ZeroToOne)]
		public override void Write(OutStream stream)
		{
			base.Write(stream);
			if (!_hasLabel)
			{
				// An empty name writes no field, which Read turns back into an empty _name.
				if (_name.Length > 0)
					stream.WriteField(SketchTag.ATTR_SKT_FN_NAME, _name);
			}
		}

		public override void GetProperties(Properties props)
		{
			base.GetProperties(props);

			AddProperty(PropID.Name, props);
			AddProperty(PropID.ShowLabel, props);
		}

		public override bool GetProperty(PropID id, Property prop)
		{
			switch (id)
			{
				case PropID.Name:
					prop.Value = Name;
					prop.UIName = RC.GetStr("NAME");
					prop.Mergable = false;
					prop.TextMask = "256c";
					break;

				case PropID.ShowLabel:
					{
						// For a labeled object with no Lbl child, this still returns true but
						// leaves prop unset.
						if (!_hasLabel) return false;
						Lbl lbl = GetLabel();
						if (lbl != null)
						{
							prop.Value = lbl.IsVisible;
							prop.UIName = RC.GetStr("SHOW_LABEL");
						}
					}
					break;
				default:
					return base.GetProperty(id, prop);
			}
			return true;
		}

		public override Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
		{
			Result result = new Result();

			switch (prop.ID)
			{
				case PropID.Name:
					string s = ((string)prop.Value).Trim();
					// Here we previously would not let you rename the object to an empty string. We have
					// decided that if validation at higher levels complains about that, then that doesn't 
					// belong here, so let's have the next object up the chain handle the validation, cause
					// it knows better than we can about what kind of name is being sane...
					if (!result.IsError()) result = Rename(s);
					break;

				case PropID.ShowLabel:
					{
						// Unlike GetProperty, which returns false, setting ShowLabel on an
						// unlabeled object reports RC_ERROR. A missing Lbl child is ignored.
						if (!_hasLabel)
							return new Result(ResultCodes.RC_ERROR);
						Lbl lbl = GetLabel();
						if (lbl != null) lbl.IsVisible = (bool)prop.Value;
					}
					break;

				default:
					result = base.SetProperty(prop, ref updateFlags, dependentProps);
					break;
			}
			return result;
		}
	}
}
