using LiveSplit.Darksiders2;
using LiveSplit.Model;
using LiveSplit.UI;
using LiveSplit.UI.Components;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// SplitsManager.SplitList is static and the game stand-in is found by name: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Does the timer program's part: finds the public factory and creates the component with its state.</summary>
    static class Host
    {
        public static IComponentFactory FindFactory()
        {
            var type = typeof(Darksiders2Factory).Assembly.GetExportedTypes().Single(t => typeof(IComponentFactory).IsAssignableFrom(t));
            return (IComponentFactory)Activator.CreateInstance(type);
        }

        public static IComponent Create(LiveSplitState state) => FindFactory().Create(state);

        public static Darksiders2Settings Settings(IComponent component) => (Darksiders2Settings)component.GetSettingsControl(LayoutMode.Vertical);

        /// <summary>Runs the thread's messages, where the component's events arrive, until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 5000, "timed out");
                Pump(10);
            }
        }

        public static void Pump(int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                Thread.Sleep(5);
            } while (watch.ElapsedMilliseconds < milliseconds);
        }
    }

    /// <summary>The game stand-in, fed on its standard input; it exits when the test is done with it.</summary>
    sealed class Game : IDisposable
    {
        public const int ImageEnd = 0x00410000;
        public Process Process { get; }

        public Game()
        {
            var start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Darksiders2"))
            {
                RedirectStandardInput = true,
                UseShellExecute = false,
            };
            Process = Process.Start(start);
            // Gives the component time to find the game and record its first read.
            Host.Pump(1000);
        }

        public void Set(int address, int value)
        {
            Process.StandardInput.WriteLine($"{address:X} {value:X}");
            Process.StandardInput.Flush();
            // Several reads of the component see the value before the next one is set.
            Host.Pump(100);
        }

        public void Dispose()
        {
            Process.StandardInput.Close();
            Process.WaitForExit();
            Process.Dispose();
        }
    }
}
