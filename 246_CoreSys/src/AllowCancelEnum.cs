namespace Core.Sys {
    /// <summary>
    /// Inherited defers to the parent item's setting.
    /// </summary>
    public enum AllowCancelEnum {
        Yes = 0,        //Yes,No examples of past behavior
        No = 1,
        Inherited = 2   //Chooses sets previous parent item to "Yes" if current is "Inherited" to prevent the desire to cancel the parent (gotta cancel ALL children)
    }
}
