namespace Jalterel.Core.Project.Forms.Old
{
    /// <summary>
    /// Defines the answer types of a form question.
    /// </summary>
    public enum QuestionType
    {
        /// <summary>
        /// The values are implicit from 0, so new types must be added at the end to keep existing
        /// numbers valid.
        /// </summary>
        String,
        Bool,
        Int,
        Double,
        Currency,
        Percent,
        Select,
        MultipleSelect,
        Date,
        DateTime,
        DateMonth,
        Expression,
        MultiLineString,
        Image,
        Signature,
        Measurement,
        Label,
        RadioButtonSingleSelect,
        Checkbox,
        // Named by 277, which no version of the enum held; added at the end, no number moved.
        // The XML forms store these names in their "type" attribute.
        UNKNOWN,
        SELECTONE,
        CLOSING_DATE,
        EFFECTIVE_DATE,
        PICKFOLDER,
        Font,
        SingleSel,
        MultipleSel,
        FoundSel,
        DropDownSel,
        escDirectionalNumber,
        escListText,
        escRadioGroupText,
        escCheckboxText,
        escDateEstTime,
        escDataExamination,
        // Named by 256 (Shared.Forms' XML form controls), which no version of the enum held; added at the end, no number moved.
        Text,
        Memo,
        YesNo,
        Integer,
        Percentage,
        SingleLevelMeasurement,
        Time,
        TimeOnly,
        DateAndTime,
        PhotoAttachment,
        PhotoBrowser,
        Attachments,
        StaticSelection,
        DynamicSelection,
        RoomSelection,
        StaticMultipleSelection,
        DynamicMultipleSelection,
        segmentPattern
    }
}
