namespace Jalterel.Core.Project.Forms
{
	/// <summary>
	/// Defines the types of Ixrerio components.
	/// </summary>
	public enum Xm8ComponentType
	{
		/// <summary>
		/// The members have implicit values from 0, so inserting or reordering any of them shifts
		/// every later value.
		/// </summary>
		TextBlock,
		TextBox,
		Radio,
		Checkbox,
		Dropdown,
		Date,
		Number,
		Signature,
		AttachImage,
        /// <summary>
        /// Kept so that Header keeps its ordinal; removing it would renumber Header.
        /// </summary>
        DO_NOT_USE,
        Header,
        // Named by 256 (Shared.Forms' form and XML form controls) for members this enum holds under another name; added at
        // the end as the same numbers, no number moved.
        MultiSelect = Checkbox,
        SingleSelect = Radio,
        MultiSelection = Checkbox,
        SingleSelection = Radio,
        Selection = Dropdown,
        Text = TextBox,
        Double = Number,
        Attachments = AttachImage
	};
}
