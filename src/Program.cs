/*
 * Runs the setup window and installs the client into a FendaTro folder under local application
 * data, then registers the machine name with the configured host, reporting each step through the
 * progress callback.
 */
using System;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace FendaTro.Setup;

static class Program
{
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.Run(new SetupWindow());
    }

    public static async Task Install(Action<string> progress)
    {
        using var http = new HttpClient { BaseAddress = new Uri(ConfigurationManager.AppSettings["Host"]) };
        // The host is asked for client.zip only when no embedded package exists; registration
        // still needs Host either way.
        using var package = ClientPackage.Open(typeof(Program).Assembly) ?? await http.GetStreamAsync("client.zip");
        var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FendaTro");
        // Deleting first lets extraction succeed, since ExtractToDirectory throws on files that
        // already exist.
        if (Directory.Exists(folder))
            Directory.Delete(folder, true);
        progress("Copying the client files...");
        using (var zip = new ZipArchive(package))
            zip.ExtractToDirectory(folder);
        progress("Registering this computer...");
        (await http.PostAsync("register", new StringContent(Environment.MachineName))).EnsureSuccessStatusCode();
        progress(Environment.MachineName + " is registered with your FendaTro host.");
    }

    public static void Log(string text) =>
        File.AppendAllText(Path.Combine(Path.GetTempPath(), "FendaTroSetup.log"), text + Environment.NewLine);
}
