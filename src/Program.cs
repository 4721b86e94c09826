using System;
using System.Diagnostics;
using System.IO;

namespace PelreMex
{
    class Program
    {
        private static string ProcessorArch;

        static void Main(string[] args)
        {
            try
            {
                // Reused: first the XP files folder, then the installer path passed to cmd.
                string subDir;
                // The driver folders ship beside the exe, so relative paths are read from there.
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
               

               
                // Get the current operating system version.
                OperatingSystem os = Environment.OSVersion;
                var winXpVer = new Version(5, 1);

                // Get major and minor version numbers for Windows XP and for the operating system.
                int winXpMajorVersion = winXpVer.Major; 
                int winXpMinorVersion = winXpVer.Minor;
                Version osVersion = os.Version;
                int osMajorVer = osVersion.Major;
                int osMinorVer = osVersion.Minor;

                // Only an exact 5.1 match counts as XP; 5.2 (XP x64, Server 2003) takes the non-XP
                // path.
                if ((osMajorVer == winXpMajorVersion)&&(osMinorVer  == winXpMinorVersion))
                {
                    //modifications for Windows XP
       
                    subDir = "gallavan86_XP_drivers\\";
                    string windir = Environment.GetEnvironmentVariable("windir");       //Path to windir
                    string strSys32 = "\\system32";
                    string windir_strSys32 = windir + strSys32;                         // path to windir\system32
                    string nameofFile1 = "winusb.sys";
                    string nameOfFile2 = "winusb.dll";
                    // subDir is relative, so the source files are looked up under the exe's folder,
                    // made the current working directory above.
                    string pathfile1_cur = Path.Combine(subDir, nameofFile1);
                    string pathfile1_target = Path.Combine(windir_strSys32, nameofFile1);
                    string pathfile2_cur = Path.Combine(subDir, nameOfFile2);
                    string pathfile2_target = Path.Combine(windir_strSys32, nameOfFile2);

                    if (Directory.Exists(windir_strSys32))
                    {
                        // Overwrite is true so an existing winusb file in system32 is replaced; a
                        // missing source file or no write access throws and skips the installer
                        // entirely.
                        File.Copy(pathfile1_cur, pathfile1_target, true);     //copying over Windows XP specific winusb.sys driver file.
                        File.Copy(pathfile2_cur, pathfile2_target, true);     //copying over Windows XP specific winusb.dll driver file.
                    }
                }
                
                
                
                
                // Get for Processor Architecture; a 32-bit process on 64-bit Windows sees x86 in
                // PROCESSOR_ARCHITECTURE and the OS's own architecture in PROCESSOR_ARCHITEW6432.
                ProcessorArch = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432")
                    ?? Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
                
                // Written with no newline, so the status message that follows appears on the same
                // console line.
                Console.Write(ProcessorArch);

                // create String path to dpinst32 or dpinst64  depending on Architecture
                   
                if ((ProcessorArch == "X86") || (ProcessorArch == "x86"))
                { 
                    subDir = "gallavan86_drivers\\dpinst32.exe";
                   
                }
                else
                { 
                    // Any value other than x86, including AMD64, IA64 or a missing variable,
                    // selects the 64-bit installer.
                    subDir = "gallavan64_drivers\\dpinst64.exe";
                }

                // Start CMD
                var startinfo = new ProcessStartInfo("cmd", "/c " + subDir);
                // No UseShellExecute change is made, so on .NET Framework cmd still runs through
                // the shell.
                startinfo.CreateNoWindow = true;
                var proc = new Process();
                proc.StartInfo = startinfo;
               
                

                // Wait for the installer; DPInst sets the high bit of its exit code, which cmd
                // hands on, when a driver package could not be installed.
                bool result = proc.Start();
                if (result)
                {
                    proc.WaitForExit();
                    result = (proc.ExitCode & 0x80000000) == 0;
                }

                // Check to see if Console process did indeed start and the install did not fail
                if (result == false)
                {
                    // if process did not run or the install failed, notify the user via console.
                    Console.Write("The USB Drivers were not loaded!\n");
                    Environment.ExitCode = 1;
                }
                else 
                { 
                    // if process did run, notify the user via console
                    Console.Write("The USB Drivers were loaded!\n"); }
            }
            catch (Exception)
            {
                // Catch Statement for when the OS cannot find or configure the USB Drivers on its own 
                // without assistance.
                Console.Write("The USB Drivers are not able to be loaded!\n");
                Environment.ExitCode = 1;
            }
        }


    }


}
