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
        Button3Clicked
    }
}
