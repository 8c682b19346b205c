using System;

namespace Dormevel.Mobile.Core.SL.Exceptions
{
    /// <summary>
    /// Sealed, and a DormevelException subtype, so a catch on the base type also handles it.
    /// </summary>
    public sealed class DormevelUserNotInGroupException : DormevelException
    {
        public DormevelUserNotInGroupException() 
        { }

        public DormevelUserNotInGroupException(string message) : base(message) 
        { }

        public DormevelUserNotInGroupException(string message, Exception inner) : base(message, inner) 
        { }
    }
}
