/*
 * Steps the user through change items one at a time and shows the current room, the item and the
 * progress. OK commits the current item and then advances. Skip only advances. Abort ends at once.
 * When no next item remains, AllDone is raised so the owner can close the step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using Core.Sys;
using Core.Sys.Windows;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.Res;
using RelayCommand = Core.Sys.Windows.RelayCommand;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
    public class PV_CoverageFactoringPresenter : IPostWizardPresenter, INotifyPropertyChangedHandler, INotifyPropertyChanged
    {
        public GlobalEstChangesItems Items { get; set; }

        public event Action AllDone;

        public PV_CoverageFactoringPresenter ( GlobalEstChangesItems items, string changeDescription )
        {
            Items = items;
            // An index of -1 means no item is current yet, so the presenter moves to the first
            // item before it reads Count or shows anything.
            if (Items.CurrentItemIndex == -1)
            {
                Items.GotoNextItem();
            }
            ChangeDescription = changeDescription;
            ItemCount = Items.Count;
            
            // Although it is named skip, this delegate is bound to OK: it commits, then advances,
            // and raises AllDone once the items run out.
            Action skipCommandDelegate   = ( ) => { Items.CommitChangesForCurrentItem(); if (CheckAllDone()) RaiseAllDone(); };
            Action skipItemDelegate   = ( ) => { if (CheckAllDone()) RaiseAllDone(); };
            // Abort raises AllDone without committing or advancing.
            Action abortCommandDelegate  = ( ) => RaiseAllDone();
            
            Commands = new Dictionary<string, RelayCommand>
                {
                    { RS.OK,   new RelayCommand      ( skipCommandDelegate  ) },
                    { Core.Data.Res.RS.SKIP_ITEM,   new RelayCommand ( skipItemDelegate  ) },
                    { RS.ABORT,  new RelayCommand    ( abortCommandDelegate ) }
                };
        }

        public int CurrentNumber
        {
            // This number is one-based, so index 2 shows as 3.
            get { return Items.CurrentItemIndex + 1; }
        }

        public int ItemCount { get; set; }

        public string ItemAsNumber
        {
            get
            { return RS.ITEM_PROGRESS(Items.CurrentItemIndex + 1, Items.Count); }
        }

        public string RoomName
        {
            get { return Items.CurrentRoom; }
        }

        public string Item
        {
            get { return Items.CurrentItemDescription; }
        }

        public string ChangeDescription { get; set; }

        public Dictionary<string, RelayCommand> Commands { get; set; }

        /// <summary>
        /// Returns true without doing any work, because this presenter advances only through its
        /// commands.
        /// </summary>
        public bool Run ( )
        {
            return true;
        }

        #region Wizard Commands

        private bool CheckAllDone ( )
        {
            // GotoNextItem advances and returns false when no item is left. Otherwise the four
            // properties tied to the item are announced, so a bound view shows the new item.
            // ItemCount is not re-announced.
            bool allDone = !Items.GotoNextItem( );
            if ( !allDone )
            {
                OnChange( ( ) => RoomName );
                OnChange( ( ) => Item );
                OnChange( ( ) => ItemAsNumber );
                OnChange( ( ) => CurrentNumber );

            }
            return allDone;
        }

        private void RaiseAllDone ( )
        {
            // The handler is copied first, so a subscriber removed between the null check and the
            // call cannot lead to a null invocation.
            var handler = AllDone;
            if ( handler != null )
                handler( );
        }
        #endregion

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnChange<T> ( Expression<Func<T>> propertyExpression )
        {
            INotifyPropertyChangedExtensions.OnChange(this, propertyExpression);
        }

        public virtual void OnChange ( string propertyName )
        {
            var handler = PropertyChanged;
            if ( handler != null )
                handler( this, new PropertyChangedEventArgs( propertyName ) );
        }

        #endregion
    }
}
