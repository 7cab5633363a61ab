/*
 * Provides a collapsible card panel built on a Telerik GroupBox whose content height is animated
 * by two storyboards taken from its control template. Toggling IsExpanded, directly or through
 * CollapseCommand, reaches OnCollapseHit through the property-changed callback. OnCollapseHit
 * stops the opposite storyboard, sets the chosen animation's From and To from the measured content
 * height, and starts it. Nothing animates until OnApplyTemplate has found the storyboards,
 * animations, presenter and borders by name. The completion handlers then either reset the content
 * border height or hide the content. Separately, size changes recompute ContentHeight from an
 * explicit Height minus header, border and padding.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Core.Sys;

namespace Core.UI
{
    public class CardView : Telerik.Windows.Controls.GroupBox, IDisposable
    {
        /// <summary>
        /// Height left for the content area, recalculated in HandleSizeChanged; it stays NaN until
        /// the card has an explicit Height.
        /// </summary>
        public static readonly DependencyProperty ContentHeightProperty = DependencyProperty.Register(
            "ContentHeight",
            typeof(double),
            typeof(CardView),
            new PropertyMetadata(Double.NaN));
        public double ContentHeight
        {
            get { return (double)GetValue(ContentHeightProperty); }
            set { SetValue(ContentHeightProperty, value); }
        }
        private const double CARD_MARGIN = 4.0;
        #region Instance members
        #region Fields
        /// <summary>
        /// Template parts cached by OnApplyTemplate. They stay null until a template is applied,
        /// and OnCollapseHit does nothing while either storyboard is null.
        /// </summary>
        private Storyboard _expandStory;
        private Storyboard _collapseStory;
        private ContentPresenter _contentPresenter;
        private DoubleAnimation _collapseHeightAnimation;
        private DoubleAnimation _expandHeightAnimation;
        private Border _contentBorder;
        private Border _headerContent;
        private bool _disposed = false;

        #endregion
        #endregion

        public static readonly DependencyProperty ExpandStrokeProperty = DependencyProperty.Register(
          "ExpandStroke",
          typeof(Brush),
          typeof(CardView),
          new PropertyMetadata(new SolidColorBrush(Colors.LightGray)));

        public Brush ExpandStroke
        {
            get { return (Brush)GetValue(ExpandStrokeProperty); }
            set { SetValue(ExpandStrokeProperty, value); }
        }

        public static readonly DependencyProperty CollapseCommandProperty = DependencyProperty.Register(
          "CollapseCommand",
          typeof(ICommand),
          typeof(CardView),
          null);

        public ICommand CollapseCommand
        {
            get { return (ICommand)GetValue(CollapseCommandProperty); }
            set { SetValue(CollapseCommandProperty, value); }
        }

        public static readonly DependencyProperty ContentVisibilityProperty = DependencyProperty.Register(
          "ContentVisibility",
          typeof(Visibility),
          typeof(CardView),
          new PropertyMetadata(System.Windows.Visibility.Visible));

        public Visibility ContentVisibility
        {
            get { return (Visibility)GetValue(ContentVisibilityProperty); }
            set { SetValue(ContentVisibilityProperty, value); }
        }

        /// <summary>
        /// Defaults to true, so a card starts expanded; every change runs OnIsExpandedChanged.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
          "IsExpanded",
          typeof(bool),
          typeof(CardView),
          new PropertyMetadata(true, OnIsExpandedChanged));

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        private static void OnIsExpandedChanged(
          DependencyObject dp,
          DependencyPropertyChangedEventArgs args)
        {
            // The callback is static, so the instance is recovered from the sender. OnCollapseHit
            // reads the new state back from IsExpanded rather than from args.
            CardView cardView = dp as CardView;
            if (cardView != null)
            {
                cardView.OnCollapseHit();
            }
        }

        public static readonly DependencyProperty ExpandButtonVisibilityProperty = DependencyProperty.Register(
          "ExpandButtonVisibility",
          typeof(Visibility),
          typeof(CardView),
          new PropertyMetadata(System.Windows.Visibility.Collapsed));

        public Visibility ExpandButtonVisibility
        {
            get { return (Visibility)GetValue(ExpandButtonVisibilityProperty); }
            set { SetValue(ExpandButtonVisibilityProperty, value); }
        }

        public CardView()
        {
            DefaultStyleKey = typeof(CardView);
            // The command only toggles IsExpanded, so a bound button goes through the same
            // property-changed animation path as setting the property directly.
            CollapseCommand = new RelayCommand(OnCollapseCommand);
            IsTabStop = false;

            ResourceDictionaryBase.SetDictionaryForControl(this);

            this.SizeChanged += HandleSizeChanged;
        }

        void HandleSizeChanged(object sender, System.EventArgs e)
        {
            // Recomputes only when Height is explicit; with automatic height (NaN) ContentHeight
            // keeps its last value. Before the template is applied, the header falls back to 24
            // and the border to 2. Example: Height 200, header 24 and border 1+1 give 200 - 24 - 2
            // - 8 = 166.
            if(!Double.IsNaN(this.Height))
            {
                double headerHeight = 24.0;
                if(_headerContent != null)
                    headerHeight = _headerContent.ActualHeight;

                double borderHeight = 2.0;
                if (_contentBorder != null)
                    borderHeight = _contentBorder.BorderThickness.Top + _contentBorder.BorderThickness.Bottom;

                ContentHeight = this.Height - headerHeight - borderHeight - 8.0;
            }
        }

        private void OnCollapseCommand()
        {
            IsExpanded = !IsExpanded;
        }

        private void OnCollapseHit()
        {
            if (Template != null && _expandStory != null && _collapseStory != null)
            {
                // Ao clicar em qualquer lugar da borda para expandir
                // posso querer parar a outra animação
                // em execução. Para expandir não pode colapsar
                if (!IsExpanded)
                {
                    // Collapsing: the running expand is stopped before the collapse starts, and
                    // the height animates from the currently measured content height down to 0.
                    _expandStory.Stop();

                    _collapseHeightAnimation.From = GetDesiredHeight();
                    _collapseHeightAnimation.To = 0.0;

                    // When this storyboard completes, CollapseStoryCompleted sets the content to
                    // Collapsed.
                    _collapseStory.Begin();
                }
                else
                {
                    // Undoes the Collapsed value left by the last finished collapse before
                    // measuring and starting the expand, so the content shows while it grows.
                    ContentVisibility = System.Windows.Visibility.Visible;
                    _collapseStory.Stop();

                    _expandHeightAnimation.From = 0.0;
                    // The target comes from GetDesiredHeight; for example, content wanting 120
                    // inside a border of 1 top and 1 bottom animates from 0 to 122.
                    _expandHeightAnimation.To = GetDesiredHeight();

                    _expandStory.Begin();
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // _cardRoot is required because the storyboards are looked up in its resources, so a
            // template without it makes the method throw. The casts below also throw if a named
            // part has another type.
            StackPanel cardRoot = (StackPanel)GetTemplateChild("_cardRoot");
            if (cardRoot == null)
            {
                throw new Exception("Template Data Not Correct!");
            }

            // The storyboards live in the root's resources rather than the visual tree, so they
            // are fetched by key instead of by GetTemplateChild.
            _expandStory = (Storyboard)cardRoot.Resources["_expand"];
            _expandStory.Completed += ExpandStoryCompleted;
            _collapseStory = (Storyboard)cardRoot.Resources["_collapse"];
            _collapseStory.Completed += CollapseStoryCompleted;
            _collapseHeightAnimation = (DoubleAnimation)GetTemplateChild("_collapseHeightAnimation");
            _expandHeightAnimation = (DoubleAnimation)GetTemplateChild("_expandHeightAnimation");
            _contentPresenter = (ContentPresenter)GetTemplateChild("_content");
            _headerContent = (Border)GetTemplateChild("_headerContent");
            _contentBorder = (Border)GetTemplateChild("_borderContent");

            // The initial state is applied without animation: an expanded card gets its button
            // rotated, and a collapsed one gets a zero-height content border.
            if (IsExpanded)
            {
                MakeButtonContentPointUp();
            }

            else
            {
                if (_contentBorder != null)
                    _contentBorder.Height = 0.0;
            }
        }

        /// O botão de expandir/colapsar está com a ponta para cima, necessita mudar de sentido
        ///     caso o card esteja expandido
        private void MakeButtonContentPointUp()
        {
            // Expects the template's _expandButton to carry a RotateTransform, or the cast throws.
            // The replacement keeps the original centre and sets the angle to 180 degrees.
            Button expandButton = (Button)GetTemplateChild("_expandButton");
            RotateTransform rotatT = (RotateTransform)expandButton.RenderTransform;
            
            double centerX = rotatT.CenterX;
            double centerY = rotatT.CenterY;

            expandButton.RenderTransform = new RotateTransform
            {
                CenterX = centerX,
                CenterY = centerY,
                Angle = 180.0,
            };
        }

        /// Quando a expandida terminar, para a animação e poe o angulo do botão em 180 grauss
        private void ExpandStoryCompleted(object sender, EventArgs e)
        {
            // Stopping the storyboard releases its hold on the animated height. Setting NaN then
            // lets the border size to its content again, so later content changes are not held to
            // the height measured when the expand started.
            _expandStory.Stop();

            _contentBorder.Height = double.NaN;

            MakeButtonContentPointUp();
        }

        /// PArametro para animação de expandir
        private double GetDesiredHeight()
        {
            // Measuring with unbounded space gives the height the content wants on its own,
            // independent of the border's current, possibly animated, height.
            _contentPresenter.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            return _contentPresenter.DesiredSize.Height + _contentBorder.BorderThickness.Top + _contentBorder.BorderThickness.Bottom;
        }

        /// Quando a animação de colapsar termina, colapsa o frame de dentro
        private void CollapseStoryCompleted(object sender, EventArgs e)
        {
            // Hiding only after the animation ends keeps the content visible while the height
            // shrinks to 0.
            ContentVisibility = System.Windows.Visibility.Collapsed;
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Only the SizeChanged subscription is released; the _disposed flag makes repeated
            // calls do nothing.
            if (!_disposed)
            {
                this.SizeChanged -= HandleSizeChanged;

                _disposed = true;
            }
        }

        #endregion
    }
}
