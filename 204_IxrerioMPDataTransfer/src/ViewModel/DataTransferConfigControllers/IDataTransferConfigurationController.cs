/*
 * Declares a property-notifying controller with a transfer action, a destination and a target
 * string. Validate reports through a callback given a flag, a string and an int-keyed map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ixrerio.Busi.DataTransfer;

namespace Ixrerio.MP.DataTransfer.ViewModel.DataTransferConfigControllers
{
    public interface IDataTransferConfigurationController : INotifyPropertyChanged
    {
        XfrAction XfrAction { get; }
        XfrDestinationType XfrDestinationType { get; }
        void Validate(Action<bool, string, Dictionary<int, string>> onComplete);
        string GetTarget();
    }
}
