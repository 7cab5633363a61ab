using System;
using Core.Sys;
using Core.Sys.MVVM;

namespace Ixrerio.MP.EWD.Model.Jewelry
{
    /// <summary>
    /// This is the model for an item that represents a Jewelry item that has been assigned to an existing Proj,
    /// and is now being asked it the item should also be added to a Quote
    /// </summary>
    public class JewelryImportItem : ViewModelBase<ViewModelBaseEventArgs>
    {
        public int ItemID { get; set; }

        // Boolean, if Jewelry has found an item in Proj; shall it be added to JewelryQuote,
        // or is it one to which Jewelry wants to give a different price
        private bool _addToQuote;
        /// <summary>
        /// The callback runs before the field changes, so at that point AddToQuote still returns
        /// the old value.
        /// </summary>
        public bool AddToQuote
        {
            get { return _addToQuote; }
            set 
            {
                AddToQuoteAction();
                _addToQuote = value;
                 OnChange(() => AddToQuote);
            }
        }

        public string Cat { get; private set; }

        /// <summary>
        /// Use this model to enable the user to add to queue an x amount of quotes
        /// </summary>
        /// <param name="addToQuoteAction"></param>
        /// <param name="room"></param>
        /// <param name="description"></param>
        /// <param name="cat"></param>
        /// <param name="itemID"></param>
        public JewelryImportItem([NotNull] Action addToQuoteAction, string room, string description, string cat, int itemID)
            : this(addToQuoteAction, room, false, description, cat,itemID)
        {

        }

        /// <summary>
        /// A simple constructor to help populate the quote data model
        /// </summary>
        /// <param name="addToQuoteAction"></param>
        /// <param name="room"></param>
        /// <param name="description"></param>
        /// <param name="cat"></param>
        /// <param name="itemID"></param>
        public JewelryImportItem([NotNull] Action addToQuoteAction, string room, bool addToQuote, string description, string cat, int itemID)
        {
            Room = room;
            AddToQuoteAction = addToQuoteAction;
            // Assigning through the property runs the callback during construction, so the action
            // must already be set on the line above.
            AddToQuote = addToQuote;

            Description = description;
            Cat = cat;
            ItemID = itemID;
        }

        //which room in Proj this item is in
        public string Room { get; private set; }

        public string Description { get; private set; }

        private Action AddToQuoteAction { get; set; }

        /// <summary>
        /// This function allows one to override the nasty overriding of the _addToQuote field
        /// </summary>
        public void Uncheck()
        {
            _addToQuote = false;
            OnChange(() => AddToQuote);
        }
    }
}
