/*
 * Drives the installer's checks, its install and uninstall functions, and its main window on a
 * non-Windows host. Scripts from stubs/windows are placed first on PATH to answer the commands. A
 * WINDOWS_STATE folder holds files such as qfe.txt and drivers.txt, and the checks react to their
 * content. Each test gets its own temporary work folder as the current directory. Dispose stops
 * and deletes the service, removes the runtime registry key and clears the installer files under
 * the base folder. Parallel runs are turned off because the current directory, environment
 * variables, registry and port 5010 are shared by the whole process.
 */
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Win32;
using WorkerServiceBusWayInstaller;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Through the installer's functions with the Windows stand-ins of stubs/windows first on PATH.
// Under Mono the program folders are empty, so the service and runtimes are laid out in the current folder.
public class InstallerTests : IDisposable
{
    private const string ServiceName = "Beldafen BusWay";
    private const string VcKey = @"SOFTWARE\WOW6432Node\Microsoft\VisualStudio\14.0\VC\Runtimes\x64";
    private static readonly string BaseDir = AppDomain.CurrentDomain.BaseDirectory;
    /// <summary>
    /// A new GUID per instance keeps each test's folder separate; Dispose deletes it recursively.
    /// </summary>
    private readonly string work = Path.Combine(Path.GetTempPath(), "busway-" + Guid.NewGuid().ToString("N"));
    private readonly string state;
    private readonly List<string> status = new List<string>();

    public InstallerTests()
    {
        state = Path.Combine(work, "state");
        Directory.CreateDirectory(state);
        Environment.CurrentDirectory = work;
        Environment.SetEnvironmentVariable("WINDOWS_STATE", state);
        string stubs = Path.Combine(RepoRoot(), "stubs", "windows");
        string path = Environment.GetEnvironmentVariable("PATH");
        // Prepends the stub folder only once, since PATH persists across test instances in one
        // process; ':' is the Unix path separator.
        if (!path.StartsWith(stubs))
            Environment.SetEnvironmentVariable("PATH", stubs + ":" + path);
    }

    public void Dispose()
    {
        // Stop comes before delete, and both run even when the test never installed the service,
        // so their output is discarded.
        InstallerFunctions.ExecuteCmdCommand($"sc stop \"{ServiceName}\"");
        InstallerFunctions.ExecuteCmdCommand($"sc delete \"{ServiceName}\"");
        // Passing false means a missing key does not throw, which covers tests that never wrote
        // it.
        Registry.LocalMachine.DeleteSubKeyTree(VcKey, false);
        // Moves out of the work folder before deleting it.
        Environment.CurrentDirectory = Path.GetTempPath();
        Directory.Delete(work, true);
        // PutInstaller leaves both a folder tree and a flat file whose name holds backslashes, so
        // both kinds are removed here.
        if (Directory.Exists(Path.Combine(BaseDir, "Installers")))
            Directory.Delete(Path.Combine(BaseDir, "Installers"), true);
        foreach (string file in Directory.GetFiles(BaseDir, "Installers\\*"))
            File.Delete(file);
    }

    private static string RepoRoot([CallerFilePath] string path = "")
    {
        // CallerFilePath gives this source file's path at build time; from
        // tests/WorkerServiceBusWayInstaller.Tests, two levels up is the repository root.
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(path), "..", ".."));
    }

    // File.Exists reads the installer's path as one name in the base folder; Process.Start runs it from folders.
    private static void PutInstaller(string installerPath, string script)
    {
        // An empty file named with the backslashed path, so an existence check on the
        // Windows-style path finds it in the base folder.
        File.WriteAllText(Path.Combine(BaseDir, installerPath), "");
        // The same path with slashes becomes real folders that hold the executable script.
        PutScript(Path.Combine(BaseDir, installerPath.Replace('\\', '/')), script);
    }

    private static void PutScript(string path, string script)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, "#!/bin/sh\n" + script + "\n");
        // Waits for chmod so the script is executable before any test runs it.
        System.Diagnostics.Process.Start("chmod", $"+x \"{path}\"").WaitForExit();
    }

    private void PutService()
    {
        // The backslashed folder is a single name under the work folder; the script keeps a
        // process alive for up to 60 seconds.
        PutScript(Path.Combine(work, @"Beldafen\BeldafenBusWay\WorkerServiceBusWay", "WorkerBusWayService.exe"), "exec sleep 60");
    }

    private void PutPrerequisites()
    {
        // Writes the Installed and Version values that the runtime check reads under the x64 key.
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(VcKey))
        {
            key.SetValue("Installed", 1);
            key.SetValue("Version", "v14.29.30133.00");
        }
        // One 8.0.14 folder per shared runtime under work/dotnet, one for each of the three
        // runtime checks.
        foreach (string runtime in new[] { "Microsoft.NETCore.App", "Microsoft.AspNetCore.App", "Microsoft.WindowsDesktop.App" })
            Directory.CreateDirectory(Path.Combine(work, "dotnet", "shared", runtime, "8.0.14"));
        // One installed-update line and one driver CSV row, which make the update and driver
        // checks pass.
        File.WriteAllText(Path.Combine(state, "qfe.txt"), "http://support.microsoft.com/?kbid=4474419  PC  Security Update  KB4474419  NT AUTHORITY\\SYSTEM  9/10/2019\n");
        File.WriteAllText(Path.Combine(state, "drivers.txt"), "Published Name,Original Name,Provider Name\noem7.inf,logo.inf,LoGO\n");
    }

    private static string Query()
    {
        return InstallerFunctions.ExecuteCmdCommand($"sc query \"{ServiceName}\"");
    }

    [Fact]
    public void Checks_FindEachPrerequisiteOnlyOnceInstalled()
    {
        Func<bool>[] checks =
        {
            () => VerificationFunction.IsVisualCppRedist2019Installed("64-bit"),
            () => VerificationFunction.IsNetCoreRuntimeInstalled("64-bit"),
            () => VerificationFunction.IsAspNetCoreRuntimeInstalled("64-bit"),
            () => VerificationFunction.IsAspNetDesktopRuntimeInstalled("64-bit"),
            () => VerificationFunction.IsKB3063858OrHigherInstalled(),
            () => VerificationFunction.IsLoGODriverInstalled(),
        };

        // All checks are false on empty state and all true after PutPrerequisites, so each check
        // depends on the laid-out data.
        Assert.All(checks, check => Assert.False(check()));
        PutPrerequisites();
        Assert.All(checks, check => Assert.True(check()));
    }

    [Fact]
    public void KB3063858Check_AcceptsAnUpdateInstalledAfterIt()
    {
        string qfe = Path.Combine(state, "qfe.txt");
        File.WriteAllText(qfe, "http://support.microsoft.com/?kbid=2999226  PC  Update  KB2999226  NT AUTHORITY\\SYSTEM  3/1/2015\n");
        bool before = VerificationFunction.IsKB3063858OrHigherInstalled();
        // A list holding only an older update fails the check; appending a later update makes it
        // pass.
        File.AppendAllText(qfe, "http://support.microsoft.com/?kbid=5005565  PC  Security Update  KB5005565  NT AUTHORITY\\SYSTEM  9/14/2021\n");

        Assert.False(before);
        Assert.True(VerificationFunction.IsKB3063858OrHigherInstalled());
    }

    [Fact]
    public void Installer_RunsWithItsArguments_OrReportsItMissing()
    {
        string argsFile = Path.Combine(state, "vc-args");
        PutInstaller(@"Installers\DotNet8.0X64\Vc_redist.x64.exe", $"echo \"$@\" > \"{argsFile}\"");

        // The C++ runtime installer exists, so it runs and records its arguments; the .NET runtime
        // installer was never written, so that call throws a not-found message.
        InstallerFunctions.InstallerVisualCppRedist2019("64-bit", status.Add);
        Exception missing = Assert.Throws<Exception>(() => InstallerFunctions.InstallerNetCoreRuntime("64-bit", status.Add));

        Assert.Equal("/install /passive /norestart", File.ReadAllText(argsFile).Trim());
        Assert.Contains("dotnet-runtime-8.0.14-win-x64.exe não encontrado", missing.Message);
        Assert.Contains(status, line => line.StartsWith("Erro ao instalar AspNetCore Runtime  (64-bit)"));
    }

    [Fact]
    public void Service_IsInstalledAndStarted_ThenUninstalled()
    {
        // Throws until the service executable has been laid out.
        Assert.Throws<Exception>(() => InstallerFunctions.InstallerWorkerServiceAmi(status.Add));
        PutService();

        InstallerFunctions.InstallerWorkerServiceAmi(status.Add);
        string installed = Query();
        UninstallFunctions.UninstallServiceAMI(status.Add);

        Assert.Contains("RUNNING", installed);
        // After uninstall, the query is expected to report FAILED 1060 instead of RUNNING.
        Assert.Contains("FAILED 1060", Query());
        Assert.Contains("A eliminar o Serviço.", status);
    }

    [Fact]
    public void IsPort5010Active_AnswersWhetherSomethingListens()
    {
        // Binds loopback port 5010 so the check sees a listener; after Stop, the same check must
        // answer false.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 5010);
        listener.Start();
        try
        {
            Assert.True(VerificationFunction.IsPort5010Active());
        }
        finally
        {
            listener.Stop();
        }
        Assert.False(VerificationFunction.IsPort5010Active());
    }

    [Fact]
    public void Window_InstallFlow_InstallsTheMissingDriverAndStartsTheService()
    {
        PutPrerequisites();
        // Empties the driver list so the window has to run the driver installer, whose script
        // appends the driver row.
        File.WriteAllText(Path.Combine(state, "drivers.txt"), "");
        PutInstaller(@"Installers\LoGO\DriverInstaller64.exe", $"echo oem8.inf,logo.inf,LoGO >> \"{state}/drivers.txt\"");
        PutService();
        TcpListener listener = new TcpListener(IPAddress.Loopback, 5010);
        listener.Start();
        try
        {
            // The window's work starts from its Shown handler, so the test shows the form and then
            // pumps messages.
            using (Form1 form = new Form1(new string[0]))
            {
                ListBox list = form.Controls.OfType<ListBox>().Single();
                form.Show();
                DateTime deadline = DateTime.Now.AddSeconds(60);
                // Pumps the message loop every 50 ms until a line mentioning 5010 appears or 60
                // seconds pass; if the deadline is hit, the assertions below fail.
                while (!list.Items.Cast<string>().Any(line => line.Contains("5010.")) && DateTime.Now < deadline)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }

                string[] lines = list.Items.Cast<string>().ToArray();
                Assert.Contains("Á espera da Instalação do Driver do Leitor", lines);
                Assert.Contains("A criar o serviço da BusWay.", lines);
                // The port message must be the last line, so nothing may be logged after it.
                Assert.Equal("Serviço da BusWay instalado e ativo na porta 5010.", lines.Last());
            }
        }
        finally
        {
            listener.Stop();
        }
        Assert.Contains("logo.inf", File.ReadAllText(Path.Combine(state, "drivers.txt")));
        Assert.Contains("RUNNING", Query());
    }
}
