using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SerialKommunikationAgv.Tests
{
    /// <summary>
    /// Runs the program's windows as the user has them: shown, with their messages pumped.
    /// </summary>
    static class Hjälp
    {
        public static Form1 NyttFönster()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Form1 f = new Form1();
            f.Show();
            return f;
        }

        public static T Kontroll<T>(Control c, string namn) where T : Control
        {
            return (T)c.Controls.Find(namn, true).Single();
        }

        public static T Fält<T>(object o, string namn)
        {
            return (T)o.GetType().GetField(namn, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public static void Anropa(object o, string metod, params object[] args)
        {
            o.GetType().GetMethod(metod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>
        /// Pumps the message loop until klart holds or the time is up; returns klart.
        /// </summary>
        public static bool Pumpa(Func<bool> klart, int ms = 3000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!klart() && sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return klart();
        }

        public static void Klicka(Control c, string knapp)
        {
            Kontroll<Button>(c, knapp).PerformClick();
        }

        /// <summary>
        /// Moves the inner TrackBar as the user does: its value changes, then it raises Scroll.
        /// </summary>
        public static void Skrolla(TrackbarWithValue t, int värde)
        {
            TrackBar inre = t.Controls.OfType<TrackBar>().Single();
            inre.Value = värde;
            Anropa(inre, "OnScroll", EventArgs.Empty);
        }

        public static void Öppna(Form1 f, string port)
        {
            Kontroll<TextBox>(f, "comSelectTextBox").Text = port;
            Klicka(f, "openSerialButton");
            Assert.True(Pumpa(() => Kontroll<TextBox>(f, "textBox_received").Text.Contains(port + " OPEN")));
        }
    }

    /// <summary>
    /// The AGV's side of a socat pty pair: PcPort is the program's end.
    /// </summary>
    class AgvSida : IDisposable
    {
        Process socat;
        FileStream ström;
        List<byte> mottaget = new List<byte>();
        public string PcPort;

        public AgvSida()
        {
            string mapp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(mapp);
            PcPort = Path.Combine(mapp, "pc");
            string agv = Path.Combine(mapp, "agv");
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + agv + " pty,raw,echo=0,link=" + PcPort) { UseShellExecute = false });
            Assert.True(Hjälp.Pumpa(() => File.Exists(agv) && File.Exists(PcPort)));
            ström = new FileStream(agv, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            new Thread(() =>
            {
                byte[] b = new byte[256];
                int n;
                while ((n = ström.Read(b, 0, b.Length)) > 0)
                    lock (mottaget)
                        mottaget.AddRange(b.Take(n));
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// AGV->PC frame: start, a length counting all but the trailing XOR, type, data, XOR.
        /// </summary>
        public void Skicka(AgvToPc typ, params byte[] data)
        {
            SkickaRått(Ram(typ, data));
        }

        public static byte[] Ram(AgvToPc typ, params byte[] data)
        {
            List<byte> ram = new List<byte> { 0x03, (byte)(data.Length + 3), (byte)typ };
            ram.AddRange(data);
            ram.Add(ram.Aggregate((a, b) => (byte)(a ^ b)));
            return ram.ToArray();
        }

        public void SkickaRått(params byte[] bytes)
        {
            ström.Write(bytes, 0, bytes.Length);
            ström.Flush();
        }

        public void Position(int x, int y, short vinkel, byte reflektorer)
        {
            SkickaRått(PositionsRam(x, y, vinkel, reflektorer));
        }

        public static byte[] PositionsRam(int x, int y, short vinkel, byte reflektorer)
        {
            return Ram(AgvToPc.REPORTPOSITION, BitConverter.GetBytes(x).Concat(BitConverter.GetBytes(y))
                .Concat(BitConverter.GetBytes(vinkel)).Concat(new byte[] { 100, reflektorer }).ToArray());
        }

        /// <summary>
        /// Payloads (command and arguments) of the PC->AGV frames received so far, each checked
        /// for its length and XOR.
        /// </summary>
        public List<byte[]> Kommandon()
        {
            List<byte[]> ut = new List<byte[]>();
            lock (mottaget)
            {
                for (int i = 0; i + 1 < mottaget.Count && i + mottaget[i + 1] <= mottaget.Count; i += mottaget[i + 1])
                {
                    Assert.Equal(0x03, mottaget[i]);
                    Assert.Equal(0, mottaget.Skip(i).Take(mottaget[i + 1]).Aggregate((a, b) => (byte)(a ^ b)));
                    ut.Add(mottaget.Skip(i + 3).Take(mottaget[i + 1] - 4).ToArray());
                }
            }
            return ut;
        }

        /// <summary>
        /// Pumps until a command that starts with these bytes has arrived.
        /// </summary>
        public bool Väntar(params byte[] början)
        {
            return Hjälp.Pumpa(() => Kommandon().Any(k => k.Take(början.Length).SequenceEqual(början)));
        }

        public void Dispose()
        {
            socat.Kill();
            socat.WaitForExit();
        }
    }
}
