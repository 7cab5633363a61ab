namespace Core.Db.Tables
{
    /// <summary>
    /// Gives access to the process that holds a lock.
    /// </summary>
    public interface ILocksTableProcessID
    {
        /// <summary>
        /// Get the process to which the passed ID is assigned.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        string GetProcessByID(string id);

        /// <summary>
        /// Get the current process.
        /// </summary>
        /// <returns></returns>
        string GetCurrentProcess();
    }
}
