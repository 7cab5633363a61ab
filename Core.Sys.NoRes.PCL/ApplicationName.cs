namespace Core.Sys.NoRes
{
    /// <summary>
    /// The name under which the application's files and settings are kept. The tree only names
    /// the type (221_IxrerioBusiWindows/ExcelUtil.cs aliases it); it calls no member of it yet.
    /// </summary>
    public static class ApplicationName
    {
    }
}
