/*
 * Base type for every published message; it adds nothing to EventArgs.
 */
using System;

namespace Dormevel.Mobile.Core.BL.EventsHub
{

    public class EventMessage : EventArgs
    {
    }
}
