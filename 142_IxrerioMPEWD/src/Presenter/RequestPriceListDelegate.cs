/*
 * Delegate type taking pl and stamp strings and an OnComplete callback of two bools.
 */
using System;
namespace Ixrerio.MP.EWD.Presenter
{
    public delegate void RequestPriceListDelegate(string pl, string stamp, Action<bool, bool> OnComplete);
}
