/*
 * View-model for one entry in a backstage menu. Every property setter stores its value and then
 * raises a change notification by name through OnChange. This happens even when the value is
 * unchanged. The constructor runs these setters, so notifications also fire during construction.
 * Refresh raises OnChange with an empty name, which WPF bindings treat as a change to all
 * properties. Children is a plain List, so adding to it raises no notification. NewGroup and
 * NewSeparator build preset entries.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

namespace Core.Sys
{
    public class TabStripBackstageItem : BaseController
    {
        private TabStripBackstageItemType _type;

        public TabStripBackstageItemType Type
        {
            get { return _type; }
            set
            {
                _type = value;
                OnChange("Type");
            }
        }

        private string _text;

        [CanBeNull]
        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                OnChange("Text");
            }
        }

        private string _label;

        [CanBeNull]
        public string Label
        {
            get { return _label; }
            set
            {
                _label = value;
                OnChange("Label");
            }
        }

        private bool _isChecked;

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                OnChange("IsChecked");
            }
        }

        private bool _indent;

        public bool Indent
        {
            get { return _indent; }
            set
            {
                _indent = value;
                OnChange("Indent");
            }
        }

        private double _marginThickness;

        public double MarginThickness
        {
            get { return _marginThickness; }
            set
            {
                _marginThickness = value;
                OnChange("MarginThickness");
            }
        }

        private ICommand _command;

        [CanBeNull]
        public ICommand Command
        {
            get { return _command; }
            set
            {
                _command = value;
                OnChange("Command");
            }
        }

        /// <summary>
        /// Command parameter.
        /// </summary>
        private object _commandParameter;

        [CanBeNull]
        public object CommandParameter
        {
            get { return _commandParameter; }
            set
            {
                _commandParameter = value;
                OnChange("CommandParameter");
            }
        }

        public void Refresh()
        {
            OnChange("");
        }

        [NotNull]
        public List<TabStripBackstageItem> Children { get; private set; }

        /// <summary>
        /// Public delegate field; this class never invokes it.
        /// </summary>
        public System.Action<string, bool> UpdateUI;

        /// <summary>
        /// The base receives an empty first argument together with the automation ID.
        /// </summary>
        public TabStripBackstageItem(string automationID)
            : base("", automationID)
        {
            Type = TabStripBackstageItemType.Link;
            IsEnabled = true;
            Children = new List<TabStripBackstageItem>();
            // Default margin for each new item is 10.
            MarginThickness = 10;
        }

        [NotNull]
        public static TabStripBackstageItem NewGroup([NotNull] string text, string automationID)
        {
            // The constructor first sets Type to Link. The initializer then sets it to Group, so
            // two Type notifications are raised.
            return new TabStripBackstageItem(automationID) { Text = text, Type = TabStripBackstageItemType.Group };
        }

        [NotNull]
        public static TabStripBackstageItem NewSeparator()
        {
            // Separators get an empty automation ID.
            return new TabStripBackstageItem("") { Type = TabStripBackstageItemType.Separator };
        }
    }
}
