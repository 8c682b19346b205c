/*
 * Exception type derived from DormevelException; TutorialService.GetUpdatedUserTutorial throws it
 * when the server answers 400 Bad Request.
 */
namespace Dormevel.Mobile.Core.SL.Exceptions
{
    using System;

    /// <summary>
    /// Sealed, so no subclass can be thrown in its place.
    /// </summary>
    public sealed class DormevelBadRequestException : DormevelException
    {
        public DormevelBadRequestException()
        {
        }

        public DormevelBadRequestException(string message)
            : base(message)
        {
        }

        public DormevelBadRequestException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
