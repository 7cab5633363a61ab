/*
 * Holds the brushes and one visibility constant that the tab strip's controls paint with; the
 * button classes read ButtonHighlightBrush, TabHighlightBrush, FontBrush and DisabledBrush from
 * Current while updating their state. Each thread gets its own lazily built instance, and every
 * brush is created together with that instance.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Ixrerio.UI.Low
    {
    public class TabStripResources
        {
        /// <summary>
        /// Marked ThreadStatic, so each thread has its own field; a WPF brush that is not frozen
        /// belongs to the thread that created it, so a per-thread instance keeps threads from
        /// sharing one set of brushes.
        /// </summary>
        [ThreadStatic] private static TabStripResources _current;
        public static TabStripResources Current
            {
            get
                {
                // The first read on a thread creates the instance, and later reads on that thread
                // return the same one.
                if (_current == null)
                    _current = new TabStripResources();

                return _current;
                }
            }

        /// <summary>
        /// The last argument of each LinearGradientBrush here is the angle in degrees; 90 runs the
        /// gradient vertically, from the stop at offset 0 at the top to the stop at offset 1 at the
        /// bottom.
        /// </summary>
        public readonly LinearGradientBrush AppTabBackgroundBrush = new LinearGradientBrush(
            new GradientStopCollection
                {
                    new GradientStop { Color = Color.FromArgb(255, 32, 74, 142), Offset = 0.0 },
                    new GradientStop { Color = Color.FromArgb(255, 67, 141, 198), Offset = 1.0 }
                    },
            90);

        public readonly LinearGradientBrush BackgroundBrush = new LinearGradientBrush(
            new GradientStopCollection
                {
                    new GradientStop { Color = Color.FromArgb(0xFF, 0xDF, 0xE9, 0xF5), Offset = 0.0 },
                    new GradientStop { Color = Color.FromArgb(0xFF, 0xB7, 0xC1, 0xCD), Offset = 1.0 }
                    },
            90);

        public readonly LinearGradientBrush ContextBrush = new LinearGradientBrush(
            new GradientStopCollection(new[]
                {
                new GradientStop()
                    {
                    // Alpha 205 of 255 makes this stop partly transparent, while every other color
                    // in this class is fully opaque.
                    Color = Color.FromArgb(205, 70, 128, 189),
                    Offset = 0.0
                    },
                new GradientStop()
                    {
                    Color = Color.FromArgb(0xFF, 0xF1, 0xF5, 0xFB),
                    Offset = 1.0
                    }
                }),
            90);

        public readonly SolidColorBrush FontBrush = new SolidColorBrush((Color.FromArgb(0xFF, 0x19, 0x19, 0x19)));
        public readonly SolidColorBrush DisabledBrush = new SolidColorBrush(Colors.Gray);
        public readonly SolidColorBrush BorderBrush = new SolidColorBrush(Color.FromArgb(255, 98, 98, 98));
        public readonly SolidColorBrush TabHighlightBrush = new SolidColorBrush(Color.FromArgb(255, 150, 150, 150));
        public readonly SolidColorBrush ButtonHighlightBrush = new SolidColorBrush(Color.FromArgb(255, 60, 90, 152));
        public readonly SolidColorBrush WhiteBrush = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
        public readonly SolidColorBrush TabBackgroundBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xF1, 0xF5, 0xFB));
        public readonly SolidColorBrush LinkBrush = new SolidColorBrush(Color.FromArgb(255, 60, 90, 152));

        /// <summary>
        /// Visibility.Hidden keeps the element's layout space, unlike the Collapsed value that the
        /// Update methods set.
        /// </summary>
        public const Visibility HIDDEN_VALUE = Visibility.Hidden;
        }
    }
