/*
 * Exercises the reader service's HTTP endpoints in process through WebApplicationFactory. The card
 * on the reader is a key=value text file whose path comes from the AMI_CARD environment variable.
 * The constructor starts a fresh host and writes a default card. Each test posts JSON and reads a
 * typed response back. Dispose removes the card file and stops the host, so tests that delete or
 * overwrite the card leave nothing for the next test.
 */
using System.Net.Http.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using WorkerBusWayService.Dtos.ReaderDto;
using Xunit;

// One class: the controller keeps static state, so these run one after another.
// Each test starts its own service, whose first request inits the reader.
public class ReaderCardControllerTests : IDisposable
{
    /// <summary>
    /// The null-forgiving operator only silences the compiler: without AMI_CARD, Path.GetFullPath
    /// throws when the test class is constructed.
    /// </summary>
    private readonly string cardFile = Path.GetFullPath(Environment.GetEnvironmentVariable("AMI_CARD")!);
    private readonly WebApplicationFactory<Program> factory;
    private readonly HttpClient client;

    public ReaderCardControllerTests()
    {
        // Registering the filter adds its middleware ahead of the app's own pipeline, so the
        // response body feature is replaced on every request.
        factory = new WebApplicationFactory<Program>().WithWebHostBuilder(builder =>
            builder.ConfigureServices(services => services.AddTransient<IStartupFilter, StreamResponseBody>()));
        client = factory.CreateClient();
        // Default card: chip 3141592653, network and provider 91, dump "00FF10", which the read
        // tests compare against.
        PutCard(3141592653, 91, "00FF10");
    }

    public void Dispose()
    {
        // File.Delete does not throw for a missing file, so this also works after the test that
        // removes the card.
        File.Delete(cardFile);
        factory.Dispose();
    }

    // The test server of ASP.NET Core 8 gives a response writer that the JSON of a later runtime can't write to.
    private class StreamResponseBody : IStartupFilter
    {
        public Action<IApplicationBuilder> Configure(Action<IApplicationBuilder> next)
        {
            return app =>
            {
                // Added before calling next, so it runs ahead of all later middleware and every
                // downstream response goes through the plain stream feature.
                app.Use((context, nextMiddleware) =>
                {
                    context.Features.Set<IHttpResponseBodyFeature>(new StreamResponseBodyFeature(context.Response.Body));
                    return nextMiddleware(context);
                });
                next(app);
            };
        }
    }

    private void PutCard(long chip, int network, string dump)
    {
        // One key=value per line: chip_low, network_id, provider (set to the same value as
        // network), a fixed sn of 27, and the dump.
        File.WriteAllText(cardFile, $"chip_low={chip}\nnetwork_id={network}\nprovider={network}\nsn=27\ndump={dump}\n");
    }

    private async Task<T> Post<T>(string path, object body)
    {
        HttpResponseMessage response = await client.PostAsJsonAsync(path, body);
        // Fails the test on any non-success status, so the assertions only ever see bodies of 2xx
        // responses.
        response.EnsureSuccessStatusCode();
        return (await response.Content.ReadFromJsonAsync<T>())!;
    }

    [Fact]
    public async Task InitReader_WithCompanyAndSam_AnswersTrue()
    {
        Assert.True(await Post<bool>("/InitReader", new { CompanyId = 91 }));
    }

    [Fact]
    public async Task SetCommand_AnswersThePosKey()
    {
        SetCommandResponse response = await Post<SetCommandResponse>("/SetCommand", new { CompanyId = 91, PosId = 7 });

        Assert.True(response.Success);
        Assert.False(string.IsNullOrEmpty(response.PosKey));
    }

    [Fact]
    public async Task CardRead_ReturnsTheCardOnTheReader()
    {
        CardReadResponse response = await Post<CardReadResponse>("/CardRead", new { CompanyId = 91 });

        Assert.True(response.Success);
        Assert.Equal(3141592653, response.Chip);
        Assert.Equal(91, response.Network);
        Assert.Equal(91, response.Provider);
        Assert.Equal("00FF10", response.Dump);
    }

    [Fact]
    public async Task CardWrite_ThenCardRead_ReturnsTheWrittenDump()
    {
        CardWriteResponse write = await Post<CardWriteResponse>("/CardWrite",
            new { CompanyId = 91, Chip = 3141592653, Network = 91, Provider = 91, Dump = "ABCDEF" });
        CardReadResponse read = await Post<CardReadResponse>("/CardRead", new { CompanyId = 91 });

        Assert.True(write.Success);
        Assert.Equal("0", write.ResultId);
        Assert.Equal("ABCDEF", read.Dump);
    }

    [Fact]
    public async Task CardRead_FromManyClientsAtOnce_GivesEachTheCard()
    {
        // Initialises the reader with one request before the 20 concurrent reads, so the burst
        // does not all arrive as the host's first request.
        Assert.True(await Post<bool>("/InitReader", new { CompanyId = 91 }));
        CardReadResponse[] reads = await Task.WhenAll(Enumerable.Range(0, 20)
            .Select(_ => Post<CardReadResponse>("/CardRead", new { CompanyId = 91 })));

        Assert.All(reads, read => Assert.Equal(3141592653, read.Chip));
    }

    [Fact]
    public async Task CardRead_ReportsNoCardAnotherNetworksCardAndAnInvalidCompany()
    {
        File.Delete(cardFile);
        CardReadResponse noCard = await Post<CardReadResponse>("/CardRead", new { CompanyId = 91 });
        // Same chip and dump but network 7, while the request asks for company 91; the test
        // expects the wrong-card message for this mismatch.
        PutCard(3141592653, 7, "00FF10");
        CardReadResponse wrongCard = await Post<CardReadResponse>("/CardRead", new { CompanyId = 91 });
        // A company id of -1 is expected to fail with a message prefixed "CardRead error: ".
        CardReadResponse invalidCompany = await Post<CardReadResponse>("/CardRead", new { CompanyId = -1 });

        Assert.False(noCard.Success);
        Assert.Equal("Card not detected!", noCard.ErrorMessage);
        Assert.False(wrongCard.Success);
        Assert.Equal("DETECT_WRONG_CARD!", wrongCard.ErrorMessage);
        Assert.False(invalidCompany.Success);
        Assert.StartsWith("CardRead error: ", invalidCompany.ErrorMessage);
    }

    [Fact]
    public async Task CardWrite_ToAnotherChip_FailsWithNegativeResultAndKeepsTheCard()
    {
        CardWriteResponse write = await Post<CardWriteResponse>("/CardWrite",
            new { CompanyId = 91, Chip = 1, Network = 91, Provider = 91, Dump = "ABCDEF" });

        Assert.False(write.Success);
        Assert.Equal("Write card NOT successfully", write.ErrorMessage);
        Assert.Equal("-3996", write.ResultId);
        // The file still holds the default dump, so the failed write to chip 1 left the card
        // unchanged.
        Assert.Contains("dump=00FF10", File.ReadAllText(cardFile));
    }
}
