/*
 * Removes the Windows service that InstallerFunctions.InstallerWorkerServiceAmi registers. It uses
 * the same stop, retry, query and delete sequence through InstallerFunctions.ExecuteCmdCommand,
 * without recreating anything.
 */
namespace WorkerServiceBusWayInstaller
{
    public static class UninstallFunctions
    {
        public static void UninstallServiceAMI(Action<string> updateStatus = null)
        {
            try
            {


                if (updateStatus != null)
                {
                    updateStatus("A desinstalar o Serviço Busway.");
                }

                string serviceName = "Beldafen BusWay";

                string command = "";
                string result = "";
                int attempts = 0;

                command = $"sc stop \"{serviceName}\"";


                result = InstallerFunctions.ExecuteCmdCommand(command);
                Thread.Sleep(1000);
                command = $"sc query \"{serviceName}\"";

                result = InstallerFunctions.ExecuteCmdCommand(command);
                // Makes up to five more stop attempts, one second apart, while the query still
                // reports STOP_PENDING or RUNNING. A service still running after that throws below
                // and stays registered.
                while (attempts < 5 && (result.Contains("STOP_PENDING") || result.Contains("RUNNING")))
                {

                    if (updateStatus != null)
                    {
                        updateStatus($"A parar o Serviço.");
                    }
                    attempts++;

                    Console.WriteLine($"Tentativa {attempts} de 5: Tentando parar o serviço {serviceName}...");
                    command = $"sc stop \"{serviceName}\"";


                    InstallerFunctions.ExecuteCmdCommand(command);
                    Thread.Sleep(1000);



                    command = $"sc query \"{serviceName}\"";

                    result = InstallerFunctions.ExecuteCmdCommand(command);

                }

                if (result.Contains("STOP_PENDING") || result.Contains("RUNNING"))
                {

                    if (updateStatus != null)
                    {
                        updateStatus($"Não foi possível parar o serviço {serviceName} após 5 tentativas.");
                    }
                    throw new Exception($"Não foi possível parar o serviço {serviceName} após 5 tentativas.");
                }

                // If the query text contains neither word, deletion is skipped and the method ends
                // without error.
                if (result.Contains("SUCCESS") || result.Contains("STOPPED"))
                {

                    if (updateStatus != null)
                    {
                        updateStatus("A eliminar o Serviço.");
                    }

                    command = $"sc delete \"{serviceName}\"";

                    InstallerFunctions.ExecuteCmdCommand(command);

                    Thread.Sleep(200);
                }

                command = $"sc query \"{serviceName}\"";
                // This final query's output is not read; the query only throws if sc exits with a
                // code other than 0, 1060 or 1062.
                result = InstallerFunctions.ExecuteCmdCommand(command);
            }
            catch (Exception ex)
            {
                if (updateStatus != null)
                {
                    updateStatus($"Falha ao iniciar o serviço {ex}.");
                }
                // Both the status text and this exception embed the full ToString of the caught
                // exception.
                throw new Exception($"Falha ao deo serviço {ex}.");

            }

        }

    }
}
