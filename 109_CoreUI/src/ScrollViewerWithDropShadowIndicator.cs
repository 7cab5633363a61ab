using System;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace Core.UI
{
    /// <summary>
    /// A scroll viewer that casts a soft drop shadow while part of its content lies out of view, so the
    /// user sees there is more to scroll to (Ixrerio.UI.Low's side bar menu holds one and disposes it).
    /// </summary>
    public class ScrollViewerWithDropShadowIndicator : ScrollViewer, IDisposable
    {
        public ScrollViewerWithDropShadowIndicator()
        {
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            ScrollChanged += OnScrollChanged;
        }

        private void OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            bool moreOutOfView = ScrollableHeight > 0;
            if (moreOutOfView && Effect == null)
                Effect = new DropShadowEffect { ShadowDepth = 0, BlurRadius = 8, Opacity = 0.4 };
            else if (!moreOutOfView)
                Effect = null;
        }

        public void Dispose()
        {
            ScrollChanged -= OnScrollChanged;
        }
    }
}
