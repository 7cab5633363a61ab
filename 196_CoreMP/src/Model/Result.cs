namespace Core.MP.Model
{
    /// <summary>
    /// Dialog result; the ButtonNClicked values match DefaultButton's three buttons.
    /// </summary>
    public enum Result
    {
        OK = 0,
        Yes,
        No,
        Cancel,
        Retry,
        Ignore,
        Abort,
        Button1Clicked,
        Button2Clicked,
        Button3Clicked,
        // Named by 178 (ProductsPresenter: no view to show the message), which no version of the enum held; added at the end, no number moved.
        NA,
        // Named by 209 (Ixrerio.MP.Contact), which no version of the enum held; added at the end, no number moved.
        Delete = 11,
        None = 12,
        // Named by 130, which no version of the enum held; added at the end, no number moved.
        NoLink = 13,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        Continue = 14,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        Reset = 15,
        OKCANCEL = 16,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        Saved = 17,
    }
}
