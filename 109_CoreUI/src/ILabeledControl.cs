namespace Core.UI
{
	/// <summary>
	/// A control shown with a label (Core.UI.WPF's LabeledControl); LanguageReplacer translates its
	/// label and its content.
	/// </summary>
	public interface ILabeledControl
	{
		string Name { get; }
		string Label { get; }
		object Content { get; }
	}
}
