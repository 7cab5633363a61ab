/*
 * Delegate type through which callers pick a RenameActionEnum for a given XfrData item.
 */
using Core.Busi;
using Ixrerio.Data;

namespace Ixrerio.Busi.DataTransfer
{
    public delegate RenameActionEnum XfrRenameHandler(XfrData xfrData);
}
