// Drives the start's host and scene table, as examples/Play does, with its own PlayerPrefs folder.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Run : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    public readonly Host host;

    public Run(string scene)
    {
        Directory.CreateDirectory(data);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
        host = new Host(output);
        host.Start(scene);
    }

    /// <summary>
    /// Runs the commands and returns what they printed.
    /// </summary>
    public string Do(params string[] commands)
    {
        var start = output.GetStringBuilder().Length;
        foreach (var command in commands)
        {
            host.Do(command);
        }
        return output.ToString().Substring(start);
    }

    public void Dispose()
    {
        Directory.Delete(data, true);
    }
}
