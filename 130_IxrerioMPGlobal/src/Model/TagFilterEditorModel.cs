/*
 * State holders for editing tag filters. TagFilterEditorBaseModel keeps one filter's chosen tag,
 * negation, comparison and the visibility and values of each field kind; TagFilterChangedEventArgs
 * carries a selected tag; and TagFilterEditorPaneModel keeps check-state flags and a tag list for
 * the pane. None hold logic beyond their constructors' defaults.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model
{
	public class TagFilterEditorBaseModel : IModel
	{
		public IXm8State State
		{
			get; 
			set;
		}

		public List<TagCollection> AllTags
		{
			get; 
			set;
		}
		
		//Tags
		public string TagsSelectedItem
		{
			get;
			set;
		}

		public ObservableCollection<string> TagsItems
		{
			get; 
			set;
		}
		
		//Negate
		public bool Negate
		{
			get; 
			set;
		}
		
		//Comparison
		public ComparisonEnum FilterSelectedItem
		{
			get;
			set;
		}
		
		public ObservableCollection<string> FilterItems
		{
			get;
			set;
		}
		
		public bool Criteria1Visible
		{
			get;
			set;
		}

		public bool Criteria2Visible
		{
			get;
			set;
		}
		
			//Contact
		public bool ContactFieldsVisible
		{
			get;
			set;
		}

		public string ContactField1Text
		{
			get;
			set;
		}
			
			//Currency
		public bool CurrencyFieldsVisible
		{
			get;
			set;
		}

		public double CurrencyField1Val
		{
			get;
			set;
		}
		/// <summary>
		/// The currency, date and number kinds each have a second value alongside the first.
		/// </summary>
		public double CurrencyField2Val
		{
			get;
			set;
		}
		
		public bool DateFieldsVisible
		{
			get; 
			set;
		}
		public XWDateTime DateField1Selection
		{
			get;
			set;
		}

		public XWDateTime DateField2Selection
		{
			get;
			set;
		}

		public bool NumberFieldsVisible
		{
			get;
			set;
		}
		
		public double NumberField1Val
		{
			get;
			set;
		}

		public double NumberField2Val
		{
			get;
			set;
		}

		public bool ComboFieldsVisible
		{
			get;
			set;
		}

		public string ComboField1Selected
		{
			get;
			set;
		}

		public List<string> ComboField1Items
		{
			get;
			set;
		}

		public bool TextFieldsVisible
		{
			get;
			set;
		}

		public string TextField1Text
		{
			get;
			set;
		}

		/// <summary>
		/// Starts as an empty list, unlike AllTags, which stays null until it is set.
		/// </summary>
		internal List<TagCollection> ListAllTags = new List<TagCollection>();

		public TagFilterEditorBaseModel(IXm8State state)
		{
			State = state;
			// Only TagsItems is created here; FilterItems, ComboField1Items and AllTags start
			// null.
			TagsItems = new ObservableCollection<string>();
		}
	}

	public class TagFilterChangedEventArgs : EventArgs
	{
		/// <summary>
		/// The reference is fixed at construction.
		/// </summary>
		private readonly Tag _tagSelected;
		public Tag TagSelected
		{
			get { return _tagSelected; }
		}

		public TagFilterChangedEventArgs(Tag t)
		{
			_tagSelected = t;
		}
	}

	public class TagFilterEditorPaneModel : IModel
	{
		public IXm8State State
		{
			get;
			set;
		}

		public bool AllChecked
		{
			get; 
			set;
		}

		public bool AnyChecked
		{
			get;
			set;
		}

		public bool AddLinkEnabled
		{
			get; 
			set;
		}

		public List<TagCollection> AllTags = new List<TagCollection>();
		
		public TagFilterEditorPaneModel(IXm8State state)
		{
			State = state;
			// Starts with AllChecked false and AnyChecked true, and AllTags is already an empty
			// list.
			AllChecked = false;
			AnyChecked = true;
		}
	}
}
