/*
 * Supplies the common base for transfer-configuration controllers. A subclass fixes the action and
 * destination type through the constructor, provides a title and target, and may override
 * validation. Property-change notification is shared so that subclasses can refresh bindings.
 */
using System;
using System.ComponentModel;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;

namespace Ixrerio.MP.DataTransfer.ViewModel.DataTransferConfigControllers
{
    public abstract class DataTransferConfigurationController: IDataTransferConfigurationController, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnChange(string propertyName)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot cause a null invocation.
            var temp = PropertyChanged;
            if (temp != null)
            {
                temp(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public XfrAction XfrAction { get; private set; }

        public XfrDestinationType XfrDestinationType { get; private set; }
       
        public abstract string Title { get; }

        public abstract string GetTarget();

        protected DataTransferConfigurationController(XfrDestinationType destinationType, XfrAction action)
        {
            XfrAction = action;
            XfrDestinationType = destinationType;
        }

        public virtual void Validate(Action<bool, string, System.Collections.Generic.Dictionary<int, string>> onComplete)
        {
            // By default validation succeeds immediately, with an empty message and no instance
            // dictionary.
            SysAction.RunAction(onComplete, true, string.Empty, null);
        }

    }
}
