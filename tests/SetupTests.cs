/*
 * Plays the FendaTro host with an HttpListener on the configured Host prefix, serves a zip holding
 * one empty entry, accepts the registration, and checks that entry was extracted.
 */
using System;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading.Tasks;
using FendaTro.Setup;
using Xunit;

public class SetupTests
{
    [Fact(Timeout = 20000)]
    public async Task InstallUnpacksAndRegisters()
    {
        using var host = new HttpListener();
        host.Prefixes.Add(ConfigurationManager.AppSettings["Host"]);
        host.Start();
        // Not awaited yet, so the listener can answer the download and then the registration
        // request in that order.
        var install = Program.Install(_ => { });
        var download = await host.GetContextAsync();
        Assert.Equal("/client.zip", download.Request.Url.AbsolutePath);
        using (var zip = new ZipArchive(download.Response.OutputStream, ZipArchiveMode.Create))
            zip.CreateEntry("client.ini");
        // Closing ends the body so extraction can complete.
        download.Response.Close();
        var register = await host.GetContextAsync();
        Assert.Equal(Environment.MachineName, new StreamReader(register.Request.InputStream).ReadToEnd());
        register.Response.Close();
        await install;
        Assert.True(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FendaTro", "client.ini")));
    }
}
