/*
 * Carries a version list. The constructor copies the given sequence into a new list, so later
 * changes to the source do not show, and a null sequence makes AddRange throw
 * ArgumentNullException.
 */
using VelreVel.AppBackend.Model;
using System;
using System.Collections.Generic;

namespace VelreVel.AppBackend.Events.Models
{
    public class VersionListReceivedEventArgs : EventArgs
    {
        public List<VersionInfo> Versions { get; set; }

        public VersionListReceivedEventArgs(IEnumerable<VersionInfo> list)
        {
            Versions = new List<VersionInfo>();
            Versions.AddRange(list);
        }
    }
}
