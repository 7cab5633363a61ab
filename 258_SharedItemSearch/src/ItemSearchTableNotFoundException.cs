/*
 * Exception that only passes its message to the base Exception.
 */
using System;

namespace Shared.ItemSearch
{
    public class ItemSearchTableNotFoundException : Exception
    {
        public ItemSearchTableNotFoundException(string message) : base(message)
        {
            
        }
    }
}
