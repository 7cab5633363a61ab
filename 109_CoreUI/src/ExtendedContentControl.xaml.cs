using System.Windows.Controls;


namespace Core.UI
{
	/// <summary>
	/// a class which is inheriting from normal ContentControl, this is used to add some extra functionality to it.
	/// for example, in deassigning of all handlers of it.
	/// </summary>
	public partial class ExtendedContentControl : ContentControl
	{
		/// <summary>
		/// contruction of the new extendedcontentcontrol
		/// </summary>
		public ExtendedContentControl()
		{
			InitializeComponent();

			//some language stuffs
			LanguageReplacer.Replace( this );
			
		}

		public string GridName { get; set; }

		/// <summary>
		/// return the root of the template, to be able to access the controls in the template.
		/// </summary>
		public object TemplateRoot
		{
			get
			{
				// Without a template there are no parts to look up; when GridName is unset, the
				// name ContentGrid from this control's own template is used.
				return Template != null ? GetTemplateChild( GridName ?? "ContentGrid" ) : null;
			}
		}

	}
}
