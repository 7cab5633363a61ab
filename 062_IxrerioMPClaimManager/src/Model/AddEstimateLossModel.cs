/*
 * Holds a title, item text, insurance and loss amounts, and a button list for an estimate loss
 * entry.
 */
using Core.MP.ViewModel;
using Core.Sys;

namespace Ixrerio.MP.ClaimManager.Model
{
    public class AddEstimateLossModel : IModel
    {
        private ButtonListModel _btn;

        private string _title;
        private string _item;

        /// <summary>
        /// Every instance starts with a new ButtonListModel, the given title, an empty Item and
        /// both amounts at 0.0, so ButtonList and Item are non-null from construction.
        /// </summary>
        public AddEstimateLossModel([NotNull] string title)
        {
            ButtonList = new ButtonListModel();
            Title = title;
            Item = string.Empty;
            Insurance = 0.0;
            Loss = 0.0;
        }

        [NotNull]
        public ButtonListModel ButtonList
        {
            get { return _btn; }
            [NotNull]
            set { _btn = value; }
        }

        [NotNull]
        public string Title
        {
            get { return _title; }
            [NotNull]
            set { _title = value; }
        }
        [NotNull]
        public string Item
        {
            get { return _item; }
            [NotNull]
            set { _item = value; }
        }
        public double Insurance { get; set; }

        public double Loss { get; set; }
    }
}
