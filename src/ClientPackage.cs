using System.IO;
using System.Reflection;

namespace FendaTro.Setup;

/// <summary>The client files that an offline installer carries in its exe.</summary>
static class ClientPackage
{
    public static bool Bundled(Assembly assembly) => assembly.GetManifestResourceInfo("client.zip") != null;

    public static Stream? Open(Assembly assembly) => assembly.GetManifestResourceStream("client.zip");
}
