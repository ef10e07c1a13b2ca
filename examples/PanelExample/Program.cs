// The README's example: logs in to a touch panel (the stand-in stubs/PanelStub), reads the
// status, lists the programs, downloads the recorder and logs out.
// Usage: mono PanelExample.exe HOST PORT USER PASSWORD
namespace PanelExample
{
    using System;
    using System.ComponentModel;
    using CalviRo.Data;
    using Communication.Network;

    public static class Program
    {
        public static void Main(string[] args)
        {
            var panel = new NetworkCommunication();
            var top = new TopHelp { Hostname = args[0], Port = int.Parse(args[1]) };
            Console.WriteLine("login: " + panel.Login(top, args[2], args[3]));

            var status = panel.GetStatus();
            Console.WriteLine("status: program '{0}', {1} °C, {2} %RH", status.RunningProgram, status.Temperature, status.Humidity);

            foreach (var program in panel.GetProgramList())
            {
                Console.WriteLine("program {0}: {1}", program.Id, program.Name);
            }

            var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            foreach (var point in panel.GetRecorder(worker, 0))
            {
                Console.WriteLine("recorder: {0:yyyy-MM-dd HH:mm} {1} °C {2} %RH", point.Date, point.Temperature, point.Humidity);
            }

            Console.WriteLine("logout: " + panel.Logout());
        }
    }
}
