/*
 * Event payload giving a transfer size and whether the transfer is a send; constructors leave any
 * unset value at false or zero.
 */
using System;

namespace Core.Busi.VelmeRo
{
    public class TransferEventArgs: EventArgs
    {
        public TransferEventArgs(){}

        public TransferEventArgs(int size)
        {
            Size = size;
        }

        public TransferEventArgs(bool send, int size)
        {
            Send = send;
            Size = size;
        }

        public bool Send { get; set; }
        public int Size { get; set; }
    }
}
