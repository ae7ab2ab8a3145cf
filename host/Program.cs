using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Starts the game and runs its frames in real time, one command a line from standard input;
    /// the screen is printed after each command. The game's log goes to standard error.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            Application.logMessageReceived += (condition, stackTrace, type) => Console.Error.WriteLine(type + ": " + condition);
            HostSession session = new HostSession(() => Thread.Sleep((int)(HostSession.FrameTime * 1000)));
            Console.Write(HostSession.Screen());
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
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
            while (!session.HasQuit && !lines.IsCompleted)
            {
                string command;
                if (lines.TryTake(out command))
                {
                    Console.WriteLine("> " + command);
                    Console.WriteLine(session.Run(command).TrimEnd('\n'));
                }
                else
                {
                    session.Frame();
                }
            }
            return 0;
        }
    }
}
