using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Text.RegularExpressions;

using Core.UI;
using Ixrerio.MP.ProjCalcFormula.Presenter;
using Ixrerio.MP.ProjCalcFormula;
using StringData = Ixrerio.MP.ProjCalcFormula.StringData;

namespace Ixrerio.UI.ProjCalcFormula
{
	/// <summary>
	/// The main view of the UI.
	/// This view maps to a generic UI view so the presenter can verify at runtime
	/// that it is a View and that its ViewType is correct.
	/// </summary>
	public partial class FormulaView : FormulaViewWrapper
	{
        /// <summary>
        /// The constructor.
        /// </summary>
		public FormulaView()
        {
            InitializeComponent();
            _name.Focus();
        }

        protected override void OnClosedCleanUp()
        {
            // Unhooks the same two handlers OnInitialize attached, so the presenter keeps no
            // reference to a closed view.
            _presenter.SetFocusOnName -= this.SetFocusOnName;
            _presenter.ShowInfoWindow -= ShowInfoWindow;
            base.OnClosedCleanUp();
        }

        /// <summary>
        /// Set me, as well as the object, to a size to fit the content
        /// This response responds to ContentRendered, as resize doesn't work on Loaded
        /// </summary>
        /// <param name="e"></param>
        protected override void OnContentRendered(EventArgs e)
        {
            // SizeToContent is set only after the first render because resizing on Loaded has no
            // effect.
            base.OnContentRendered(e);

            // resize to fit content
            this.SizeToContent = SizeToContent.Height;
        }

        /// <summary>
        /// Called when the presenter is set.  This will never be called a null presenter and will
        /// never be called more than once.
        /// </summary>
        protected override void OnInitialize(FormulaPresenter presenter)
        {
            // The presenter is only wired up when non-null; base.OnInitialize still runs either
            // way.
            if (presenter != null)
            {
                _formula.Source = presenter.Formula;
                presenter.SetFocusOnName += new Action(SetFocusOnName);
                presenter.ShowInfoWindow += new Action<string, string, string>(ShowInfoWindow);
                // The canvas is filled once here, after Formula is known, since
                // SetFormulaTextToCanvas reads _presenter.Formula and ImageTexts.
                SetFormulaTextToCanvas();
            }
            
            base.OnInitialize(presenter);
        }

        private void FocusChanged(object sender, FormulaFocusChangedArgs e)
        {
            if (e != null && _presenter != null && _presenter.Formula != null)
                _presenter.Formula.OnFocusChanged(e.Path);
        }

        /// <summary>
        /// For binding focus changes in form to the vars on the data formula object
        /// </summary>
        private void NameGotFocus(object sender, RoutedEventArgs e)
        {
            var bindingExpression = _name.GetBindingExpression(TextBox.TextProperty);
            if (_presenter != null
                && _presenter.Formula != null
                && bindingExpression != null)
            {
                var path = bindingExpression.ParentBinding.Path.Path;

                if (path != null)
                {
                    // removes first portion if it begins like _formula. (the name of the object)
                    path = Regex.Replace(path, @"^[^\.]*\.", string.Empty);
                    _presenter.Formula.OnFocusChanged(path);
                }
            }
        }

        /// <summary>
        /// Method for setting the field focus to the name of the formula
        /// </summary>
        private void SetFocusOnName()
        {
            _name.Focus();
        }
		
		private void SetFormulaTextToCanvas()
		{
			if (_presenter.Formula != null)
			{
				foreach (var imageData in _presenter.ImageTexts)
				{
					// Items that are neither StringData nor LineData are skipped without drawing
					// anything.
					if (imageData is StringData)
					{
                        AddStringDataToImage((StringData)imageData);
					}
					else if (imageData is Ixrerio.MP.ProjCalcFormula.LineData)
					{
                        AddLineDataToImage((Ixrerio.MP.ProjCalcFormula.LineData)imageData);
					}
				}
			}
		}

        private void AddStringDataToImage(StringData stringData)
        {
            var textBlock = new TextBlock {
                Text = stringData.Text ?? string.Empty,
                TextWrapping = TextWrapping.Wrap,
                Width = stringData.Width == 0 ? double.NaN : stringData.Width,
            };

            Canvas.SetLeft(textBlock, stringData.X);
            Canvas.SetTop(textBlock, stringData.Y);
            _imageCanvas.Children.Add(textBlock);
        }

        private void AddLineDataToImage(Ixrerio.MP.ProjCalcFormula.LineData lineData)
        {
            var line = new System.Windows.Shapes.Line()
            {
                X1 = lineData.X1,
                X2 = lineData.X2,
                Y1 = lineData.Y1,
                Y2 = lineData.Y2,
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1
            };

            _imageCanvas.Children.Add(line);
        }

        /// <summary>
        /// Shows the information window modally, so this call blocks until it is closed.
        /// </summary>
        private static void ShowInfoWindow(string title, string text, string ok)
        {
            var window = new InformationWindow
            {
                Title = title,
                ButtonContent = ok,
                Text = text,                
                Width = 400,
                Height = 300,
            };

            window.ShowDialog();
        }
	}
}
