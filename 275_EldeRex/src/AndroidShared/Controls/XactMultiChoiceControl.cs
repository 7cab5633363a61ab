/*
 * Shows a text field whose text is the comma-joined list of chosen strings, and lets the user
 * change that choice through a single- or multi-select dialog opened from OnClick. Selections are
 * stored as indexes into _choices. Each path that changes them ends in UpdateTextFromSelections,
 * which rebuilds the text, applies placeholder text and notifies the listener: the SetSelections
 * overloads, the single-select callback, and the positive and negative dialog buttons. Dialogs are
 * found again by fragment tag, so handlers are hooked on construction and attach and unhooked on
 * detach.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using EldeRex.AndroidShared.Dialogs;
using Orientation = Android.Widget.Orientation;

namespace EldeRex.AndroidShared.Controls
{
	public class XactMultiChoiceControl : XactTextView, VelroFenTextViewListener
	{
		/// <summary>
		/// Receives the selected strings after an update that changed the displayed text; an update
		/// yielding the same text does not call it.
		/// </summary>
		public interface IOnSelectionChangedListener
		{
			void OnSelectionChanged(XactMultiChoiceControl multiChoiceView, List<string> selections);
		}

		private string _noChoicesText;
		private string _noSelectionsText;
		private List<string> _choices;
		/// <summary>
		/// Positions into _choices in the order they were added; the first entry leads the
		/// displayed text.
		/// </summary>
		private List<int> _selections;
		private IOnSelectionChangedListener _listener;

		public XactMultiChoiceControl(Context context) : base(context)
		{
			Initialize(context);
		}

		public XactMultiChoiceControl(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(context);
		}

		public XactMultiChoiceControl(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(context);
		}

		/// <summary>
		/// If a dialog is already registered under this control's tag, such as a retained one, its
		/// events are hooked here and its checked items are copied into _selections, so the control
		/// starts from what that dialog shows.
		/// </summary>
		private void Initialize(Context context)
		{
			Orientation = Orientation.Vertical;
			_selections = new List<int>();
			_choices = new List<string>();

			SetListener(this);

			if (SingleSelectDialog != null)
			{
				SingleSelectDialog.OnXactChoiceSelected += OnOptionSelected;
			}

			if (MultiSelectDialog != null)
			{
				MultiSelectDialog.OnXactMultiChoiceSelected += OnOptionSelected;
				MultiSelectDialog.OnPositiveButtonClicked += UpdateTextFromSelections;
				MultiSelectDialog.OnNegativeButtonClicked += OnCancelClicked;

				// Checked flags become indexes: CheckedItems [false, true, true] gives selections
				// [1, 2].
				for (var i = 0; i < MultiSelectDialog.CheckedItems.Count; ++i)
				{
					if (MultiSelectDialog.CheckedItems[i])
					{
						_selections.Add(i);
					}
				}
			}
		}

		/// <summary>
		/// With choices ["Red", "Green", "Blue"] and selections [2, 0] the text becomes "Blue,
		/// Red". The listener is compared against the text after Update, so placeholder text counts
		/// as the shown value.
		/// </summary>
		private void UpdateTextFromSelections()
		{
			var prev = Text;

			Text = string.Empty;

			if (_selections.Count != 0 && _choices.Count != 0)
			{
				Text = _choices[_selections[0]];
			}

			for (var i = 1; i < _selections.Count; ++i)
			{
				if (_choices.Count != 0)
				{
					Text = Text + ", " + _choices[_selections[i]];
				}
			}

			// Runs after the text is built so a no-choices or no-selections placeholder can
			// replace the empty string.
			Update();

			if (_listener != null && prev != Text)
			{
				_listener.OnSelectionChanged(this, GetSelectedChoices());
			}
		}

		/// <summary>
		/// Unhooks from any dialog still registered under the tags, so a dialog outliving this view
		/// stops calling into it.
		/// </summary>
		protected override void OnDetachedFromWindow()
		{
			if (SingleSelectDialog != null)
			{
				SingleSelectDialog.OnXactChoiceSelected -= OnOptionSelected;
			}

			if (MultiSelectDialog != null)
			{
				MultiSelectDialog.OnXactMultiChoiceSelected -= OnOptionSelected;
				MultiSelectDialog.OnPositiveButtonClicked -= UpdateTextFromSelections;
				MultiSelectDialog.OnNegativeButtonClicked -= OnCancelClicked;
			}
		}

		/// <summary>
		/// Removing each handler before adding it keeps one subscription per event even when
		/// Initialize or OnClick already added it.
		/// </summary>
		protected override void OnAttachedToWindow()
		{
			if (SingleSelectDialog != null)
			{
				SingleSelectDialog.OnXactChoiceSelected -= OnOptionSelected;
				SingleSelectDialog.OnXactChoiceSelected += OnOptionSelected;
			}

			if (MultiSelectDialog != null)
			{
				MultiSelectDialog.OnXactMultiChoiceSelected -= OnOptionSelected;
				MultiSelectDialog.OnXactMultiChoiceSelected += OnOptionSelected;
				MultiSelectDialog.OnPositiveButtonClicked -= UpdateTextFromSelections;
				MultiSelectDialog.OnPositiveButtonClicked += UpdateTextFromSelections;
				MultiSelectDialog.OnNegativeButtonClicked -= OnCancelClicked;
				MultiSelectDialog.OnNegativeButtonClicked += OnCancelClicked;
			}
		}

		public bool AllowsMultiSelect { get; set; }

		/// <summary>
		/// Keeps the given list itself; current selection indexes are not checked against it and
		/// the text is not rebuilt here.
		/// </summary>
		public void SetChoices(List<string> choices)
		{
			_choices = choices;
		}

		/// <summary>
		/// Every SetSelections overload does nothing while either dialog is registered under its
		/// tag.
		/// </summary>
		public void SetSelections(List<int> selections)
		{
			if (MultiSelectDialog == null && SingleSelectDialog == null)
			{
				_selections.Clear();
				_selections.AddRange(selections);
				UpdateTextFromSelections();
			}
		}

		/// <summary>
		/// Each string maps to its first equal index in _choices; unknown strings are dropped and a
		/// repeated string adds the same index twice.
		/// </summary>
		public void SetSelections(List<string> selections)
		{
			if (MultiSelectDialog == null && SingleSelectDialog == null)
			{
				_selections.Clear();

				foreach (var choice in selections)
				{
					var selectionIndex = _choices.FindIndex(choice.Equals);
					if (selectionIndex != -1)
					{
						_selections.Add(selectionIndex);
					}
				}
				UpdateTextFromSelections();
			}
		}

		public void SetSelections(params string[] selections)
		{
			if (MultiSelectDialog == null && SingleSelectDialog == null)
			{
				_selections.Clear();

				foreach (var choice in selections)
				{
					var selectionIndex = _choices.FindIndex(choice.Equals);
					if (selectionIndex != -1)
					{
						_selections.Add(selectionIndex);
					}
				}
				UpdateTextFromSelections();
			}
		}

		public void SetSelections(params int[] selections)
		{
			if (MultiSelectDialog == null && SingleSelectDialog == null)
			{
				_selections.Clear();

				// Indexes are stored as given, so each must be a valid position in _choices when
				// the text is rebuilt.
				foreach (var selection in selections)
				{
					_selections.Add(selection);
				}
				UpdateTextFromSelections();
			}
		}

		public int[] GetSelectedPositions()
		{
			return _selections.ToArray();
		}

		public List<string> GetSelectedChoices()
		{
			var ret = new List<string>();
			for (var i = 0; i < _selections.Count; i++)
			{
				ret.Add(_choices[_selections[i]]);
			}
			return ret;
		}

		public void SetOnSelectionChangedListener(IOnSelectionChangedListener listener)
		{
			_listener = listener;
		}

		public string NoChoicesText
		{
			set
			{
				_noChoicesText = value;
				UpdateTextFromSelections();
			}
		}

		public string NoSelectionsText
		{
			set
			{
				_noSelectionsText = value;
				UpdateTextFromSelections();
			}
		}

		/// <summary>
		/// An empty choice list takes precedence over an empty selection; a null placeholder leaves
		/// the built text in place.
		/// </summary>
		private void Update()
		{
			if (_choices.Count == 0 && _noChoicesText != null)
			{
				Text = _noChoicesText;
			}
			else if (_selections.Count == 0 && _noSelectionsText != null)
			{
				Text = _noSelectionsText;
			}
		}

		/// <summary>
		/// These tags are the same for every instance, so lookups find a dialog by kind rather than
		/// by owning control.
		/// </summary>
		private static string MultiSelectDialogTag => $"{nameof(XactMultiChoiceControl)}.MultiSelect";

		private XactChoiceDialogFragment SingleSelectDialog => FragmentManager?.FindFragmentByTag(SingleSelectDialogTag) as XactChoiceDialogFragment;

		private static string SingleSelectDialogTag => $"{nameof(XactMultiChoiceControl)}.SingleSelect";

		private XactMultiChoiceDialogFragment MultiSelectDialog => FragmentManager?.FindFragmentByTag(MultiSelectDialogTag) as XactMultiChoiceDialogFragment;

		public override DataEntryType DataEntryType => DataEntryType.Touch;

		/// <summary>
		/// Replaces the whole selection with the one index; position -1 leaves the selection
		/// untouched.
		/// </summary>
		private void OnOptionSelected(XactChoiceDialogFragment sender, int position, string selectedValue)
		{
			if (position == -1)
			{
				return;
			}

			_selections.Clear();
			_selections.Add(position);
			UpdateTextFromSelections();
		}

		/// <summary>
		/// Ticks only edit _selections, appending without duplicates in click order; the text is
		/// rebuilt later by a button handler.
		/// </summary>
		private void OnOptionSelected(XactMultiChoiceDialogFragment sender, int position, bool isSelected)
		{
			if (isSelected)
			{
				if (false == _selections.Contains(position))
				{
					_selections.Add(position);
				}
			}
			else
			{
				_selections.Remove(position);
			}
		}

		public void OnCancelClicked()
		{
			MultiSelectDialog.CancelMultiChoiceSelections();
			UpdateTextFromSelections();
		}

		/// <summary>
		/// The single-select dialog opens at the sole selected index, or 0 when none or several are
		/// selected: [3] opens at 3, [1, 2] at 0. Without a FragmentManager the dialog is built but
		/// not shown.
		/// </summary>
		public void OnClick(XactTextView view)
		{
			if (AllowsMultiSelect)
			{
				var dialog = XactMultiChoiceDialogFragment.Create(null, _choices.ToArray(), _selections.ToArray());
				// Handlers added here are found again by tag in Initialize and OnAttachedToWindow
				// if the control is recreated.
				dialog.RetainInstance = true;

				dialog.OnXactMultiChoiceSelected += OnOptionSelected;
				dialog.OnPositiveButtonClicked += UpdateTextFromSelections;
				dialog.OnNegativeButtonClicked += OnCancelClicked;

				if (FragmentManager != null)
				{
					dialog.Show(FragmentManager, MultiSelectDialogTag);
				}
			}
			else
			{
				var selection = _selections.Count == 1 ? _selections[0] : 0;
				var dialog = XactChoiceDialogFragment.Create(null, _choices.ToArray(), selection);
				dialog.RetainInstance = true;

				dialog.OnXactChoiceSelected += OnOptionSelected;

				if (FragmentManager != null)
				{
					dialog.Show(FragmentManager, SingleSelectDialogTag);
				}
			}
		}
	}
}
