/*
 * Tracks smart objects in three lists: strings still to send, records already sent and strings
 * received. The list references are fixed, but their contents change.
 */
using System.Collections.Generic;
using Core.Interface.ITables;

namespace Core.Busi.VelmeRo
{
    public class SmartObjectLists
    {
        public readonly List<string> NeedToSend = new List<string>();
        public readonly List<SmartObjectRecord> Sent = new List<SmartObjectRecord>();
        public readonly List<string> Received = new List<string>();
    }
}
