/*
 * Builds an underwriting checklist at run time from the presenter's card data. Initialize must set
 * the presenter before InitForm runs. InitForm asks the presenter to reload, and on success turns
 * each card into group boxes in the questions panel, each holding question views. It then sets
 * whether the question area is editable and calls the completion callback.
 */
using System;
using System.Windows.Controls;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using GroupBox = Telerik.Windows.Controls.GroupBox;

namespace Ixrerio.UI.Proj
{
    public partial class UnderwritingChecklistView : ControlBase, IViewControl<UnderwritingChecklistPresenter, UnderwritingChecklistModel>, IInspectionView
    {
        #region Attributes & Properties
      
        private const int SPACER_PANEL_HEIGHT = 4;

        UnderwritingChecklistPresenter _presenter;

        #endregion

        public UnderwritingChecklistView()
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        #region IViewControl Methods

        public void Initialize([NotNull] UnderwritingChecklistPresenter presenter)
        {
            _presenter = presenter;
            DataContext = _presenter;
        }

        public void CleanUp()
        {
        }

        /// <summary>
        /// Children[0] is the first box added, which holds the last entry of Cards, because
        /// InitForm walks the cards in reverse. With no boxes, the comments box takes focus.
        /// </summary>
        public bool SetFocus(object arg)
        {
            if (_questions.Children.Count > 0)
                return _questions.Children[0].Focus();

            return _comments.Focus();
        }

        #endregion

        public void InitForm(Action OnComplete)
        {
            _presenter.ReloadData(true, success =>
            {
                // Boxes are built only on success, but the editable state and OnComplete run even
                // when the reload fails.
                if (success)
                {
                    // Cards are walked from last to first and each box is appended, so cards A, B,
                    // C end up in child order C, B, A.
                    for (var i = _presenter.Cards.Count - 1; i >= 0; --i)
                    {
                        var cardData = _presenter.Cards[i];

                        // A card with an outer heading gets one box for all its groups. Otherwise
                        // each non-null group gets its own box, titled with the card title.
                        if (cardData.WithOuterHeading)
                        {
                            var card = CreateNewCard(cardData);

                            for (var j = cardData.QuestionGroups.Count - 1; j >= 0; --j)
                            {
                                var qGroup = cardData.QuestionGroups[j];
                                if (qGroup != null)
                                {
                                    var cardStack = AddQuestionsToCard(card, qGroup, cardData.Indent);

                                    // The header box is appended after the group's questions, so
                                    // it is the last child of that stack.
                                    if (!string.IsNullOrEmpty(qGroup.Header))
                                    {
                                        var header = new GroupBox { Padding = new System.Windows.Thickness(0, 3, 0, 0), Header = qGroup.Header };
                                        cardStack.Children.Add(header);
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (var qGroup in cardData.QuestionGroups)
                            {
                                if (qGroup != null)
                                {
                                    var card = CreateNewCard(cardData);
                                    AddQuestionsToCard(card, qGroup, cardData.Indent);
                                }
                            }
                        }
                    }
                }

                // Editing is allowed when the profile permits it or on the first run.
                _questionWrapper.IsEnabled = _presenter.ProfileAllowsEdit() || _presenter.FirstTime;
                OnComplete();
            });
        }

        [NotNull]
        public GroupBox CreateNewCard([NotNull] UnderwritingCardData data)
        {
            var card = new GroupBox
            {
                Margin = new System.Windows.Thickness(0, 4, 0, 0),
                Padding = new System.Windows.Thickness(3, 0, 3, 10),
                TabIndex = data.CardTabIndex,
                Header = data.Title,
                Content = new StackPanel()
            };

            _questions.Children.Add(card);

            return card;
        }

        public StackPanel AddQuestionsToCard([NotNull] GroupBox card, [NotNull] UnderwritingQuestionGroup qGroup, bool indent)
        {
            // Indented groups get a left margin of 15 instead of 3.
            var cardStack = new StackPanel { Margin = new System.Windows.Thickness(indent ? 15 : 3, 0, 3, 3) };
            ((StackPanel)card.Content).Children.Add(cardStack);

            var questions = qGroup.Questions;
            // CardEnabled is read once here, so the question views keep the value from when they
            // were built.
            var stackEnabled = _presenter.CardEnabled;

            // Questions are added in reverse, so for an array Q1, Q2, Q3 the stack order is Q3,
            // Q2, Q1.
            for (var k = questions.Length - 1; k >= 0; --k)
            {
                var qView = new QuestionView { IsEnabled = stackEnabled };
                qView.Initialize(new QuestionPresenter(questions[k]));

                cardStack.Children.Add(qView);
            }

            return cardStack;
        }
    }
}
