namespace WorkerServiceBusWayInstaller
{
    /// <summary>
    /// Startup for the installer window.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // To customize application configuration such as set high DPI settings or default font,
            // see https://aka.ms/applicationconfiguration.
            ApplicationConfiguration.Initialize();
            // Command-line arguments are passed unchanged to the main form.
            Application.Run(new Form1(args));
        }
    }
}
