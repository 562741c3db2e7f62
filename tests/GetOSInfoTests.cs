using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class GetOSInfoTests
{
    // Where Mono's registry keeps a product's RegData key below MONO_REGISTRY_PATH: a 64-bit
    // process, as mono is here, names Wow6432Node.
    static string KeyFile(string Registry, string Product)
    {
        string Software = IntPtr.Size == 8 ? "software/wow6432node" : "software";
        return Path.Combine(Registry, "LocalMachine", Software, "solrinex", Product, "regdata", "values.xml");
    }

    static Dictionary<string, string> Values(string Registry, string Product)
    {
        string ValuesFile = KeyFile(Registry, Product);
        if (!File.Exists(ValuesFile))
            return new Dictionary<string, string>();
        return XDocument.Load(ValuesFile).Root.Elements("value").ToDictionary(Value => (string)Value.Attribute("name"), Value => Value.Value);
    }

    // Runs GetOSInfo on one Win32_OperatingSystem and a registry where the named products are
    // installed, and returns the registry folder.
    static string Run(string OperatingSystem, params string[] Installed)
    {
        string Repository = ChildProcess.NewFolder();
        File.WriteAllText(Path.Combine(Repository, "Win32_OperatingSystem.txt"), OperatingSystem);
        string Registry = ChildProcess.NewFolder();
        foreach (string Product in Installed)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(KeyFile(Registry, Product)));
            File.WriteAllText(KeyFile(Registry, Product), "<values><value name=\"AppDir\" type=\"string\">C:\\" + Product + "</value></values>");
        }
        ChildProcess.Run("GetOSInfo.exe", "WMI_REPOSITORY", Repository, "MONO_REGISTRY_PATH", Registry);
        return Registry;
    }

    [Fact]
    public void WritesTheOSValuesIntoTheInstalledClientOnly()
    {
        string Registry = Run("BuildNumber=7601\nCaption=Microsoft Windows Server 2008 R2 Standard\nCodeSet=932\n" +
            "CSDVersion=Service Pack 1\nInstallDate=20110301120000.000000+540\nOperatingSystemSKU=7\n" +
            "OSArchitecture=64-bit\nProductType=3\nServicePackMajorVersion=1\nServicePackMinorVersion=0\nVersion=6.1.7601\n", "wclient");
        var Expected = new Dictionary<string, string>
        {
            { "AppDir", "C:\\wclient" }, { "OSEdition", "WindowsServer2008R2" }, { "OSKind", "WinNT" },
            { "OSBitVersion", IntPtr.Size == 8 ? "64" : "32" }, { "OSMajorVersion", "6" }, { "OSMinorVersion", "1" },
            { "OSSP", "Service Pack 1" }, { "OSCaption", "Microsoft Windows Server 2008 R2 Standard" },
            { "OSArchitecture", "64-bit" }, { "OSOperatingSystemSKU", "7" }, { "OSBuildNumber", "7601" },
            { "OSCSDVersion", "Service Pack 1" }, { "OSInstallDate", "20110301120000.000000+540" },
            { "OSProductType", "3" }, { "OSVersion", "6.1.7601" },
        };
        Assert.Equal(Expected.OrderBy(Pair => Pair.Key), Values(Registry, "wclient").OrderBy(Pair => Pair.Key));
        Assert.Empty(Values(Registry, "wcontroller"));
    }

    [Theory]
    [InlineData("wcontroller")]
    [InlineData()]
    public void WritesOnlyIntoTheInstalledProducts(params string[] Installed)
    {
        string Registry = Run("Version=10.0.19045\nProductType=1\n", Installed);
        foreach (string Product in new[] { "wclient", "wcontroller" })
            Assert.Equal(Installed.Contains(Product), Values(Registry, Product).ContainsKey("OSVersion"));
    }

    [Theory]
    [InlineData("5.1.2600", "1", "WindowsXP")]
    [InlineData("6.0.6002", "2", "WindowsServer2008")]
    [InlineData("6.1.7601", "1", "Windows7")]
    [InlineData("10.0.19045", "1", "Windows10")]
    [InlineData("10.0.14393", "3", "WindowsServer2016")]
    public void EditionComesFromVersionAndProductType(string Version, string ProductType, string Edition)
    {
        string Registry = Run("Version=" + Version + "\nProductType=" + ProductType + "\n", "wclient");
        Assert.Equal(Edition, Values(Registry, "wclient")["OSEdition"]);
    }
}
