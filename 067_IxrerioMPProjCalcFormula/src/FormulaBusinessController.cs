/*
 * Holds the state and change notification shared by the formula editors: a wrapped formula, a
 * name, a status hint, an image path and a title built from category and selector. Derived
 * controllers fill their own fields in their constructors, which run after this base constructor
 * has set Status and Name. Validate checks the name and then yields the derived ValidateFormula
 * results lazily. SaveValues writes the name to the formula before SaveFormulaValues writes the
 * rest.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula
{
	public abstract class FormulaBusinessController<TFormula> : IFormulaBusinessController, INotifyPropertyChangedHandler, INotifyPropertyChanged where TFormula : BaseFormula
	{
		[NotNull]	private const string CORE_UI_RESOURCES = "pack://application:,,,/Core.UI;component/Resources";

		[NotNull]	private string _category;
		[NotNull]	protected TFormula _formula;
		[CanBeNull] private string _image;
		[CanBeNull] private string _name;
		[NotNull]	private string _selector;
		[NotNull]	private string _status;

		public event PropertyChangedEventHandler PropertyChanged;
		public event Action<string> Warning;

		[NotNull]
		public abstract string Title { get; }

		public abstract void OnFocusChanged([NotNull] string focusedControl);
		protected abstract void SaveFormulaValues();

		[NotNull]
		protected abstract IEnumerable<string> ValidateFormula();

		protected FormulaBusinessController([NotNull] TFormula formula)
		{
			_formula = formula;
			Status = RS.PROJCALCFORMULA_UI_NAME;
			Name = _formula.Alias;
		}

		[NotNull]
		public virtual string InfoText { get { return string.Empty; } }

		#region IFormulaBusinessController Members

		[NotNull]
		public string Category
		{
			// Category and Selector have no getter and only feed FullTitle, so their setters
			// announce a FullTitle change rather than their own.
			set
			{
				_category = value;
				this.OnChange(() => FullTitle);
			}
		}

		public FormulaType FormulaType { get { return _formula.FormulaType; } }

		/// <summary>
		/// Unset parts format as empty text; with Title Deck, category A and selector 1 the result
		/// is Deck - A 1.
		/// </summary>
		[NotNull]
		public string FullTitle { get { return string.Format("{0} - {1} {2}", Title, _category, _selector); } }

		[CanBeNull]
		public string Image
		{
			get { return _image; }

			set
			{
				_image = value;
				this.OnChange(() => Image);
			}
		}

		public virtual IImageData[] ImageData { get { return new IImageData[0]; } }

		[NotNull]
		public string Selector
		{
			set
			{
				_selector = value;
				this.OnChange(() => FullTitle);
			}
		}

		public bool ShowInfo { get; protected set; }

		[CanBeNull]
		public string Name
		{
			get { return _name; }

			set
			{
				_name = value;
				this.OnChange(() => Name);
			}
		}

		[NotNull]
		public string Status
		{
			// A null field is replaced by an empty string on first read, so this getter never
			// returns null.
			get { return _status ?? (_status = string.Empty); }

			set
			{
				_status = value;
				this.OnChange(() => Status);
			}
		}

		/// <summary>
		/// Works on the formula object alone, so edits held in the controller count only after
		/// SaveValues has copied them over.
		/// </summary>
		public void CalculateAndSetAllVars()
		{
			_formula.Calculate();
			_formula.SetAllVars();
		}

		[NotNull]
		protected string GetImageString([NotNull] string imageName)
		{
			return string.Join("/", CORE_UI_RESOURCES, imageName);
		}

		public void OnChange([NotNull] string name)
		{
			// Copying the delegate to a local first means a handler removed between the null check
			// and the call cannot cause a null invocation.
			PropertyChangedEventHandler handlers = PropertyChanged;

			if (handlers != null)
			{
				handlers(this, new PropertyChangedEventArgs(name));
			}
		}

		public void OnChange<T>([CanBeNull] Expression<Func<T>> propertyExpression)
		{
			INotifyPropertyChangedExtensions.OnChange<T>(this, propertyExpression);
		}

		public void SaveValues()
		{
			_formula.Alias = Name;
			SaveFormulaValues();
		}

		protected void SendWarning(string warning)
		{
			SysAction.RunAction(Warning, warning);
		}

		[NotNull]
		public IEnumerable<string> Validate()
		{
			// Because this is an iterator, the fallback to DfltName and the name error happen only
			// when the result is enumerated.
			if (string.IsNullOrEmpty(Name))
			{
				Name = _formula.DfltName;
				yield return RS.PROJCALCFORMULA_UI_ERROR_NAME;
			}

			foreach (string error in ValidateFormula())
				yield return error;
		}

		#endregion IFormulaBusinessController Members
	}
}
