/*
 * Runs an external update check at startup, sets a default font on older Windows, and loads an OEM
 * key from a resource file to initialize a shared component. It then shows the login window
 * modally and exits the process once that window closes. The key must be read before Init and
 * getOemInfo use it. A helper detects another running instance by process name.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.IO;
using System.Windows.Controls;

namespace WpfTemplate
{
    public partial class App : Application
    {
        // 程序更新库接口,用于检测新版本和升级
        [System.Runtime.InteropServices.DllImport("UpdateLab.dll", EntryPoint = "GetUpdateStats")]
        private static extern bool GetUpdateStats();

        /// <summary>
        /// The window handle, check address, base folder, program names and restart parameters are
        /// passed as Unicode buffers; startup passes IntPtr.Zero and the current executable name
        /// for both program names.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("UpdateLab.dll", EntryPoint = "CheckUpdateV2W", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern void CheckUpdateV2(IntPtr Handle, System.Text.StringBuilder CheckURL,
                System.Text.StringBuilder BasePath, System.Text.StringBuilder MainProgramName,
                System.Text.StringBuilder RestartProgramName, System.Text.StringBuilder RestartParam,
                bool ForcedUpdate, bool ShutdownProgram, bool AutoComplete);
              
        // 启动时间调用这个函数:
        private void Application_Startup(object sender, StartupEventArgs e)
        {

            // 检查更新服务器
            CheckUpdateV2(IntPtr.Zero, new System.Text.StringBuilder("http://update.example/CheckUpdate.php?skey=box2"),
            new System.Text.StringBuilder(System.Windows.Forms.Application.StartupPath), new System.Text.StringBuilder(Path.GetFileName(System.Windows.Forms.Application.ExecutablePath)),
            new System.Text.StringBuilder(Path.GetFileName(System.Windows.Forms.Application.ExecutablePath)), new System.Text.StringBuilder(""),
            true, true, false);

            //设置字体
            if (Environment.OSVersion.Version.Major < 6)
            {
                // Only when the OS major version is below 6 are the default font family and size
                // 13.0 overridden for text elements and text blocks; these overrides have to run
                // before any window is created.
                TextElement.FontFamilyProperty.OverrideMetadata(typeof(TextElement), new FrameworkPropertyMetadata(new FontFamily("SimSun")));
                TextElement.FontSizeProperty.OverrideMetadata(typeof(TextElement), new FrameworkPropertyMetadata(13.0));

                TextBlock.FontFamilyProperty.OverrideMetadata(typeof(TextBlock), new FrameworkPropertyMetadata(new FontFamily("SimSun")));
                TextBlock.FontSizeProperty.OverrideMetadata(typeof(TextBlock), new FrameworkPropertyMetadata(13.0));
            }

            // Reading throws if Res/OEM2 is missing beside the executable, which aborts startup.
            WpfTemplate.SoftBox_Core.PublicVariablesService.OemKey = File.ReadAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Res", "OEM2"));

            WpfTemplate.SoftBox_Core.PublicVariablesService.RwxCom.Init(null, 0, "box", WpfTemplate.SoftBox_Core.PublicVariablesService.OemKey, 2000);

            if (!WpfTemplate.SoftBox_Core.PublicVariablesService.getOemInfo())
            {
                MessageBox.Show(WpfTemplate.SoftBox_Core.PublicVariablesService.ErrInfo);
            }
            else
            {
                try
                {
                    Loginwindow = new LoginWindow();
                    Loginwindow.ShowDialog();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    // Runs whether the dialog closes normally or throws, so the process ends here.
                    Environment.Exit(0);
                }

            }
        }

        LoginWindow Loginwindow;

        //是否已经启动过的判断
        private bool AppAlreadyRunning()
        {
            System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess(); System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses(); foreach (System.Diagnostics.Process process in processes)
            {
                //根据进程ID和进程的名称来标识是否为同一个进程
                if (process.Id != current.Id)
                {
                    // Any other process with the same name counts as a running instance; if none
                    // is found, the loop finishes and false is returned.
                    if (process.ProcessName == current.ProcessName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
