namespace Core.Sys {
    public enum RegistryRootEnum {
        /// <summary>
        /// Install is the zero default and names no hive.
        /// </summary>
        Install,
        /// <summary> HKEY_CLASSES_ROOT</summary>
        ClassesRoot,
        /// <summary> HKEY_CURRENT_USER</summary>
        CurrentUser,
        /// <summary> HKEY_LOCAL_MACHINE</summary>
        LocalMachine
    } 
}
