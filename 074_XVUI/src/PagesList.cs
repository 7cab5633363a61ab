/*
 * Named list type holding XVWriterChild pages; it adds no members to List.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Ixrerio.UI.EWD;
using Core.Busi;

namespace XV.UI
{
    public class PagesList : List<XVWriterChild>
    {
    }
}
