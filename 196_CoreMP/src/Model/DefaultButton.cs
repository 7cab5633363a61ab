namespace Core.MP.Model
{
    /// <summary>
    /// Which of up to three dialog buttons is the default.
    /// </summary>
    public enum DefaultButton
    {
        Button1 = 0,
        Button2 = 1,
        Button3 = 2,
        // Named by 109 (Core.UI) for members this enum holds under another name; added at the end as the same numbers, no number moved.
        Btn1 = Button1,
        Btn2 = Button2,
        Btn3 = Button3,
        No = Button2,
        // Named by 136 (Ixrerio.UI.EW: a question with no default button), which no version of the enum held; added at the end, no number moved.
        None = 3,
    }
}
