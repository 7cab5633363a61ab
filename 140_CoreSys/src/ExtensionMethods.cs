/*
 * Declares IsUniqueDelegate, a callback that takes a name string and returns a bool.
 */
namespace Core.Sys;

public delegate bool IsUniqueDelegate(string name);
