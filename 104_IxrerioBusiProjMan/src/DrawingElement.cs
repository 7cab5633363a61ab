/*
 * Describes one rectangle of a Gantt chart: its position and size, background, border, corner
 * radius, optional text and tool tip lines, and the chart area it belongs to. It can also link
 * back to the phase or task it stands for and carry a click callback.
 */
namespace Ixrerio.Busi.ProjMan
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;

    using Core.Sys;

    public class DrawingElement
    {
        #region Public Properties

        [NotNull]
        public Brush Background { get; set; }

        [NotNull]
        public Thickness BorderThickness { get; set; }

        [NotNull]
        public Brush BorderBrush { get; set; }

        [NotNull]
        public string Text { get; set; }

        public double Height { get; set; }

        public double Width { get; set; }

        /// <summary>
        /// Left and Top are measured within the area named by Location; GanttChartDetailHelper
        /// places both the label frames and the time-area row frames at Left 0.
        /// </summary>
        public double Left { get; set; }

        public double Top { get; set; }

        [NotNull]
        public CornerRadius CornerRadius { get; set; }

        public GanttChartElementLocation Location { get; set; }

        /// <summary>
        /// GanttChartDetailHelper sets this on phase expander boxes and task bars, so a click
        /// reaches the element's phase or task through PhaseElement or TaskElement.
        /// </summary>
        [CanBeNull]
        public Action<DrawingElement> PhaseButtonClicked { get; set; }

        [NotNull]
        public PhaseInfoElement PhaseElement { get; set; }

        [NotNull]
        public TaskInfoElement TaskElement { get; set; }

        [NotNull]
        public List<string> ToolTip { get; set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Copies are shallow: the brushes, the tool tip list, the phase and task elements and the
        /// click callback are shared with the original.
        /// </summary>
        [NotNull]
        public DrawingElement Clone()
        {
            // BorderThickness and CornerRadius are WPF structs, so the copy gets its own values
            // for these two.
            return new DrawingElement
                       {
                           Background = Background,
                           BorderBrush = BorderBrush,
                           BorderThickness = BorderThickness,
                           CornerRadius = CornerRadius,
                           Height = Height,
                           Left = Left,
                           Location = Location,
                           PhaseButtonClicked = PhaseButtonClicked,
                           PhaseElement = PhaseElement,
                           TaskElement = TaskElement,
                           Text = Text,
                           ToolTip = ToolTip,
                           Top = Top,
                           Width = Width
                       };
        }
        #endregion
    }
}
