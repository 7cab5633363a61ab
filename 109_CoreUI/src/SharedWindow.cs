using System;
using System.Windows;

namespace Core.UI
{
	public class SharedWindow : UIWindowBase
	{
		public SharedWindow()
		{
			// Text replacement runs before InitializeComponent of derived windows, since the base
			// constructor runs first.
			LanguageReplacer.Replace(this);
			// Centers the window on the parent
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
		}
	}
}
