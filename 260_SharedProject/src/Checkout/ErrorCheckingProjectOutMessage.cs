/*
 * Messenger message carrying the exception that stopped a project checkout.
 */
using System;
using TinyMessenger;

namespace Shared.Project.Checkout
{
    public class ErrorCheckingProjectOutMessage : GenericTinyMessage<Exception>
    {
        public ErrorCheckingProjectOutMessage(object sender, Exception content) : base(sender, content)
        {
        }
    }
}
