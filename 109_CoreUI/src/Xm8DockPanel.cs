/*
 * Builds a skin for a WeifenLuo dock panel from system colors and installs it. SetSkin is the
 * entry point. It darkens the panel background and asks the static builders for an auto-hide strip
 * skin and a pane strip skin. The pane strip skin itself combines a document-tab gradient and a
 * tool-window gradient. SetSkin then wraps the finished skin in a private theme that carries only
 * that skin. Every color comes from SystemColors, so the look follows the current Windows color
 * scheme, and each call builds new skin objects rather than reusing earlier ones.
 */
using System.Drawing.Drawing2D;
using System.Drawing;

using WeifenLuo.WinFormsUI.Docking;

namespace Core.UI
{
	public class Xm8DockPanel : DockPanel
    {
        /// <summary>
        /// Nothing in this class applies the skin until this is called. Both BackColor and
        /// DockBackColor are set so the empty docking area matches the control's own background.
        /// </summary>
        public void SetSkin()
        {
            BackColor = SystemColors.ControlDarkDark;
            this.DockBackColor = SystemColors.ControlDarkDark;

            var skin = new DockPanelSkin();

            skin.AutoHideStripSkin = GetAutoHideStripSkin();
            skin.DockPaneStripSkin = GetDockPaneStripSkin();

            // DockPanelSuite 3 reads the skin from the panel's theme (DockPanel.Skin is read-only there).
            this.Theme = new SkinTheme(skin);
        }

        /// <summary>A theme that only carries the skin built by SetSkin.</summary>
        private sealed class SkinTheme : ThemeBase
        {
            /// <summary>
            /// The only thing this theme sets is the skin passed in, so every other theme setting
            /// stays as ThemeBase leaves it.
            /// </summary>
            public SkinTheme(DockPanelSkin skin)
            {
                Skin = skin;
            }
        }

        /// <summary>
        /// Fills the four tool-window slots as follows. Active captions get the vertical
        /// GradientActiveCaption-to-ActiveCaption fade, and inactive captions get the vertical
        /// GradientInactiveCaption-to-InactiveCaption fade. Active tabs get a flat Control fill,
        /// and inactive tabs get a transparent fill with ControlDarkDark text. The local names
        /// differ from the slots they are assigned to at the bottom, so trace those assignments
        /// before changing a color.
        /// </summary>
        private static DockPaneStripToolWindowGradient GetToolWindowGradient()
        {
            var activeTabGradient = new TabGradient();
            activeTabGradient.EndColor = SystemColors.ActiveCaption;
            activeTabGradient.LinearGradientMode = LinearGradientMode.Vertical;
            activeTabGradient.StartColor = SystemColors.GradientActiveCaption;
            activeTabGradient.TextColor = SystemColors.ControlText;

            var inactiveTabGradient = new TabGradient();
            inactiveTabGradient.EndColor = SystemColors.Control;
            inactiveTabGradient.StartColor = SystemColors.Control;
            inactiveTabGradient.TextColor = SystemColors.ControlText;

            var dockStripGradient = new DockPanelGradient();
            dockStripGradient.EndColor = SystemColors.ControlLight;
            dockStripGradient.StartColor = SystemColors.ControlLight;

            var activeCaptionGradient = new TabGradient();
            activeCaptionGradient.EndColor = SystemColors.InactiveCaption;
            activeCaptionGradient.LinearGradientMode = LinearGradientMode.Vertical;
            activeCaptionGradient.StartColor = SystemColors.GradientInactiveCaption;
            activeCaptionGradient.TextColor = SystemColors.ControlText;

            var inactiveCaptionGradient = new TabGradient();
            // With both ends transparent, inactive tool-window tabs paint no fill of their own;
            // only their text color sets them apart.
            inactiveCaptionGradient.EndColor = Color.Transparent;
            inactiveCaptionGradient.StartColor = Color.Transparent;
            inactiveCaptionGradient.TextColor = SystemColors.ControlDarkDark;

            var gradient = new DockPaneStripToolWindowGradient();
            gradient.DockStripGradient = dockStripGradient;
            gradient.ActiveCaptionGradient = activeTabGradient;
            gradient.InactiveCaptionGradient = activeCaptionGradient;

            gradient.ActiveTabGradient = inactiveTabGradient;
            gradient.InactiveTabGradient = inactiveCaptionGradient;

            return gradient;
        }

        /// <summary>
        /// Combines the document-tab gradient and the tool-window gradient; no other part of the
        /// pane strip skin is set here.
        /// </summary>
        private static DockPaneStripSkin GetDockPaneStripSkin()
        {
            var dockPaneStripSkin = new DockPaneStripSkin();

            dockPaneStripSkin.DocumentGradient = GetDocumentGradient();
            dockPaneStripSkin.ToolWindowGradient = GetToolWindowGradient();

            return dockPaneStripSkin;
        }

        /// <summary>
        /// For document tabs, the active tab fades vertically from ControlLightLight to Control.
        /// Inactive tabs fade from ControlLight down to ControlDark, and both use ControlText
        /// labels.
        /// </summary>
        private static DockPaneStripGradient GetDocumentGradient()
        {
            var activeTabGradient = new TabGradient();
            activeTabGradient.StartColor = SystemColors.ControlLightLight;
            activeTabGradient.EndColor = SystemColors.Control;
            activeTabGradient.LinearGradientMode = LinearGradientMode.Vertical;
            activeTabGradient.TextColor = SystemColors.ControlText;

            // No LinearGradientMode is set for the strip itself, so its
            // Control-to-ControlLightLight fade runs in whatever direction the library uses by
            // default.
            var dockStripGradient = new DockPanelGradient();
            dockStripGradient.StartColor = SystemColors.Control;
            dockStripGradient.EndColor = SystemColors.ControlLightLight;

            var inactiveTabGradient = new TabGradient();
            inactiveTabGradient.StartColor = SystemColors.ControlLight;
            inactiveTabGradient.EndColor = SystemColors.ControlDark;
            inactiveTabGradient.LinearGradientMode = LinearGradientMode.Vertical;
            inactiveTabGradient.TextColor = SystemColors.ControlText;

            var gradient = new DockPaneStripGradient();
            gradient.ActiveTabGradient = activeTabGradient;
            gradient.DockStripGradient = dockStripGradient;
            gradient.InactiveTabGradient = inactiveTabGradient;

            return gradient;
        }

        /// <summary>
        /// The auto-hide strip is a flat Control band, because its start and end colors are equal.
        /// Its tabs fade vertically from Control to ControlLightLight and use ControlDarkDark text.
        /// </summary>
        private static AutoHideStripSkin GetAutoHideStripSkin()
        {
            var gradient = new DockPanelGradient();
            gradient.EndColor = SystemColors.Control;
            gradient.StartColor = SystemColors.Control;

            var tabGradient = new TabGradient();
            tabGradient.StartColor = SystemColors.Control;
            tabGradient.EndColor = SystemColors.ControlLightLight;
            tabGradient.LinearGradientMode = LinearGradientMode.Vertical;
            tabGradient.TextColor = SystemColors.ControlDarkDark;

            var skin = new AutoHideStripSkin();
            skin.DockStripGradient = gradient;
            skin.TabGradient = tabGradient;

            return skin;
        }

    }
}
