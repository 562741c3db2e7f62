using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

public class GetProcessListTests
{
    [Fact]
    public void LogsEachOwnedProcessWithAPathAndClearsTheLastLog()
    {
        string Repository = ChildProcess.NewFolder();
        File.WriteAllText(Path.Combine(Repository, "Win32_Process.txt"),
            "Name=a.exe\nExecutablePath=C:\\a.exe\nProcessId=11\nSessionId=1\nGetOwner=0,太郎,PC\n\n" +
            "Name=System\nProcessId=4\nSessionId=0\nGetOwner=0,SYSTEM,NT AUTHORITY\n\n" +
            "Name=svc.exe\nExecutablePath=C:\\svc.exe\nProcessId=12\nSessionId=0\nGetOwner=2\n\n" +
            "Name=b.exe\nExecutablePath=C:\\b.exe\nProcessId=13\nSessionId=2\nGetOwner=0,hanako,PC\n");
        string Log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProcessList.log");

        for (int Run = 0; Run < 2; Run++)
        {
            ChildProcess.Run("GetProcessList.exe", "WMI_REPOSITORY", Repository, "MONO_IOMAP", "all");
            string[] Lines = File.ReadAllLines(Log, Encoding.GetEncoding("shift_jis"));
            Assert.Equal(2, Lines.Length);
            Assert.Matches(@"^\d{4}\D\d\d\D\d\d,\d\d:\d\d:\d\d\.\d{3},", Lines[0]);
            Assert.Equal(new[] { "a.exe", "C:\\a.exe", "11", "1", "太郎", "PC" }, Lines[0].Split(',').Skip(2));
            Assert.Equal(new[] { "b.exe", "C:\\b.exe", "13", "2", "hanako", "PC" }, Lines[1].Split(',').Skip(2));
        }
    }
}
