namespace Claims.Services.FormBuilder.Data.Enums
{
    /// <summary>
    /// Values are set explicitly; keep them fixed, as stored numbers rely on them, and 2 is not
    /// used.
    /// </summary>
    public enum FormatType
    {
        None = 0,
        Currency = 1,
        Percent = 3,
        Measurement = 4,
        DateTime = 5,
        Date = 6,
        MonthYear = 7,
        Year = 8,
        DateTimeWithSlash = 9,
        UtcDateTime = 10,
        // Named by 277, which no version of the enum held; added at the end, no number moved.
        Epoch = 11,
        // Named by 256 (Shared.Forms: the format its XML form controls report), which no version of the enum held; added
        // at the end, no number moved. Not aliases of Date, DateTime and Percent: NumberField writes the format's name.
        TimeOnly = 12,
        Numeric = 13,
        DateOnly = 14,
        DateAndTime = 15,
        Percentage = 16
    }
}
