/*
 * Wraps the registered push user delivered by PushApiEvents; the parameterless constructor leaves
 * PushUser null.
 */
using VelreVel.AppBackend.Model;
using System;

namespace VelreVel.AppBackend.Events.Models
{
    public class PushUserReceivedEventArgs : EventArgs
    {
        public RegisteredPushUser PushUser { get; set; }

        public PushUserReceivedEventArgs()
        { }
        public PushUserReceivedEventArgs(RegisteredPushUser pushUser)
        {
            PushUser = pushUser;
        }
    }
}
