// Stand-in for System.IO.Ports.SerialPort, compiled only off Windows: Mono's own never raises
// DataReceived and cannot open a pty. Only the members AgvControllerSerial uses. Open() opens
// PortName as a device file (one stream to read, one to write); a thread waits for bytes, keeps
// them for Read and raises DataReceived. Line settings are kept but not applied: a pty has none.
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace System.IO.Ports
{
    public class SerialPort
    {
        FileStream reader, writer;
        Thread readThread;
        volatile bool open;
        List<byte> received = new List<byte>();

        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public int DataBits { get; set; }
        public StopBits StopBits { get; set; }
        public Parity Parity { get; set; }
        public int ReadBufferSize { get; set; }

        public event SerialDataReceivedEventHandler DataReceived;

        public bool IsOpen
        {
            get { return open; }
        }

        public int BytesToRead
        {
            get { lock (received) return received.Count; }
        }

        public void Open()
        {
            reader = new FileStream(PortName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            writer = new FileStream(PortName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            open = true;
            readThread = new Thread(ReadLoop) { IsBackground = true };
            readThread.Start();
        }

        public void Close()
        {
            if (!open)
                return;
            open = false;
            readThread.Join();
            reader.Dispose();
            writer.Dispose();
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            lock (received)
            {
                count = Math.Min(count, received.Count);
                received.CopyTo(0, buffer, offset, count);
                received.RemoveRange(0, count);
                return count;
            }
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            writer.Write(buffer, offset, count);
            writer.Flush();
        }

        struct PollFd
        {
            public int fd;
            public short events, revents;
        }

        [DllImport("libc")]
        static extern int poll([In, Out] PollFd[] fds, uint nfds, int timeout);

        /// <summary>
        /// Polls with a timeout so that Close can end the thread while no bytes arrive.
        /// </summary>
        void ReadLoop()
        {
            PollFd[] fds = { new PollFd { fd = (int)reader.SafeFileHandle.DangerousGetHandle(), events = 1 } };
            byte[] buffer = new byte[256];
            while (open)
            {
                if (poll(fds, 1, 100) <= 0 || (fds[0].revents & 1) == 0)
                    continue;
                int n = reader.Read(buffer, 0, buffer.Length);
                if (n <= 0)
                {
                    // The AGV's side has hung up: the pty reads as ended and poll no longer waits.
                    Thread.Sleep(100);
                    continue;
                }
                lock (received)
                {
                    for (int i = 0; i < n; i++)
                        received.Add(buffer[i]);
                }
                if (DataReceived != null)
                    DataReceived(this, null);
            }
        }
    }
}
