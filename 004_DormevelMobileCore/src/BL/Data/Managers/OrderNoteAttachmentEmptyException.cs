/*
 * Defines a sealed exception derived from DormevelException; its three constructors pass any
 * message and inner exception straight to the base.
 */
using System;
using Dormevel.Mobile.Core.SL.Exceptions;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public sealed class OrderNoteAttachmentEmptyException : DormevelException
    {
        public OrderNoteAttachmentEmptyException() { }

        public OrderNoteAttachmentEmptyException(string message) : base(message) { }

        public OrderNoteAttachmentEmptyException(string message, Exception inner)
            : base(message, inner) { }
    }
}
