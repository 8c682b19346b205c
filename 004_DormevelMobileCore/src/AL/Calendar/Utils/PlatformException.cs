/*
 * Exception carrying only a message and a wrapped inner exception, with no other members.
 */
using System;

namespace Dormevel.Mobile.Core.AL.Calendar.Utils
{
    public class PlatformException : Exception
    {
        public PlatformException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
