/*
 * Defines master and slave scroll roles and a view contract that adds a WPF element for a given
 * drawing element.
 */
using System.Windows;
using Ixrerio.Busi.ProjMan;

namespace Ixrerio.UI.ProjMan
{
    public enum ScrollBehavior
    {
        Master,
        Slave
    }

    public interface IGanttChartView
    {
        void AddFrameworkElementToView(DrawingElement drawingElement, FrameworkElement uiElement);
    }
}
