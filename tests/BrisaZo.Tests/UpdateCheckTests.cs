/*
 * Checks that ToolBox downloads update info and reads its CurrentVersion, using a local HTTP
 * listener that answers each request with the current _body. Each test sets _body before calling
 * ToolBox, because the serving loop reads it anew for every request.
 */
using System.Net;
using System.Text;
using Xunit;

namespace BrisaZo.Tests;

public class UpdateCheckTests : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly string _url;
    private string _body;

    public UpdateCheckTests()
    {
        // Random.Next excludes its upper bound, so the port is between 20000 and 39999.
        var port = new Random().Next(20000, 40000);
        _url = $"http://127.0.0.1:{port}/updateinfo/";
        _listener.Prefixes.Add(_url);
        _listener.Start();
        Task.Run(() =>
        {
            while (_listener.IsListening)
            {
                var context = _listener.GetContext();
                var bytes = Encoding.UTF8.GetBytes(_body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        });
    }

    public void Dispose() => _listener.Close();

    [Fact]
    public async Task Update_info_is_downloaded_and_its_version_read()
    {
        // The JSON carries a // comment, so both download methods must accept comments when
        // parsing.
        _body = "{ // the newest version\n \"CurrentVersion\": \"2.3.4.5\" }";

        Assert.Equal("2.3.4.5", ToolBox.DownloadUpdateInfo(_url).CurrentVersion);
        Assert.Equal("2.3.4.5", (await ToolBox.DownloadUpdateInfoAsync(_url)).CurrentVersion);
    }

    [Fact]
    public void A_version_of_another_format_is_refused()
    {
        _body = "{ \"CurrentVersion\": \"2.3\" }";

        Assert.Throws<FormatException>(() => ToolBox.DownloadUpdateInfo(_url));
    }
}
