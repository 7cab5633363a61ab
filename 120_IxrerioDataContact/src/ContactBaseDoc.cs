/*
 * Base for contact documents. It stores name, quick code and reference as attributes and exposes
 * five child collections: addresses, contact methods, notes, groups and photos. Each child wrapper
 * is created on first access with this document as its parent and cached in a field. Setters copy
 * the given content into that wrapper through Assign rather than replacing it. DestroySubElements
 * clears the cached wrappers before the base teardown, so the next access builds fresh ones.
 */
#region Imports

using System;
using Core.Sys;
using Ixrerio.Data.Res;

#endregion

namespace Ixrerio.Data.Contact
{
	public abstract class ContactBaseDoc : XactDocContained, IContactDoc
	{
		#region Definitions

		internal static readonly XMLTag ATTR_NAME				= XMLTagStrings.GetTag("name");
		internal static readonly XMLTag ATTR_QCODE				= XMLTagStrings.GetTag("qcode");
		internal static readonly XMLTag ATTR_REFERENCE			= XMLTagStrings.GetTag("reference");

		#endregion

		/// <summary>
		/// These cached wrappers stay null until their property is first read and are reset by
		/// DestroySubElements.
		/// </summary>
		private AddressesDoc		_addressesDoc;
		private ContactMethodsDoc	_methodsDoc;
		private ContactNotesDoc		_notesDoc;
		private ContactGroupsDoc	_groupsDoc;
		private ContactPhotosDoc	_photosDoc;

		protected ContactBaseDoc(XMLTag tagName) : base(tagName)
		{
		}

		protected ContactBaseDoc(XMLTag tagName, string type) : base(tagName, type)
		{
		}

		protected ContactBaseDoc(ContactBaseDoc peer) : base(peer)
		{
		}

		protected ContactBaseDoc(XactDoc parent, XMLTag tagName) : base(parent, tagName)
		{
		}

		protected ContactBaseDoc(XactDoc parent, XMLTag tagName, string type) : base(parent, tagName, type)
		{
		}

		protected override void DestroySubElements()
		{
			// Drops the cached wrappers before the base call so that none is reused once the
			// sub-elements are destroyed.
			_addressesDoc = null;
			_methodsDoc = null;
			_notesDoc = null;
			_groupsDoc = null;
			_photosDoc = null;
			base.DestroySubElements();
		}
		public string Name
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_NAME); }
			set { Write(ATTR_NAME, value); }
		}

		public string QuickCode
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_QCODE); }
			set { Write(ATTR_QCODE, value); }
		}

		public string Reference
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_REFERENCE); }
			set { Write(ATTR_REFERENCE, value); }
		}

		[NotNull]
		public AddressesDoc Addresses
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get
			{
				// The wrapper is created lazily with this document as parent, which is why the
				// getter never returns null.
				if (_addressesDoc == null)
				{
					_addressesDoc = new AddressesDoc(this);
				}

				return _addressesDoc;
			}

			set
			{
				// The getter runs first and creates the wrapper if needed, then the content is
				// assigned into it. The reference in _addressesDoc is never replaced by the value
				// passed in.
				Addresses.Assign(value);
			}
		}

		public ContactMethodsDoc ContactMethods
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get
			{
				if (_methodsDoc == null)
				{
					_methodsDoc = new ContactMethodsDoc(this);
				}

				return _methodsDoc;
			}

			set
			{
				// Follows the same create-then-Assign pattern as Addresses, as do the Notes,
				// Groups and Photos setters.
				ContactMethods.Assign(value);
			}
		}

		public ContactNotesDoc Notes
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get
			{
				if (_notesDoc == null)
				{
					_notesDoc = new ContactNotesDoc(this);
				}

				return _notesDoc;
			}

			set
			{
				Notes.Assign(value);
			}
		}

		public ContactGroupsDoc Groups
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get
			{
				if (_groupsDoc == null)
				{
					_groupsDoc = new ContactGroupsDoc(this);
				}

				return _groupsDoc;
			}

			set
			{
				Groups.Assign(value);
			}
		}

		public ContactPhotosDoc Photos
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get
			{
				if (_photosDoc == null)
				{
					_photosDoc = new ContactPhotosDoc(this);
				}

				return _photosDoc;
			}

			set
			{
				Photos.Assign(value);
			}
		}
	}
}
