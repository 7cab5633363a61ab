/*
 * Hub message carrying the exception that describes a failed checkout or supplement check.
 */
using System;
using TinyMessenger;

namespace Shared.Project.Checkout {
    public class ErrorCheckingProjectOutMessage : GenericTinyMessage<Exception> {
        public ErrorCheckingProjectOutMessage(object sender, Exception content) : base(sender, content) {

        }
    }
}
