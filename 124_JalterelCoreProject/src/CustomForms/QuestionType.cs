namespace Jalterel.Core.Project.CustomForms
{
    /// <summary>
    /// Question kinds of the XML forms. The values are stored in the form data, so existing numbers
    /// must not be changed or reused.
    /// </summary>
    public enum QuestionType
    {
        String = 0x0000,
        Bool = 0x0001,
        Int = 0x0002,
        Double = 0x0003,
        Currency = 0x0004,
        Percent = 0x0005,
        Select = 0x0006,
        MultipleSelect = 0x0007,
        Date = 0x0008,
        DateTime = 0x0009,
        DateMonth = 0x000A,
        Expression = 0x000B,
        MultiLineString = 0x000C,
        Image = 0x000D,
        Signature = 0x000E,
        Measurement = 0x000F,
        Label = 0x0010,
		RadioButtonSingleSelect = 0x0011,
		Checkbox = 0x0012,
		// Named by CustomForms.Shared's FormViewModel (questions filled from Excel data are reloaded on sync),
		// which no version of the enum held; added at the end, no number moved.
		getExcelData = 0x0013,
		// Named by 145 (Shared.Project's preliminary report photos), which no version of the enum held; added at the end, no number moved.
		AnnotatedImage = 0x0014
	};
}
