/*
 * Window-closing contract: a closing event, a nullable dialog result and a close request.
 */
namespace Core.Sys
{
    using System;

    public interface IControlWindowClosing
    {
        event Action WindowClosing;

        bool? DialogResult { get; set; }

        void CloseWindow();
    }
}
