/*
 * Takes a full backup of one SQL Server database through SMO into a .bak file on a fixed network
 * share and returns the file's path. The constructor stores the server name and the SQL login that
 * each BackupDatabase call uses to open its connection.
 */
using System;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;


namespace UploadPatch
{
    class Database_Backup
    {
        string DBServer;
        string User;
        string Password;

        public Database_Backup(string strServer, string strUser, string strPassword)
        {
            DBServer = strServer;
            User = strUser;
            Password = strPassword;
        }

        /// <summary>
        /// 備份DB
        /// </summary>
        public string BackupDatabase(string name,string country)
        {
            try
            {

                Server srvDatabase = new Server(new ServerConnection(DBServer, this.User, this.Password));
                // 取得檔名 自動帶今天日期
                Backup bpDatabase = new Backup();

                string backupPath = @"\\backup-host.example\database backup\";

                // Names follow name_yyyy-MM-dd-HHmm_For country.bak, so two backups of the same
                // database and country made in the same minute get the same file name.
                string bkName = name + "_" + System.DateTime.Now.ToString("yyyy-MM-dd-HHmm") +"_For " + country + ".bak";

                string fullName = backupPath + bkName;

                bpDatabase.Action = BackupActionType.Database;
                bpDatabase.Database = name;
                bpDatabase.Incremental = false;     //設定為完全備份
                bpDatabase.Devices.Add(new BackupDeviceItem(fullName, DeviceType.File));  //設置實體裝置，檔案格式為.bak
                // With Initialize set, any backup sets already in that file are overwritten rather
                // than appended to.
                bpDatabase.Initialize = true;       //寫入此備份組再清除其中所有 Backup device 上的備份
                bpDatabase.PercentCompleteNotification = 10;    //以10%為單位顯示進度
                // Runs the backup synchronously; failures propagate to the caller, and the path is
                // returned only after success.
                bpDatabase.SqlBackup(srvDatabase);
                return  fullName;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

    }
}
