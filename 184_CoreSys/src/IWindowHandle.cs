namespace Core.Sys
{
    using System;
    using JetBrains.Annotations;
    using System.Security;
    using System.Windows;

    /// <summary>
    /// A WindowHandle is a pointer to a Windows window and is used for low level manipulation of that window by Windows
    /// </summary>
    public interface IWindowHandle
    {
        /// <summary>
        /// The internal Windows representation of its address
        /// </summary>
        IntPtr Handle { get; }
    }
}
