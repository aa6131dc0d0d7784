// The start: plays Unity's part for the game's scripts. It loads BeginScene (or the scene named on
// the command line), runs frames paced to real time and reads commands, one a line, from standard
// input; see Host.cs for the commands.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

static class Program
{
    static void Main(string[] args)
    {
        var host = new Host(Console.Out);
        host.Start(args.Length > 0 ? args[0] : "BeginScene");
        var lines = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();
        var clock = Stopwatch.StartNew();
        long frames = 0;
        while (!host.Quit)
        {
            string command;
            if (lines.TryTake(out command))
            {
                host.Do(command);
                clock.Restart();
                frames = 0;
                continue;
            }
            if (lines.IsCompleted)
            {
                break;
            }
            var due = (long)(frames * 1000 * UnityEngine.Engine.FrameStep);
            if (clock.ElapsedMilliseconds < due)
            {
                Thread.Sleep(1);
                continue;
            }
            host.Frames(1);
            frames++;
        }
    }
}
