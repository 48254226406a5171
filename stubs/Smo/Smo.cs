// Stand-in for SQL Server Management Objects (SMO) and the SQL Server behind them: no SQL Server
// can run here. Only the members that Database_Backup calls exist. A backup writes, at the path of
// each File device, a short text naming the database, the server and the time; like the real
// server it creates no folder, so a missing backup folder throws.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.SqlServer.Management.Common
{
    public class ServerConnection
    {
        internal readonly string ServerName;

        public ServerConnection(string serverName, string login, string password)
        {
            ServerName = serverName;
        }
    }
}

namespace Microsoft.SqlServer.Management.Smo
{
    using Microsoft.SqlServer.Management.Common;

    public enum BackupActionType
    {
        Database,
    }

    public enum DeviceType
    {
        File,
    }

    public class Server
    {
        internal readonly ServerConnection Connection;

        public Server(ServerConnection connection)
        {
            Connection = connection;
        }
    }

    public class BackupDeviceItem
    {
        internal readonly string Name;
        internal readonly DeviceType Type;

        public BackupDeviceItem(string name, DeviceType deviceType)
        {
            Name = name;
            Type = deviceType;
        }
    }

    public class Backup
    {
        public BackupActionType Action;
        public string Database;
        public bool Incremental;
        public bool Initialize;
        public int PercentCompleteNotification;
        public readonly List<BackupDeviceItem> Devices = new List<BackupDeviceItem>();

        /// <summary>
        /// Writes the backup to every File device; Initialize overwrites a file, otherwise the
        /// backup is appended to it.
        /// </summary>
        public void SqlBackup(Server server)
        {
            string text = string.Format("Backup of database {0} on server {1} at {2:yyyy-MM-dd HH:mm:ss}{3}",
                Database, server.Connection.ServerName, DateTime.Now, Environment.NewLine);

            foreach (BackupDeviceItem device in Devices)
            {
                if (device.Type != DeviceType.File) continue;

                if (Initialize)
                    File.WriteAllText(device.Name, text);
                else
                    File.AppendAllText(device.Name, text);
            }
        }
    }
}
