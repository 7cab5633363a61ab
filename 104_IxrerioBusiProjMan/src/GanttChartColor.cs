using Core.Interface.ITables;
using Core.Sys;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Ixrerio.Busi.ProjMan
{
    /// <summary>
    /// Models a user defined color for use in the Schedule GanttChart.
    /// </summary>
    public class GanttChartColor : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets an rgba Color from an integer.
        /// </summary>
        /// <param name="color">
        /// A 32 bit integer containing the rgba values for Color.
        /// </param>
        [NotNull]
        public static Color GetColorFromInt([NotNull] int color)
        {
            // Unpacks ARGB from the low byte up, as blue, green, red, alpha. For example,
            // 0xFF102030 gives A=255, R=0x10, G=0x20, B=0x30.
            Color outColor = new Color();
            outColor.B = (byte)((color & 0xff));
            outColor.G = (byte)((color >> 8) & 0xff);
            outColor.R = (byte)((color >> 16) & 0xff);
            outColor.A = (byte)((color >> 24) & 0xff);
            return outColor;
        }

        /// <summary>
        /// Gets a 32 bit integer containing the rgba values for the color.
        /// </summary>
        /// <param name="color">The color to retrieve the integer from.</param>
        [NotNull]
        public static int GetIntFromColor([NotNull] Color color)
        {
            // Byte order
            // |  A  |  R  |  G  |  B  |
            int outColor = (color.A << 24);
            // Inverse of GetColorFromInt. When alpha is 128 or more, the top bit is set and the
            // result is negative; 0xFF102030 comes back as the same bit pattern.
            outColor += (color.R << 16);
            outColor += (color.G << 8);
            outColor += (color.B);

            return outColor;
        }

        private ICommand _resetGanttChartColorToDefaultCommand;
        private Color _color;
        private Visibility _hasColorChanged;
        private string _name;

        /// <param name="name">The name of the color.</param>
        /// <param name="color">
        /// An integer containing the rgba values for the color.
        /// </param>
        public GanttChartColor([NotNull] string name, [NotNull] int color, [NotNull] int defaultColor)
        {
            Name = name;
            // DefaultColor must be set before Color, because the Color setter compares against it
            // to decide whether the reset button shows.
            DefaultColor = GetColorFromInt(defaultColor);

            Color = GetColorFromInt(color);
        }

        /// <summary>
        /// Used to reset the gantt chart color to its default value.
        /// </summary>
        public ICommand ResetGanttChartColorToDefaultCommand
        {
            [NotNull]
            get
            {
                return _resetGanttChartColorToDefaultCommand;
            }
            [NotNull]
            set
            {
                _resetGanttChartColorToDefaultCommand = value;
                OnChange("ResetGanttChartColorToDefaultCommand");
            }
        }
        /// <summary>
        /// The color.
        /// </summary>
        public Color Color
        {
            [NotNull]
            get
            {
                return _color;
            }
            [NotNull]
            set
            {
                _color = value;

                // Any difference from the default, including alpha, makes the reset control
                // visible.
                if (_color == DefaultColor)
                {
                    HasColorChanged = Visibility.Collapsed;
                }
                else
                {
                    HasColorChanged = Visibility.Visible;
                }

                OnChange("Color");
            }
        }
        /// <summary>
        /// The Default Color.
        /// </summary>
        public Color DefaultColor
        {
            get;
            private set;
        }
        /// <summary>
        /// Used to determine whether to reset the Gantt Color to its default value
        /// through a reset button.
        /// </summary>
        public Visibility HasColorChanged
        {
            [NotNull]
            get
            {
                return _hasColorChanged;
            }
            [NotNull]
            set
            {
                _hasColorChanged = value;
                OnChange("HasColorChanged");
            }
        }
        /// <summary>
        /// The name.
        /// </summary>
        public string Name
        {
            [NotNull]
            get
            {
                return _name;
            }
            [NotNull]
            set
            {
                _name = value;
                OnChange("Name");
            }
        }

        #region Boilerplate Code for Raising PropertyChangedEvents

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnChange([NotNull] string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
