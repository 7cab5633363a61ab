/*
 * TinyMessenger message that carries a sender, a sequence of XfrData items, an operation string
 * and an IXm8State. All four are set once in the constructor and read through get-only properties.
 * The sequence is stored as passed and is not copied.
 */
using System.Collections.Generic;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.ControlCenter.Messages
{
    public class DataTransferMessage : TinyMessenger.ITinyMessage
    {
        public DataTransferMessage(
            object sender, 
            IEnumerable<XfrData> dataItems, 
            string operation, 
            IXm8State xm8State)
        {
            Sender = sender;
            DataItems = dataItems;
            Operation = operation;
            Xm8State = xm8State;
        }

        public object Sender { get; }

        public IEnumerable<XfrData> DataItems { get; }

        public string Operation { get; }

        public IXm8State Xm8State { get; }
    }
}
