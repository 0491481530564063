/*
 * Installs this program's prerequisites and registers its Windows service. Each Installer* method
 * maps an architecture string to an x64 or x86 file in an Installers folder beside the executable,
 * reports progress through the optional updateStatus callback, launches the file through the shell
 * and blocks until it exits. InstallerWorkerServiceAmi instead drives sc.exe to stop, delete,
 * recreate and start the service. It issues each command through ExecuteCmdCommand or
 * ExecuteCmdCommandWithExiteCode, which run cmd.exe /C, capture output and throw on exit codes
 * outside a small accepted set. The class has no fields, so the methods share no state.
 */
using System.Diagnostics;

namespace WorkerServiceBusWayInstaller
{
    public static class InstallerFunctions
    {
        /// <summary>
        /// Runs the bundled Visual C++ redistributable for the given architecture and waits for it
        /// to finish. It returns normally whenever the installer process ends, because that
        /// process's exit code is not read. A missing file or a failed launch is reported through
        /// updateStatus and then thrown.
        /// </summary>
        public static void InstallerVisualCppRedist2019(string architecture, Action<string> updateStatus = null)
        {
                if (updateStatus != null)
                {
                    updateStatus("Á espera da Instalação do Visual C++ Redistributable 2015-2019 ");
                }


                // Only the exact string "64-bit" selects the x64 installer; "32-bit", "x64", null
                // or any other value falls through to the x86 file.
                string installerPath = architecture == "64-bit"
                    ? @"Installers\DotNet8.0X64\Vc_redist.x64.exe"
                    : @"Installers\DotNet8.0X86\Vc_redist.x86.exe";

                // Resolved against AppDomain.CurrentDomain.BaseDirectory rather than the working
                // directory, so the Installers folder must sit next to the executable wherever the
                // program is launched from.
                string destinationPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, installerPath);

                try
                {
                    // The FileNotFoundException thrown here is caught below and rethrown as a
                    // plain Exception, so a missing file sends two status messages: first this
                    // path message, then the error message.
                    if (!File.Exists(destinationPath))
                    {
                        if (updateStatus != null)
                        {
                            updateStatus($"Instalador {installerPath} não encontrado em {destinationPath}");
                        }
                        throw new FileNotFoundException($"Instalador {installerPath} não encontrado em {destinationPath}");
                    }

                    // Shell execution lets an installer that needs administrator rights raise its
                    // own elevation prompt; /passive shows progress without asking questions, and
                    // /norestart stops the installer from rebooting in the middle of the sequence.
                    var processStartInfo = new ProcessStartInfo
                    {
                        FileName = destinationPath,
                        Arguments = "/install /passive /norestart",
                        UseShellExecute = true
                    };

                    Process process = Process.Start(processStartInfo);
                    // WaitForExit blocks the calling thread until the installer ends, which keeps
                    // the prerequisites sequential when the methods are called one after another.
                    process.WaitForExit();
                }
                catch (Exception ex)
                {
                    if (updateStatus != null)
                    {
                        updateStatus($"Erro ao instalar Visual C++ Redistributable ({architecture}): {ex.Message}");
                    }
                    // The new Exception carries only the message text, with no InnerException, so
                    // callers cannot tell a missing file from a failed launch by exception type.
                    throw new Exception($"Erro ao instalar Visual C++ Redistributable ({architecture}): {ex.Message}");
                }
        }


        /// <summary>
        /// Same flow as InstallerVisualCppRedist2019, using the ASP.NET Core runtime installer from
        /// the same architecture folder and the same passive, no-restart switches.
        /// </summary>
        public static void InstallerAspNetCoreRuntime(string architecture, Action<string> updateStatus = null)
        {
                if (updateStatus != null)
                {
                    updateStatus("Á espera da Instalação do AspNetCore Runtime 8.0");
                }

                string installerPath = architecture == "64-bit"
                    ? @"Installers\DotNet8.0X64\aspnetcore-runtime-8.0.14-win-x64.exe"
                    : @"Installers\DotNet8.0X86\aspnetcore-runtime-8.0.14-win-x86.exe";

                string destinationPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, installerPath);

                try
                {
                    if (!File.Exists(destinationPath))
                    {
                        if (updateStatus != null)
                        {
                            updateStatus($"Instalador {installerPath} não encontrado em {destinationPath}");
                        }
                        throw new FileNotFoundException($"Instalador {installerPath} não encontrado em {destinationPath}");
                    }

                    var processStartInfo = new ProcessStartInfo
                    {
                        FileName = destinationPath,
                        Arguments = "/install /passive /norestart",
                        UseShellExecute = true
                    };

                    Process process = Process.Start(processStartInfo);
                    process.WaitForExit();
                }
                catch (Exception ex)
                {
                    if (updateStatus != null)
                    {
                        updateStatus($"Erro ao instalar AspNetCore Runtime  ({architecture}): {ex.Message}");
                    }
                    throw new Exception($"Erro ao instalar AspNetCore Runtime  ({architecture}): {ex.Message}");
                }
        }

        /// <summary>
        /// Same flow again, for the Windows Desktop runtime installer.
        /// </summary>
        public static void InstallerAspNetDesktopRuntime(string architecture, Action<string> updateStatus = null)
        {
                if (updateStatus != null)
                {
                    updateStatus("Á espera da Instalação do Windows Desktop Runtime 8.0");
                }

                string installerPath = architecture == "64-bit"
                    ? @"Installers\DotNet8.0X64\windowsdesktop-runtime-8.0.14-win-x64.exe"
                    : @"Installers\DotNet8.0X86\windowsdesktop-runtime-8.0.14-win-x86.exe";

                string destinationPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, installerPath);

                try
                {
                    if (!File.Exists(destinationPath))
                    {
                        if (updateStatus != null)
                        {
                            updateStatus($"Instalador {installerPath} não encontrado em {destinationPath}");
                        }
                        throw new FileNotFoundException($"Instalador {installerPath} não encontrado em {destinationPath}");
                    }

                    var processStartInfo = new ProcessStartInfo
                    {
                        FileName = destinationPath,
                        Arguments = "/install /passive /norestart",
                        UseShellExecute = true
                    };

                    Process process = Process.Start(processStartInfo);
                    process.WaitForExit();
                }
                catch (Exception ex)
                {
                    if (updateStatus != null)
                    {
                        updateStatus($"Erro ao instalar AspNetCore Runtime  ({architecture}): {ex.Message}");
                    }
                    throw new Exception($"Erro ao instalar AspNetCore Runtime  ({architecture}): {ex.Message}");
                }
        }

        /// <summary>
        /// Same flow for the base .NET runtime installer; as in the methods above, a failure is
        /// reported and then thrown.
        /// </summary>
        public static void InstallerNetCoreRuntime(string architecture, Action<string> updateStatus = null)
        {
                if (updateStatus != null)
                {
                    updateStatus("Á espera da Instalação do DotNet Runtime 8.0");
                }

                string installerPath = architecture == "64-bit"
                    ? @"Installers\DotNet8.0X64\dotnet-runtime-8.0.14-win-x64.exe"
                    : @"Installers\DotNet8.0X86\dotnet-runtime-8.0.14-win-x86.exe";

                string destinationPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, installerPath);

                try
                {
                    if (!File.Exists(destinationPath))
                    {
                        if (updateStatus != null)
                        {
                            updateStatus($"Instalador {installerPath} não encontrado em {destinationPath}");
                        }
                        throw new FileNotFoundException($"Instalador {installerPath} não encontrado em {destinationPath}");
                    }

                    var processStartInfo = new ProcessStartInfo
                    {
                        FileName = destinationPath,
                        Arguments = "/install /passive /norestart",
                        UseShellExecute = true
                    };

                    Process process = Process.Start(processStartInfo);
                    process.WaitForExit();
                }
                catch (Exception ex)
                {
                    if (updateStatus != null)
                    {
                        updateStatus($"Erro ao instalar AspNetCore Runtime  ({architecture}): {ex.Message}");
                    }
                    throw new Exception($"Erro ao instalar AspNetCore Runtime  ({architecture}): {ex.Message}");
                }
        }




        /// <summary>
        /// Opens the Windows 7 update package (.msu) through its shell file association. Only
        /// /norestart is passed, not the /install /passive switches the other installers get.
        /// </summary>
        public static void InstallerUpdateWindows7(string architecture, Action<string> updateStatus = null)
        {
                if (updateStatus != null)
                {
                    updateStatus("Á espera da Instalação do update do Windows 7");
                }

                string installerPath = architecture == "64-bit"
                    ? @"Installers\Updates For Win 7\Windows6.1-KB3063858-x64.msu"
                    : @"Installers\Updates For Win 7\Windows6.1-KB3063858-x86.msu";

                string destinationPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, installerPath);

                try
                {
                    if (!File.Exists(destinationPath))
                    {
                        if (updateStatus != null)
                        {
                            updateStatus($"Instalador {installerPath} não encontrado em {destinationPath}");
                        }
                        throw new FileNotFoundException($"Instalador {installerPath} não encontrado em {destinationPath}");
                    }

                    var processStartInfo = new ProcessStartInfo
                    {
                        FileName = destinationPath,
                        Arguments = " /norestart",
                        UseShellExecute = true
                    };

                    Process process = Process.Start(processStartInfo);
                    process.WaitForExit();
                }
                catch (Exception ex)
                {
                    if (updateStatus != null)
                    {
                        updateStatus($"Erro ao instalar AspNetCore Runtime  ({architecture}): {ex.Message}");
                    }
                    throw new Exception($"Erro ao instalar AspNetCore Runtime  ({architecture}): {ex.Message}");
                }
        }


        /// <summary>
        /// Runs the reader driver installer with no arguments, so it shows its own interface. Its
        /// catch reports the error but does not rethrow, so a missing file or a failed launch
        /// returns normally, and leaves no trace when updateStatus is null.
        /// </summary>
        public static void InstallerDriverLoGo(string architecture, Action<string> updateStatus = null)
        {
                if (updateStatus != null)
                {
                    updateStatus("Á espera da Instalação do Driver do Leitor");
                }

                string installerPath = architecture == "64-bit"
                    ? @"Installers\LoGO\DriverInstaller64.exe"
                    : @"Installers\LoGO\DriverInstaller.exe";

                string destinationPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, installerPath);

                try
                {
                    if (!File.Exists(destinationPath))
                    {
                        if (updateStatus != null)
                        {
                            updateStatus($"Instalador {installerPath} não encontrado em {destinationPath}");
                        }
                        throw new FileNotFoundException($"Instalador {installerPath} não encontrado em {destinationPath}");
                    }

                    var processStartInfo = new ProcessStartInfo
                    {
                        FileName = destinationPath,
                        UseShellExecute = true
                    };

                    Process process = Process.Start(processStartInfo);
                    process.WaitForExit();
                }
                catch (Exception ex)
                {
                    if (updateStatus != null)
                    {
                        updateStatus($"Erro o Driver Do Leitor  ({architecture}): {ex.Message}");
                    }
                }
        }




        /// <summary>
        /// Replaces the Windows service. It stops any running instance with retries, deletes the
        /// service once it is stopped, and confirms the executable exists. It then creates the
        /// service with automatic start and starts it, but only if the query shows the old service
        /// is gone. Every failure ends in the outer catch, which reports and rethrows.
        /// </summary>
        public static void InstallerWorkerServiceAmi(Action<string> updateStatus = null)
        {
            try
            {
                // Instalação da aplicação principal
                if (updateStatus != null)
                {
                    updateStatus("A instalar o Serviço da BusWay.");
                }
                // SpecialFolder.ProgramFiles follows process bitness, so a 32-bit build on 64-bit
                // Windows looks under Program Files (x86). The executable must already be in this
                // folder, because this method only registers it.
                string workerServiceFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"Beldafen\BeldafenBusWay\WorkerServiceBusWay");
                string serviceName = "Beldafen BusWay";
                string workerServicePath = Path.Combine(workerServiceFolder, "WorkerBusWayService.exe");

                string command = "";
                string result = "";
                int exitCode = 0;
                int attempts = 0;


                command = $"sc stop \"{serviceName}\"";


                // ExecuteCmdCommand throws for exit codes other than 0, 1060 and 1062, so this
                // first stop aborts the install through the outer catch when sc fails for any
                // other reason.
                result = ExecuteCmdCommand(command);
                // Gives the service control manager a second to act on the stop before the state
                // is queried.
                Thread.Sleep(1000);
                command = $"sc query \"{serviceName}\"";

                result = ExecuteCmdCommand(command);


                // Retries while the latest query still reports STOP_PENDING or RUNNING, at most
                // five times, with a one-second pause each time. For example, a service that
                // reports RUNNING on every query takes attempts from 1 to 5, about six seconds of
                // sleeps counting the first one, and then falls through to the check below.
                while (attempts < 5 && (result.Contains("STOP_PENDING") || result.Contains("RUNNING")))
                {

                    if (updateStatus != null)
                    {
                        updateStatus($"A parar o Serviço Da Busway.");
                    }
                    attempts++;

                    Console.WriteLine($"Tentativa {attempts} de 5: Tentando parar o serviço {serviceName}...");
                    command = $"sc stop \"{serviceName}\"";


                    ExecuteCmdCommand(command);
                    Thread.Sleep(1000);



                    command = $"sc query \"{serviceName}\"";

                    result = ExecuteCmdCommand(command);

                }

                // A pending or running state can reach this point only after all five retries;
                // throwing here leaves the old service registered and the new one not created.
                if (result.Contains("STOP_PENDING") || result.Contains("RUNNING"))
                {

                    if (updateStatus != null)
                    {
                        updateStatus($"Não foi possível parar o serviço {serviceName} após 5 tentativas.");
                    }
                    throw new Exception($"Não foi possível parar o serviço {serviceName} após 5 tentativas.");
                }

                // Query text containing SUCCESS or STOPPED triggers deletion; text containing
                // neither skips straight to the re-query.
                if (result.Contains("SUCCESS") || result.Contains("STOPPED"))
                {

                    command = $"sc delete \"{serviceName}\"";

                    ExecuteCmdCommand(command);

                    // Short pause so the deletion takes effect before the next query.
                    Thread.Sleep(200);
                }


                // The tuple form is used because the creation check below can act on exit code
                // 1060 as well as on the output wording.
                command = $"sc query \"{serviceName}\"";
                (exitCode, result) = ExecuteCmdCommandWithExiteCode(command);





                // This check runs after any old service has already been stopped and deleted, so a
                // missing executable leaves no service registered.
                if (!File.Exists(workerServicePath))
                {
                    if (updateStatus != null)
                    {
                        updateStatus($"Executável do serviço {workerServicePath} não encontrado.");
                    }
                    throw new FileNotFoundException($"Executável do serviço {workerServicePath} não encontrado.");
                }




                // Creation happens only when the query reports FAILED or exit code 1060. If the
                // service is still found, for example because the deletion has not completed,
                // nothing is created or started and the method returns normally.
                if (result.Contains("FAILED") || exitCode == 1060)
                {

                    if (updateStatus != null)
                    {
                        updateStatus("A criar o serviço da BusWay.");
                    }


                    // sc.exe needs the space after each "option=" as written here. binPath is
                    // quoted because the Program Files path contains spaces, and start= auto makes
                    // the service start at boot.
                    command =
                        $"sc create \"{serviceName}\" binPath= \"{workerServicePath}\" DisplayName= \"{serviceName}\" start= auto";



                    (exitCode, result) = ExecuteCmdCommandWithExiteCode(command);

                    Thread.Sleep(200);

                    // The helper has already thrown on exit codes other than 0, 1060 and 1062, so
                    // the else branch is reached only for 1060 or 1062 when the output has no
                    // SUCCESS text.
                    if (result.Contains("SUCCESS") || exitCode == 0)
                    {
                        command =
                       $"sc start \"{serviceName}\" ";

                        // The start output is not examined; a start failure surfaces only if sc
                        // returns an exit code the helper rejects.
                        result = ExecuteCmdCommand(command);


                    }
                    else
                    {

                        if (updateStatus != null)
                        {
                            updateStatus($"Falha ao iniciar o serviço ou o serviço está pendente.");
                        }

                        throw new Exception($"Falha ao iniciar o serviço. {command}");
                    }

                }
            }
            catch (Exception ex)
            {
                // Interpolating {ex} uses Exception.ToString, so both the status text and the
                // rethrown message include the exception type, the nested helper messages and the
                // stack trace.
                if (updateStatus != null)
                {
                    updateStatus($"Falha ao iniciar o serviço {ex}.");
                }
                throw new Exception($"Falha ao iniciar o serviço {ex}.");

            }

        }

        /// <summary>
        /// Mirrors sourceDir into targetDir recursively: each level clears its target, copies its
        /// files, then recurses into its subfolders. An exception from a nested level passes
        /// through this level's general catch, so it is wrapped once more for each level of depth.
        /// </summary>
        private static void CopyDirectory(string sourceDir, string targetDir)
        {
            try
            {
                if (!Directory.Exists(sourceDir))
                {
                    throw new DirectoryNotFoundException($"Pasta de origem {sourceDir} não encontrada.");
                }

                // Limpar o diretório de destino antes de copiar
                if (Directory.Exists(targetDir))
                {
                    // Deleting first means files in targetDir that do not exist in sourceDir are
                    // removed, not kept.
                    Directory.Delete(targetDir, true);
                }

                Directory.CreateDirectory(targetDir);

                var sourceDirInfo = new DirectoryInfo(sourceDir);

                foreach (var file in sourceDirInfo.GetFiles())
                {
                    string tempPath = Path.Combine(targetDir, file.Name);
                    file.CopyTo(tempPath, true); // Substituir arquivo existente
                }

                foreach (var subdir in sourceDirInfo.GetDirectories())
                {
                    string tempPath = Path.Combine(targetDir, subdir.Name);
                    CopyDirectory(subdir.FullName, tempPath);
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new Exception($"Permissão negada ao copiar ou excluir em {targetDir}. ----- Execute como administrador.", ex);
            }
            catch (IOException ex)
            {
                throw new Exception($"Erro de I/O ao copiar de {sourceDir} para {targetDir}: {ex.Message}", ex);
            }
            catch (Exception ex)
            {
                throw new Exception($"Erro ao copiar diretório de {sourceDir} para {targetDir}: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Runs one command line through cmd.exe /C with no window, reads standard output and then
        /// standard error to the end, and waits for exit. Exit codes 0, 1060 and 1062 return the
        /// standard output; any other code throws with the captured error text. Every failure,
        /// including that throw, is rewrapped by the catch with the command appended.
        /// </summary>
        public static string ExecuteCmdCommand(string command)
        {
            try
            {
                var startInfo = new ProcessStartInfo
                {
                    FileName = "cmd.exe",
                    Arguments = $"/C {command}", // Prefixo "/C" para executar e depois fechar
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true, // Não criar uma janela de console visível,
                    Verb = "runas" // Executar como administrador

                };

                using (Process process = new Process() { StartInfo = startInfo })
                {
                    process.Start();
                    string output = process.StandardOutput.ReadToEnd();
                    string error = process.StandardError.ReadToEnd();
                    process.WaitForExit();

                    // Accepting 1060 and 1062 lets callers inspect the sc output for those cases
                    // instead of receiving an exception.
                    if (process.ExitCode != 0 && process.ExitCode != 1062 && process.ExitCode != 1060)
                    {
                        throw new Exception($"Erro ao executar comando CMD: {error}, command -> {command}");
                    }

                    return output;
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"Erro ao executar cmd.exe: {ex.Message}. Certifique-se de que o comando está correto. Commando-> {command}", ex);
            }
        }


        /// <summary>
        /// Same as ExecuteCmdCommand, but it also returns the exit code, so a caller can tell 1060
        /// or 1062 apart from 0 when the output text alone is ambiguous.
        /// </summary>
        public static (int exitCode, string result) ExecuteCmdCommandWithExiteCode(string command)
        {
            try
            {
                var startInfo = new ProcessStartInfo
                {
                    FileName = "cmd.exe",
                    Arguments = $"/C {command}", // Prefixo "/C" para executar e depois fechar
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true, // Não criar uma janela de console visível,
                    Verb = "runas" // Executar como administrador

                };

                using (Process process = new Process() { StartInfo = startInfo })
                {
                    process.Start();
                    string output = process.StandardOutput.ReadToEnd();
                    string error = process.StandardError.ReadToEnd();
                    process.WaitForExit();

                    if (process.ExitCode != 0 && process.ExitCode != 1062 && process.ExitCode != 1060)
                    {
                        throw new Exception($"Erro ao executar comando CMD: {error}, command -> {command}");
                    }

                    return (process.ExitCode, output);
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"Erro ao executar cmd.exe: {ex.Message}. Certifique-se de que o comando está correto. Commando-> {command}", ex);
            }
        }


    }
}
