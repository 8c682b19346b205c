/*
 * Starts waiting for a working connection and raises ConnectionEstablished when there is one; Stop
 * ends the wait.
 */
using System;

namespace Dormevel.Mobile.Core.AL.InternetReachability.Contracts
{
    public interface IActualConnectionHelper
    {
        event EventHandler ConnectionEstablished;

        void StartWaitingActualConnection();

        void Stop();
    }
}
