namespace WorkerServiceBusWayInstaller
{
    // What the Windows Forms generator writes for later frameworks, written out for net48.
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
