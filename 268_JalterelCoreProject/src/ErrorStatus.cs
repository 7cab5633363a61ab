namespace Jalterel.Core.Project
{
    #region Using Directives


    #endregion


    //Custom Server Errors
    public enum ErrorStatus
    {
        /// <summary>
        /// Zero is success and every failure is negative; callers can test the sign.
        /// </summary>
        Success = 0,
        Failure = -1,
        //The Project does not contain a item for this ID
        ItemNotFound = -1000,
        //The Project does not contain a category for this ID
        CatNotFound = -1001,
        //The Project does not contain a item activity for this ID
        ItemActNotFound = -1002,
        //The Project does not contain a item note for this ID
        NoteNotFound = -1003,
        //The Project does not contain a sumary item for this ID
        SumNotFound = -1004,
        //The Project does not contain this image
        ImageNotFound = -1005,
        //The Project does not contain a item component for this ID
        ComponentNotFound = -1006,
        //The Project does not contain a split phase
        SptNotFound = -1007,
        //The Project does not contain a grouping for this ID
        GrpNotFound = -1008,

    }
}
