using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Animation;
using Telerik.Windows.Controls.Docking;

namespace Core.UI {
	/// <summary>
	/// Docking host that gives floated windows the app language and can test a saved layout before
	/// replacing the current one.
	/// </summary>
	public class Xm8Docking : RadDocking {

		public const int MOUSEEVENTF_LEFTUP = 0x04;

		[DllImport("user32.dll")]
		public static extern void mouse_event(int dwFlags, int dx, int dy, int cButtons, int dwExtraInfo);

		protected override void OnDockingElementDragged(Point position, object draggedElement) {
			// Posts a system-wide left-button release before the base drag handling. Without
			// MOUSEEVENTF_MOVE the dx and dy values do not move the cursor.
			mouse_event(MOUSEEVENTF_LEFTUP, (int) position.X, (int) position.Y, 0, 0);
			base.OnDockingElementDragged(position, draggedElement);
		}

		public Xm8Docking() {
			DefaultStyleKey = typeof(Xm8Docking);
			ResourceDictionaryBase.SetDictionaryForControl(this);
			// A null selector leaves this docking without animations.
			AnimationManager.SetAnimationSelector(this, null);
			Language = ControlBase.GetXmlLanguage();
		}

		protected override ToolWindow OpenInToolWindow(RadPane pane) {
			var window = base.OpenInToolWindow(pane);
			// Floated windows and their content get the same XML language as the docking itself.
			window.Language = pane.Language = ControlBase.GetXmlLanguage();
			return window;
		}

		protected override ToolWindow OpenInToolWindow(RadPaneGroup radPaneGroup) {
			var window = base.OpenInToolWindow(radPaneGroup);
			window.Language = radPaneGroup.Language = ControlBase.GetXmlLanguage();
			return window;
		}

		protected override ToolWindow OpenInToolWindow(RadSplitContainer container) {
			var window = base.OpenInToolWindow(container);
			window.Language = container.Language = ControlBase.GetXmlLanguage();
			return window;
		}

		public static readonly DependencyProperty DocumentHostMinWidthProperty = DependencyProperty.Register("DocumentHostMinWidth", typeof(double), typeof(Xm8Docking), new PropertyMetadata(0.0));

		public double DocumentHostMinWidth {
			get { return (double) GetValue(DocumentHostMinWidthProperty); }
			set { SetValue(DocumentHostMinWidthProperty, value); }
		}

		public static readonly DependencyProperty DocumentHostMinHeightProperty = DependencyProperty.Register("DocumentHostMinHeight", typeof(double), typeof(Xm8Docking), new PropertyMetadata(0.0));

		public double DocumentHostMinHeight {
			get { return (double) GetValue(DocumentHostMinHeightProperty); }
			set { SetValue(DocumentHostMinHeightProperty, value); }
		}

		/// <summary>
		/// Load layout from a byte array. This method will safely restore the existing window headers and first make sure
		/// that it doesn't throw any exceptions before clearing the panes and loading in the new layout.
		/// </summary>
		/// <param name="dockingStateBytes">A byte array containing the layout.</param>
		/// <returns>False if bad serialization</returns>
		public bool SafeLoadLayout(byte[] dockingStateBytes) {

			//Get existing headers so that window headers can be properly restored later.
			var headerDictionary = GetExistingHeaders();
			var succeeded = true;

			// A throwaway hidden instance takes the first load, so a layout that throws leaves
			// this docking untouched.
			var tempDocking = new Xm8Docking{ Visibility = Visibility.Hidden };
			// Null bytes make the MemoryStream constructor throw, which also ends in false.
			try {

				//Load layout into a temp docking to check for exceptions
				var memoryStream = new MemoryStream(dockingStateBytes);
				tempDocking.LoadLayout(memoryStream);
				memoryStream.Close();
				memoryStream.Dispose();
			}
			catch (Exception) {
				succeeded = false;
			}
			finally {

				//Clear all panes (prevents shadowing)
				var panes = new List<RadPane>(tempDocking.Panes);
				// Runs on failure too, so the temporary instance never keeps partly loaded panes.
				foreach (var radPane in panes) {
					radPane.IsHidden = true;
					radPane.RemoveFromParent();
				}
			}

			if (succeeded) {
				try {

					//Actually load the layout after no exceptions were thrown
					var memoryStream = new MemoryStream(dockingStateBytes);
					// Once this call starts, a later exception still returns false, but the
					// current layout may already be replaced.
					LoadLayout(memoryStream);
					memoryStream.Close();
					memoryStream.Dispose();

					//Restore headers after new layout is loaded in
					SetHeaders(headerDictionary);
					foreach (RadPane radPane in tempDocking.Panes) {
						var group = radPane.PaneGroup;
						if (group == null || !group.IsInToolWindow) {
							continue;
						}
						var split = group.ParentContainer;

						//Find the first RadSplitContainer in the hierarchy (root)
						while (split.ParentContainer != null) {
							split = split.ParentContainer;
						}
						var wb = split.Parent as WindowBase;
						if (wb != null) {
							wb.BringToFront();
						}
					}
				}
				catch (Exception) {
					succeeded = false;
				}
			}
			return succeeded;
		}

		/// <summary>
		/// Panes are keyed by Name. For panes sharing a name the first header is kept, and panes
		/// without a name (null or empty) are left out.
		/// </summary>
		private Dictionary<string, object> GetExistingHeaders() {
			return (from RadPane radPane in Panes where !string.IsNullOrEmpty(radPane.Name) select new { radPane.Name, radPane.Header }).GroupBy(item => item.Name).ToDictionary(group => group.Key, group => group.First().Header);
		}

		/// <summary>
		/// Panes whose names are not in the dictionary keep the header from the loaded layout.
		/// </summary>
		private void SetHeaders(Dictionary<string, object> headerDictionary) {
			foreach (RadPane radPane in Panes) {
				object header;
				if (headerDictionary.TryGetValue(radPane.Name, out header)) {
					radPane.Header = header;
				}
			}
		}
	}
}
