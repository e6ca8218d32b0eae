// The drive stand-in's command line: plays a drive on a pty linked as a serial port until stopped (Ctrl+C or SIGTERM).
//   mono DriveStandIn.exe [--port /dev/ttyUSB7] [--model EVO8000] [--fault CODE] [--burnin]
using System;
using Mono.Unix;
using Mono.Unix.Native;

namespace DriveStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string port = "/dev/ttyUSB7";
            string model = "EVO8000";
            int fault = 0;
            bool burnIn = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": port = args[++i]; break;
                    case "--model": model = args[++i]; break;
                    case "--fault": fault = int.Parse(args[++i]); break;
                    case "--burnin": burnIn = true; break;
                    default:
                        Console.Error.WriteLine("usage: DriveStandIn.exe [--port /dev/ttyUSB7] [--model EVO8000] [--fault CODE] [--burnin]");
                        return 2;
                }
            }
            Drive drive = new Drive(model) { BurnIn = burnIn };
            if (fault != 0)
                drive.Fault(fault);
            UnixSignal[] stop = { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) };
            using (new PtyLink(port, drive))
            {
                Console.WriteLine("drive {0} on {1}", model, port);
                UnixSignal.WaitAny(stop);
            }
            return 0;
        }
    }
}
