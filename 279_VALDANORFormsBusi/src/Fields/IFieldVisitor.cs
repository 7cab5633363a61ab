namespace VALDANOR.Forms.Busi.Fields
{
    /// <summary>
    /// One method per field kind; FormField.AcceptVisitor calls the one for its own kind.
    /// </summary>
    public interface IFieldVisitor<T>
    {
        T VisitAttachmentField(AttachmentField field);
        T VisitCheckboxField(CheckboxField field);
        T VisitDateField(DateField field);
        T VisitDropdownField(DropdownField field);
        T VisitHeaderField(HeaderField field);
        T VisitNumberField(NumberField field);
        T VisitRadioField(RadioField field);
        T VisitSignatureField(SignatureField field);
        T VisitTextBlockField(TextBlockField field);
        T VisitTextBoxField(TextBoxField field);
    }
}
