using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// Runs a built program of the solution under mono, as the README does, from the test's output
// folder, where the project references put each exe.
static class ChildProcess
{
    public static Process Start(string Arguments, params string[] Environment)
    {
        ProcessStartInfo Info = new ProcessStartInfo("mono", Arguments);
        Info.UseShellExecute = false;
        Info.RedirectStandardOutput = true;
        Info.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
        for (int i = 0; i < Environment.Length; i += 2)
            Info.EnvironmentVariables[Environment[i]] = Environment[i + 1];
        return Process.Start(Info);
    }

    // Waits for the program to end with exit code 0 and returns what it printed.
    public static string Run(string Arguments, params string[] Environment)
    {
        using (Process Program = Start(Arguments, Environment))
        {
            string Output = Program.StandardOutput.ReadToEnd();
            Assert.True(Program.WaitForExit(60000));
            Assert.Equal(0, Program.ExitCode);
            return Output;
        }
    }

    public static string NewFolder()
    {
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
    }
}
