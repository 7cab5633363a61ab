/*
 * View model for a bindable list of button controllers, with a visibility flag and a vertical or
 * horizontal layout. ButtonList is an ObservableCollection, so each add, insert and removal below
 * notifies bound views directly. IsVisible and ListOrientation raise PropertyChanged by name
 * through OnChange.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using System.Windows.Controls;

namespace Core.MP.ViewModel
{
    public class ButtonListModel : INotifyPropertyChangedHandler, INotifyPropertyChanged
    {
        public ButtonListModel()
        {
            ListOrientation = Orientation.Vertical;
            ButtonList = new ObservableCollection<BaseController>();
            IsVisible = true;
        }

        private bool _isVisible;
        private Orientation _listOrientation = Orientation.Vertical;

        [NotNull]
        public ObservableCollection<BaseController> ButtonList { get; private set; }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnChange("IsVisible");
            }
        }

        public Orientation ListOrientation
        {
            get { return _listOrientation; }
            set
            {
                _listOrientation = value;
                OnChange("ListOrientation");
            }
        }

        /// <summary>
        /// Every item must be a ButtonController, because the foreach casts each element and
        /// otherwise throws InvalidCastException. Items are gathered into a separate list and
        /// removed afterwards, because changing an ObservableCollection while enumerating it throws
        /// InvalidOperationException.
        /// </summary>
        public void CleanUp()
        {
            var removeList = new List<ButtonController>();

            foreach (ButtonController button in ButtonList)
            {
                removeList.Add(button);
                button.CleanUp();
            }

            RemoveButtons(removeList);
        }

        public bool Contains([NotNull] BaseController BaseController)
        {
            return ButtonList.Contains(BaseController);
        }

        public void CreateButton([NotNull] BaseController button)
        {
            ButtonList.Add(button);
        }

        /// <summary>
        /// When addBy is not in the list, the new button goes at the end. With [A, B], inserting X
        /// by B gives [A, X, B] when before is true and [A, B, X] when it is false.
        /// </summary>
        public void InsertButton([NotNull] BaseController toAdd, [NotNull] BaseController addBy, bool before)
        {
            int index = ButtonList.IndexOf(addBy);

            if (index < 0 || index >= ButtonList.Count)
            {
                ButtonList.Add(toAdd);
                return;
            }

            if (before)
            {
                ButtonList.Insert(index, toAdd);
            }
            else
            {
                ButtonList.Insert(index + 1, toAdd);
            }
        }

        /// <summary>
        /// Buttons not in the list are skipped, since Remove then just returns false.
        /// </summary>
        public void RemoveButtons<T>([NotNull] IEnumerable<T> buttonsToRemove) where T : BaseController
        {
            foreach (var baseButton in buttonsToRemove)
            {
                ButtonList.Remove(baseButton);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnChange([NotNull] string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
