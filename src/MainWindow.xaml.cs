/*
 * Starts ShopFW.exe from the launcher's own folder, unless that file is missing or a copy from the
 * same folder is already running. On construction it checks for the file, then scans running
 * processes named ShopFW. It either starts the program and closes itself, or stays open with a
 * Chinese and English message in TipsInfo1 and TipsInfo2. The cancel button only closes the
 * window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Diagnostics;

namespace Start
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            this.Initialize();
        }
        void Initialize()
        {
            // When this is false, the process scan is skipped and only the reinstall message is
            // shown.
            Boolean exeFound = true;
            //当前目录
            string strEXEPath = AppDomain.CurrentDomain.BaseDirectory + "ShopFW.exe";
            if (!System.IO.File.Exists(strEXEPath))
            {
                this.TipsInfo1.Text = "主程序缺失,请重新安装软件。";
                this.TipsInfo2.Text = "The main program is missing, please reinstall the software.";
                exeFound = false;
            }
            if (exeFound)
            {
                Process currentProcess = Process.GetCurrentProcess();
                Boolean canStart = true;
                //打开的所有进程
                Process[] arrProcess = Process.GetProcessesByName("ShopFW");
                foreach (Process process in arrProcess)
                {
                    //是否存在   是否为同一目录
                    try
                    {
                        // Paths are compared after ToLower, so "C:\App\ShopFW.exe" matches
                        // "c:\app\shopfw.exe". A ShopFW running from another folder does not block
                        // the start.
                        if (process.Id != currentProcess.Id && process.MainModule.FileName.ToLower() == strEXEPath.ToLower())
                        {
                            canStart = false;
                        }
                    }
                    catch (System.ComponentModel.Win32Exception)
                    {
                        // A copy whose path can't be read (another user's, elevated or of other
                        // bitness) is not known to be from this folder, so it is ignored too.
                    }
                    // Each Process from GetProcessesByName holds a handle, so it is disposed on
                    // every pass, matched or not.
                    process.Dispose();
                }
                if (canStart)
                {
                    //打开进程
                    ProcessStartExe(strEXEPath);
                    //停止进程
                    this.Close();
                    // Returning here keeps the duplicate-start message from being written to a
                    // window that is closing.
                    return;
                }
                this.TipsInfo1.Text = "请不要重复打开软件";
                this.TipsInfo2.Text = "Please do not open the software repeatedly.";
            }
        }

        private void BtCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        //进程打开 exe 文件
        public void ProcessStartExe(string fileName)
        {
            // The test only needs ".exe" somewhere after the first character, not at the end; a
            // file named "a.exe.txt" also passes.
            if (File.Exists(fileName) && fileName.IndexOf(".exe") > 0)
            {
                System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                info.FileName = fileName;
                //是否在新窗口中启动该进程的值
                info.CreateNoWindow = true;
                //不使用操作系统外壳程序启动
                info.UseShellExecute = false;
                info.RedirectStandardInput = false;
                //由调用程序获取输出信息
                info.RedirectStandardOutput = true;
                //不创建新窗口
                info.CreateNoWindow = true;

                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo = info;
                try
                {
                    process.Start();
                }
                catch (Exception ex)
                {
                    // A failed start says why before the launcher closes.
                    MessageBox.Show("主程序启动失败。" + Environment.NewLine + "The main program failed to start." + Environment.NewLine + ex.Message, "Start");
                }
                // Dispose frees only this launcher's handle; the started program keeps running.
                process.Dispose();
            }
        }
    }
}
