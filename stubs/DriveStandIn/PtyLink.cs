// Part of the drive stand-in: the serial line. A pseudo-terminal whose slave side is linked as
// /dev/ttyUSB<N> (a name Mono's SerialPort.GetPortNames lists); the stand-in keeps the slave open
// itself, so the program can close and reopen the port, and answers on the master side.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace DriveStandIn
{
    public class PtyLink : IDisposable
    {
        [DllImport("libc", SetLastError = true)]
        private static extern int openpty(out int master, out int slave, IntPtr name, IntPtr termp, IntPtr winp);
        [DllImport("libc")]
        private static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)]
        private static extern int symlink(string target, string linkpath);
        [DllImport("libc")]
        private static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")]
        private static extern int tcsetattr(int fd, int actions, byte[] termios);
        [DllImport("libc")]
        private static extern void cfmakeraw(byte[] termios);
        [DllImport("libc", SetLastError = true)]
        private static extern int poll(byte[] fds, uint count, int timeout);
        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")]
        private static extern int close(int fd);

        private readonly int _master;
        private readonly int _slave;
        private readonly Thread _thread;
        private volatile bool _stop;

        /// <summary>The drive answering on the line; null: the line is silent (unplugged).</summary>
        public Drive Drive { get; set; }

        /// <summary>The name the program opens, e.g. /dev/ttyUSB7.</summary>
        public string PortName { get; private set; }

        /// <summary>
        /// Links a new pty as <paramref name="portName"/>; with a drive it answers every request,
        /// without one the line stays silent (a port with nothing behind it).
        /// </summary>
        public PtyLink(string portName, Drive drive)
        {
            if (openpty(out _master, out _slave, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero) != 0)
                throw new IOException("openpty failed: " + Marshal.GetLastWin32Error());
            byte[] termios = new byte[256];
            tcgetattr(_slave, termios);
            cfmakeraw(termios);
            tcsetattr(_slave, 0, termios);
            PortName = portName;
            File.Delete(portName);
            if (symlink(Marshal.PtrToStringAnsi(ptsname(_master)), portName) != 0)
                throw new IOException("cannot link " + portName + ": " + Marshal.GetLastWin32Error());
            Drive = drive;
            _thread = new Thread(Serve) { IsBackground = true, Name = "drive " + portName };
            _thread.Start();
        }

        private void Serve()
        {
            List<byte> buffer = new List<byte>();
            byte[] chunk = new byte[4096];
            // struct pollfd { int fd; short events; short revents; }, POLLIN = 1
            byte[] fds = new byte[8];
            BitConverter.GetBytes(_master).CopyTo(fds, 0);
            BitConverter.GetBytes((short)1).CopyTo(fds, 4);
            DateTime lastByte = DateTime.Now;
            while (!_stop)
            {
                fds[6] = fds[7] = 0;
                if (poll(fds, 1, 50) > 0 && (fds[6] & 1) != 0)
                {
                    int count = (int)read(_master, chunk, (IntPtr)chunk.Length);
                    for (int i = 0; i < count; i++)
                        buffer.Add(chunk[i]);
                    lastByte = DateTime.Now;
                }
                Drive drive = Drive;
                if (drive == null)
                {
                    buffer.Clear();
                    continue;
                }
                bool stale = (DateTime.Now - lastByte).TotalMilliseconds > 300;
                byte[] reply;
                while (drive.TakeFrame(buffer, stale, out reply))
                {
                    if (reply != null)
                        write(_master, reply, (IntPtr)reply.Length);
                }
            }
        }

        public void Dispose()
        {
            _stop = true;
            _thread.Join();
            File.Delete(PortName);
            close(_slave);
            close(_master);
        }
    }
}
