using System;
using System.Windows.Forms;

namespace UploadPatch
{
    /// <summary>
    /// Holds a display name and a value for one combo box entry.
    /// </summary>
    public class ComboBoxData
    {
        private string strName;
        private string strValue;

        public ComboBoxData(string Name, string Value)
        {
            strName = Name;
            strValue = Value;
        }

        public string DataName
        {
            get { return strName; }
            set { strName = value; }
        }

        public string DataValue
        {
            get { return strValue; }
            set { strValue = value; }
        }
    }

    static class Program
    {
        /// <summary>
        /// 해당 응용 프로그램의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // When another copy is already running, this instance ends without showing a form.
            if (GetRunningProcessByProcessFullName() == false)
            {
                Application.Run(new NewTask());
            }
            else
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Returns true when another process of the same name is running from this assembly's path,
        /// and false otherwise.
        /// </summary>
        private static bool GetRunningProcessByProcessFullName()
        {
            bool blnIsTelnorixServerRunning = false;

            System.Diagnostics.Process proThis = System.Diagnostics.Process.GetCurrentProcess();

            System.Diagnostics.Process[] proExistProcesses = System.Diagnostics.Process.GetProcessesByName(proThis.ProcessName);

            string strAssemblyFilePath = System.Reflection.Assembly.GetExecutingAssembly().Location;

            foreach (System.Diagnostics.Process proProcess in proExistProcesses)
            {
                // The current process is skipped because GetProcessesByName always includes it.
                if (proProcess.Id != proThis.Id)
                {
                    // Only a copy started from this same file counts, so running a copy of the
                    // program from another folder does not block this start. A process whose main
                    // module cannot be read (another user's, another bitness, or one exiting) is
                    // not counted.
                    try
                    {
                        if (proProcess.MainModule.FileName == strAssemblyFilePath)
                        {
                            blnIsTelnorixServerRunning = true;
                            break;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return blnIsTelnorixServerRunning;
        }
    }
}
