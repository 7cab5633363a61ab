/*
 * Base model linking a menu node to the shared Xm8State, which it reads from the dashboard
 * presenter's static property on each access instead of storing it. Listeners attach through
 * UiPropertyChanged, whose accessors forward to a private event that OnChange raises with the
 * property name.
 */
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Model;

namespace Ixrerio.MP.Low.Menu
{
    public abstract class MenuModelBase
    {
        public IXm8State Xm8State => DashboardPresenterBase.Xm8State;

        public MenuItem MenuItem { get; set; }

        protected MenuModelBase(MenuItem menuItem)
        {
            MenuItem = menuItem;
        }

        public virtual void Cleanup() { }

        event System.Action<string> _propertyChanged;

        protected virtual void OnChange(string property)
        {
            _propertyChanged?.Invoke(property);
        }

        public event System.Action<string> UiPropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }
    }
}
