/*
 * Hosts the controllers as a web app that can also run as a Windows service, with one shared card
 * reader service.
 */
using Microsoft.Extensions.Hosting.WindowsServices;
using WorkerBusWayService.LoadFunctions;

var builder = WebApplication.CreateBuilder(new WebApplicationOptions
{
    Args = args,
    ContentRootPath = WindowsServiceHelpers.IsWindowsService() ? AppContext.BaseDirectory : default
});

builder.Host.UseWindowsService();
builder.Services.AddControllers();
builder.Services.AddSingleton<ICardReaderService, CardReaderService>();

var app = builder.Build();

app.MapControllers();

app.Run();

public partial class Program { }
