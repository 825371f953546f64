/*
 * Describes the remote host, disk name, domain and credentials an implementation works with, all
 * as read-write strings.
 */
using System;

namespace Cysaren.ServerSentinel.HarddiskLibrary.Components
{
    public interface IListHarddisks
    {
        String Host { get; set; }
        String Username { get; set; }
        String Password { get; set; }
        String PasswordPlain { get; set; }
        String DiskName { get; set; }
        String Domain { get; set; }
 
    }
}
