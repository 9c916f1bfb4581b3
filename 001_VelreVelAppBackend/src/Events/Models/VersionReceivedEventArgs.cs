/*
 * Wraps a single VersionInfo passed to the latest-version and requested-version events.
 */
using VelreVel.AppBackend.Model;
using System;

namespace VelreVel.AppBackend.Events.Models
{
    public class VersionReceivedEventArgs : EventArgs
    {
        public VersionInfo VersionInfo { get; set; }

        public VersionReceivedEventArgs(VersionInfo versionInfo)
        {
            VersionInfo = versionInfo;
        }
    }
}
