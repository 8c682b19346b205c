/*
 * Exception derived from DormevelException; both TutorialService methods throw it with
 * AppStrings.Error_LanguageIsNotSupported when the server answers 406 Not Acceptable.
 */
namespace Dormevel.Mobile.Core.SL.Exceptions
{
    using System;

    public class DormevelLanguageIsNotSupportedException : DormevelException
    {
        public DormevelLanguageIsNotSupportedException()
        {
        }

        public DormevelLanguageIsNotSupportedException(string message)
            : base(message)
        {
        }

        public DormevelLanguageIsNotSupportedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
