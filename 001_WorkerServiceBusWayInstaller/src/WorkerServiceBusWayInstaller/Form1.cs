/*
 * Runs the install or uninstall flow behind a status window: once the form is shown, the flow runs
 * on a thread-pool thread and reports each step through UpdateStatus, which hands the message to
 * the UI thread. With /uninstall among the arguments only the service removal runs. Otherwise each
 * missing prerequisite is installed, then the worker service, and port 5010 is polled until it
 * answers. An exception ends the run, and its message becomes the last status line.
 */
namespace WorkerServiceBusWayInstaller
{
    public partial class Form1 : Form
    {
        private readonly string[] args;

        public Form1(string[] args)
        {
            InitializeComponent();
            this.args = args;
        }

        private async void Form1_Shown(object sender, EventArgs e)
        {
            // Task.Run keeps the blocking install steps off the UI thread, so the window stays
            // responsive while they run.
            await Task.Run(RunFlow);
        }

        private void RunFlow()
        {
            try
            {
                if (args.Contains("/uninstall"))
                {
                    UninstallFunctions.UninstallServiceAMI(UpdateStatus);
                    UpdateStatus("Serviço da BusWay desinstalado.");
                    return;
                }

                // This is the operating system's bitness, not the process's, and it is passed to
                // each installer.
                string architecture = Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit";

                if (!VerificationFunction.IsKB3063858OrHigherInstalled(UpdateStatus))
                    InstallerFunctions.InstallerUpdateWindows7(architecture, UpdateStatus);
                if (!VerificationFunction.IsVisualCppRedist2019Installed(architecture, UpdateStatus))
                    InstallerFunctions.InstallerVisualCppRedist2019(architecture, UpdateStatus);
                if (!VerificationFunction.IsNetCoreRuntimeInstalled(architecture, UpdateStatus))
                    InstallerFunctions.InstallerNetCoreRuntime(architecture, UpdateStatus);
                if (!VerificationFunction.IsAspNetCoreRuntimeInstalled(architecture, UpdateStatus))
                    InstallerFunctions.InstallerAspNetCoreRuntime(architecture, UpdateStatus);
                if (!VerificationFunction.IsAspNetDesktopRuntimeInstalled(architecture, UpdateStatus))
                    InstallerFunctions.InstallerAspNetDesktopRuntime(architecture, UpdateStatus);
                if (!VerificationFunction.IsLoGODriverInstalled(UpdateStatus))
                    InstallerFunctions.InstallerDriverLoGo(architecture, UpdateStatus);

                InstallerFunctions.InstallerWorkerServiceAmi(UpdateStatus);

                bool portActive = false;
                // Up to five probes one second apart; the first is immediate, so the wait tops out
                // near four seconds.
                for (int attempt = 0; attempt < 5 && !portActive; attempt++)
                {
                    if (attempt > 0)
                        Thread.Sleep(1000);
                    portActive = VerificationFunction.IsPort5010Active(UpdateStatus);
                }

                UpdateStatus(portActive
                    ? "Serviço da BusWay instalado e ativo na porta 5010."
                    : "O Serviço da BusWay não responde na porta 5010.");
            }
            catch (Exception ex)
            {
                UpdateStatus(ex.Message);
            }
        }

        private void UpdateStatus(string message)
        {
            // From the worker thread it re-posts itself with BeginInvoke and returns; the posted
            // call then runs on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(UpdateStatus), message);
                return;
            }

            labelStatus.Text = message;
            listBoxStatus.Items.Add(message);
            listBoxStatus.TopIndex = listBoxStatus.Items.Count - 1;
        }
    }
}
