/*
 * Checks whether each prerequisite and the service are already present. Every check reports its
 * step through the optional updateStatus callback and returns a bool, turning errors into false.
 * Most checks also show a MessageBox, so a failed check looks the same to the caller as a missing
 * component. The sources differ: the registry for the Visual C++ runtime, dotnet --list-runtimes
 * with a Program Files folder fallback for the .NET runtimes, pnputil for the driver, wmic for the
 * Windows update and a TCP connection for the service port.
 */
using System.Diagnostics;
using System.Net.Sockets;

using Microsoft.Win32;

namespace WorkerServiceBusWayInstaller
{
public static class VerificationFunction
{

    /// <summary>
    /// Only "64-bit" and "32-bit" are recognized; any other string returns false without reading
    /// the registry. A key counts when its Installed value converts to 1 and its Version value
    /// starts with "v14.". A non-numeric Installed value makes Convert.ToInt32 throw, which shows a
    /// dialog and returns false.
    /// </summary>
    public static bool IsVisualCppRedist2019Installed(string architeture, Action<string> updateStatus = null)
    {


        try
        {
            if(updateStatus != null){
                updateStatus("A verificar a Instalação do Visual C++ Redistributable 2015-2019");
            
            }

            if (architeture == "64-bit")
            {
                // The x64 check reads only this WOW6432Node location, so where that node or key is
                // absent the result is false.
                string keyPath = @"SOFTWARE\WOW6432Node\Microsoft\VisualStudio\14.0\VC\Runtimes\x64"; // x64
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
                {
                    if (key != null)
                    {
                        var installed = key.GetValue("Installed");
                        if (installed != null && Convert.ToInt32(installed) == 1)
                        {
                            // Verifica se a versão é compatível (Visual C++ 2015-2019)
                            var version = key.GetValue("Version");
                            if (version != null && version.ToString().StartsWith("v14."))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            if (architeture == "32-bit")
            {
                // x86
                string keyPath = @"SOFTWARE\WOW6432Node\Microsoft\VisualStudio\14.0\VC\Runtimes\x86";
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
                {
                    if (key != null)
                    {
                        var installed = key.GetValue("Installed");
                        if (installed != null && Convert.ToInt32(installed) == 1)
                        {
                            // Verifica se a versão é compatível (Visual C++ 2015-2019)
                            var version = key.GetValue("Version");
                            if (version != null && version.ToString().StartsWith("v14."))
                            {
                                return true;
                            }
                        }
                    }
                }


                // x86
                keyPath = @"SOFTWARE\Microsoft\VisualStudio\14.0\VC\Runtimes\x86";
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
                {
                    if (key != null)
                    {
                        var installed = key.GetValue("Installed");
                        if (installed != null && Convert.ToInt32(installed) == 1)
                        {
                            // Verifica se a versão é compatível (Visual C++ 2015-2019)
                            var version = key.GetValue("Version");
                            if (version != null && version.ToString().StartsWith("v14."))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }
        catch (Exception ex)
        {
            // Registry errors appear in a dialog and are returned as not installed.
            MessageBox.Show("Erro ao verificar o Registro: " + ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Runs dotnet --list-runtimes through cmd.exe and looks for "Microsoft.AspNetCore.App 8.", so
    /// an 8.x entry matches and 7.x or 9.x entries do not; the folder check can also return true.
    /// Standard error is not redirected, so when dotnet is not found, the captured output is empty
    /// and the answer comes from the folder alone.
    /// </summary>
    public static bool IsAspNetCoreRuntimeInstalled(string architeture, Action<string> updateStatus = null)
    {
        try
        {
            if(updateStatus != null){
                updateStatus("A verificar a Instalação do AspNetCore Runtime 8.0");
            }

            var startInfo = new ProcessStartInfo
            {
                FileName = "cmd.exe",
                Arguments = "/C dotnet --list-runtimes",
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true,
            };

            using (Process process = new Process())
            {
                process.StartInfo = startInfo;
                process.Start();

                // Lê a saída do comando
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                // Verifica se o runtime está na saída do comando
                if (output.Contains("Microsoft.AspNetCore.App 8.") || IsAspNetCoreRuntimeInstalledFolder(architeture))
                {
                    return true;
                }

                return false;
            }
        }
        catch (Exception ex)
        {
            // If starting the process throws, the folder check runs before any dialog, so an
            // installed runtime still returns true without a message.
            if (IsAspNetCoreRuntimeInstalledFolder(architeture))
            {
                return true;
            }
            MessageBox.Show("Erro ao verificar o ASP.NET Core Runtime via CMD: " + ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Looks under Program Files\dotnet\shared\Microsoft.AspNetCore.App for any subfolder whose
    /// name starts with "8"; for example "8.0.14" counts and "7.0" does not. ProgramFiles follows
    /// process bitness, so a 32-bit build on 64-bit Windows searches Program Files (x86).
    /// </summary>
    private static bool IsAspNetCoreRuntimeInstalledFolder(string architeture)
    {

        try
        {
            string programFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            string runtimePath = Path.Combine(programFilesPath, "dotnet", "shared", "Microsoft.AspNetCore.App");

            if (Directory.Exists(runtimePath))
            {
                return Directory.GetDirectories(runtimePath).Any(dir => Path.GetFileName(dir).StartsWith("8"));
            }

            return false;
        }
        catch (Exception ex)
        {
            MessageBox.Show("Erro ao verificar o ASP.NET Core Runtime via Pasta: " + ex.Message);
            return false;
        }
    }


    /// <summary>
    /// Same command-then-folder approach as the ASP.NET Core check, searching for
    /// "Microsoft.WindowsDesktop.App 8." and the matching shared folder.
    /// </summary>
    public static bool IsAspNetDesktopRuntimeInstalled(string architeture, Action<string> updateStatus = null)
    {
        try
        {
            if(updateStatus != null){
                updateStatus("A verificar a Instalação do Asp Net Desktop Runtime 8.0");
            }

            var startInfo = new ProcessStartInfo
            {
                FileName = "cmd.exe",
                Arguments = "/C dotnet --list-runtimes",
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true,
            };

            using (Process process = new Process())
            {
                process.StartInfo = startInfo;
                process.Start();

                // Lê a saída do comando
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                // Verifica se o runtime está na saída do comando
                if (output.Contains("Microsoft.WindowsDesktop.App 8.") || IsAspNetDesktopRuntimeInstalledFolder(architeture))
                {
                    return true;
                }

                return false;
            }
        }
        catch (Exception ex)
        {
            if (IsAspNetDesktopRuntimeInstalledFolder(architeture))
            {
                return true;
            }
            MessageBox.Show("Erro ao verificar o ASP.NET Core Runtime via CMD: " + ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Same folder rule as IsAspNetCoreRuntimeInstalledFolder, applied to the WindowsDesktop shared
    /// folder.
    /// </summary>
    private static bool IsAspNetDesktopRuntimeInstalledFolder(string architeture)
    {

        try
        {
            string programFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            string runtimePath = Path.Combine(programFilesPath, "dotnet", "shared", "Microsoft.WindowsDesktop.App");

            if (Directory.Exists(runtimePath))
            {
                return Directory.GetDirectories(runtimePath).Any(dir => Path.GetFileName(dir).StartsWith("8"));
            }

            return false;
        }
        catch (Exception ex)
        {
            MessageBox.Show("Erro ao verificar o ASP.NET Desktop Runtime via Pasta: " + ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Same approach for "Microsoft.NETCore.App 8.". Its catch shows the error dialog before trying
    /// the folder, so a dialog can appear even when the method then returns true.
    /// </summary>
    public static bool IsNetCoreRuntimeInstalled(string architeture, Action<string> updateStatus = null)
    {
        try
        {
            if(updateStatus != null){
                updateStatus("A verificar a Instalação do .Net Core Runtime 8.0");
            }

            var startInfo = new ProcessStartInfo
            {
                FileName = "cmd.exe",
                Arguments = "/C dotnet --list-runtimes",
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true,
            };

            using (Process process = new Process())
            {
                process.StartInfo = startInfo;
                process.Start();

                // Lê a saída do comando
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                // Verifica se o runtime está na saída do comando
                if (output.Contains("Microsoft.NETCore.App 8.") || IsNetCoreRuntimeInstalledFolder(architeture, updateStatus))
                {
                    return true;
                }

                return false;
            }

        }
        catch (Exception ex)
        {
            MessageBox.Show("Erro ao verificar o ASP.NET Core Runtime via CMD: " + ex.Message);
            if (IsNetCoreRuntimeInstalledFolder(architeture, updateStatus)){
                return true;
            }
            
            return false;
        }
    }

    private static bool IsNetCoreRuntimeInstalledFolder(string architeture, Action<string> updateStatus)
    {

        try
        {
            string programFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            string runtimePath = Path.Combine(programFilesPath, "dotnet", "shared", "Microsoft.NETCore.App");
            // Sends the Program Files path itself as a status message, which shows whether the
            // 64-bit or the x86 folder is being searched.
            if(updateStatus != null){
                updateStatus(programFilesPath);
            
            }
            if (Directory.Exists(runtimePath))
            {
                return Directory.GetDirectories(runtimePath).Any(dir => Path.GetFileName(dir).StartsWith("8"));
            }

            return false;
        }
        catch (Exception ex)
        {
            MessageBox.Show("Erro ao verificar o ASP.NET Core Runtime via Pasta: " + ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Searches pnputil's CSV driver listing, case-insensitively, for "logo.inf" or "ASK" anywhere
    /// in the text. If neither appears, it runs the legacy -e listing and searches that for "ASK"
    /// alone. A hit in either listing returns true; any exception shows a dialog and returns false.
    /// </summary>
    public static bool IsLoGODriverInstalled(Action<string> updateStatus = null)
    {
        try
        {
            bool isInstalled = false;

            if(updateStatus != null){
                updateStatus("A verificar a Instalação do driver LoGO");
            }

            // The pnputil path is resolved through GetPnPUtilPath for each call, so a 32-bit
            // process reaches the 64-bit tool when one exists.
            var startInfoDevices = new ProcessStartInfo
            {
                FileName = GetPnPUtilPath(),
                Arguments = "/enum-drivers /format csv",
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true,
            };

            using (Process process = new Process())
            {
                process.StartInfo = startInfoDevices;
                process.Start();

                // Lê a saída do comando
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                // Verifica se o driver LoGO está na saída do comando
                if (output.IndexOf("logo.inf", StringComparison.OrdinalIgnoreCase) >= 0 || output.IndexOf("ASK", StringComparison.OrdinalIgnoreCase) >= 0)
                {

                    if(updateStatus != null){
                        updateStatus("Serviço do driver encontrado.");
                    }
                    isInstalled = true;
                }
            }

            if (!isInstalled)
            {


                var startInfo = new ProcessStartInfo
                {
                    FileName = GetPnPUtilPath(),
                    Arguments = "-e",
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                };

                using (Process process = new Process())
                {
                    process.StartInfo = startInfo;
                    process.Start();

                    // Lê a saída do comando
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();

                    // Verifica se o driver LoGO está na saída do comando
                    if (output.IndexOf("ASK", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        if(updateStatus != null){
                            updateStatus("Serviço do driver encontrado.");
                        }
                        isInstalled = true;
                    }
                }
            }




            return isInstalled;
        }
        catch (Exception ex)
        {
            MessageBox.Show("Erro ao verificar o Registro: " + ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Opens a synchronous TCP connection to localhost:5010. True means only that some process
    /// accepted a connection on that port; a refused connection or any other error returns false,
    /// and disposing the client closes the connection at once.
    /// </summary>
    public static bool IsPort5010Active(Action<string> updateStatus = null)
    {
        try
        {
            if(updateStatus != null){
                updateStatus("A verificar se a porta do Serviço está ativa");
            }

            using (TcpClient client = new TcpClient())
            {
                client.Connect("localhost", 5010);
                return true;
            }
        }
        catch (SocketException)
        {
            return false;
        }
        catch (Exception)
        {
            return false;
        }
    }



    /// <summary>
    /// Checks wmic qfe output in three stages: the exact KB3063858 id, then any of the four listed
    /// later ids, then any line containing "KB" whose last token parses as a date after the cutoff.
    /// The first stage that matches returns true. If none matches the method returns false, and
    /// errors show a dialog and also return false.
    /// </summary>
    public static bool IsKB3063858OrHigherInstalled(Action<string> updateStatus = null)
    {
        try
        {

            if (updateStatus != null)
            {
                updateStatus("A verificar a instalação do Update KB3063858 ou superior...");
            }

            var startInfo = new ProcessStartInfo
            {
                FileName = "cmd.exe",
                Arguments = "/C wmic qfe list",
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using (Process process = new Process())
            {
                process.StartInfo = startInfo;
                process.Start();

                // Lê a saída do comando
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                // Verifica se o KB3063858 está instalado
                if (output.Contains("KB3063858"))
                {
                    if (updateStatus != null)
                    {
                        updateStatus("Update KB3063858 encontrado.");
                    }
                    return true;
                }
                else
                {
                    // Verifica se há atualizações posteriores
                    string[] updatesToCheck = { "KB3125574", "KB4474419", "KB4534310", "KB4538483" }; // Exemplo de KBs posteriores
                    foreach (var update in updatesToCheck)
                    {
                        if (output.Contains(update))
                        {
                            if (updateStatus != null)
                            {
                                updateStatus($"Update superior encontrado: {update}.");
                            }
                            return true;
                        }
                    }

                    // Verifica as datas de instalação
                    // o Update KB3063858 foi lançado em 09 de junho de 2015, caso seja superior a essa verificar a data de instalação.
                    var lines = output.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                    // Each row is split on single spaces, with empty entries dropped, so the value
                    // tested is whatever token ends the row.
                    foreach (var line in lines)
                    {
                        if (line.Contains("KB"))
                        {
                            var parts = line.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                            // DateTime.TryParse uses the current culture, so a date is recognized
                            // only when its format matches the machine's regional settings; a
                            // token that does not parse skips the row.
                            if (DateTime.TryParse(parts.LastOrDefault(), out DateTime installedDate))
                            {
                                // The comparison is strictly later than the cutoff, so an update
                                // installed on the cutoff day itself does not count.
                                if (installedDate > new DateTime(2015, 6, 9)) // Data de lançamento do KB3063858
                                {
                                    if (updateStatus != null)
                                    {
                                        updateStatus("Sistema possui atualizações posteriores a KB3063858.");
                                    }
                                    return true;
                                }
                            }
                        }
                    }

                    if (updateStatus != null)
                    {
                        updateStatus("Nenhum KB3063858 ou superior encontrado.");
                    }
                    return false;
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show("Erro ao verificar o Update KB3063858 ou superior: " + ex.Message);
            if (updateStatus != null)
            {
                updateStatus("Erro ao verificar o Update KB3063858 ou superior.");
            }
            return false;
        }
    }

    /// <summary>
    /// Prefers Sysnative, a path that 32-bit processes on 64-bit Windows see and that leads to the
    /// native System32 which file redirection would otherwise hide. Failing that it uses System32,
    /// and last the bare name, leaving the lookup to the system's PATH search.
    /// </summary>
    private static string GetPnPUtilPath()
    {
        string windowsPath = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
        string sysNativePath = Path.Combine(windowsPath, "Sysnative", "pnputil.exe");
        if (File.Exists(sysNativePath))
        {
            return sysNativePath;
        }
        string system32Path = Path.Combine(windowsPath, "System32", "pnputil.exe");
        if (File.Exists(system32Path))
        {
            return system32Path;
        }

        return "pnputil.exe";
    }
}
}
