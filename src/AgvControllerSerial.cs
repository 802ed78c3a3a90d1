using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Diagnostics;

namespace SerialKommunikationAgv
{
    class PIRegulator
    {
        public float Kp, Ki; // tunings
        MedelFixare mf;
        public PIRegulator(float Kp, float Ki, int samples)
        {
            this.Kp = Kp;
            this.Ki = Ki;
            mf = new MedelFixare(samples);
        }
        public void ÄndraAntalSampel(int nr)
        {
            mf = new MedelFixare(nr);
        }

        public void Reset()
        {
            mf.Reset();
        }
        public float Regulate(float desiredValue, float currentValue)
        {
            float error = desiredValue - currentValue;
            float sum = mf.Add(error);
            return error * Kp + sum * Ki;
        }
    }
    class MedelFixare
    {
        public float[] oldData;
        public float sum;
        public int index = 0;

        public MedelFixare(int nrOfSamples)
        {
            oldData = new float[nrOfSamples];
            // Zeroing the array and sum together keeps sum equal to what the slots hold.
            this.Reset();
        }

        /// <summary>
        /// Adds v to a ring of oldData.Length slots. It updates sum from the new value and the
        /// value it overwrites, and returns sum divided by the full array length. A zero-length
        /// array throws on the first Add.
        /// </summary>
        public float Add(float v)
        {
            // flytta in i oldData på plats index
            // plussa v till sum
            // subtrahera värdet som skrivs över

            sum += v;
            sum -= oldData[index];
            oldData[index] = v;
            index++;
            if (index == oldData.Length)
                index = 0;
            return sum / oldData.Length;
        }

        internal void Reset()
        {
            for (int i = 0; i < oldData.Length; i++)
            {
                oldData[i] = 0;
            }
            sum = 0f;
            index = 0;
        }
    }
    class AgvControllerSerial : AgvController
    {
        public event SimpleEvent TimeToRegulate;
        public delegate void SimpleEvent();

        SerialPort serialPort = new SerialPort();
        List<byte> readBuffer = new List<byte>();
        Dictionary<char, string> debugData = new Dictionary<char, string>();
        byte pcToAgvId;
        Vector2 regleraTill = null;
        Stopwatch stopwatch = new Stopwatch();
        // Laser faults in a row; a good report resets it.
        int failed = 0;

        public event TextEvent DataSent;

        public bool IsOpen
        {
            get { return serialPort.IsOpen; }
        }

        public AgvControllerSerial(AgvModel am)
            : base(am)
        {
        }

        public void OpenPort(string port)
        {
            // When the port is already open, this call closes it and returns, so the method
            // toggles the port.
            if (serialPort.IsOpen)
            {
                serialPort.Close();
                PrintText(serialPort.PortName + " Closed!");
                return;
            }

            try
            {
                PrintText("Opening " + port + "...\r\n");
                serialPort.PortName = port;
                serialPort.BaudRate = 19200;
                serialPort.DataBits = 8;
                serialPort.StopBits = StopBits.One;
                serialPort.ReadBufferSize = 30;
                serialPort.Parity = Parity.None;
                // Removing before adding keeps the handler attached only once across repeated
                // opens.
                serialPort.DataReceived -= new SerialDataReceivedEventHandler(serialPort_DataReceived);
                serialPort.DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);
                serialPort.Open();
                PrintText(port + " OPEN\r\n");
            }
            catch (Exception e)
            {
                PrintText("ERROR! " + e.Message);
            }
        }

        public void ClosePort()
        {
            serialPort.Close();
        }

        void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Before new bytes are added, leading bytes are dropped until the buffer starts with
            // the start byte. Everything past 50 bytes is also dropped so a lost sync cannot
            // grow the list.
            while (readBuffer.Count > 50 || (readBuffer.Count > 0 && readBuffer[0] != Protocoll.STARTBYTE))
            {
                readBuffer.RemoveAt(0); // massa skräp i början, ta bort till vi har koll
            }

            byte[] data = new byte[serialPort.BytesToRead];
            serialPort.Read(data, 0, data.Length); // Skriv över och läs in
            readBuffer.AddRange(data); // lägg till resten i vårt eget smt

            // Kolla om vi har fler kommandon i bufferten som inte är lästa än
            while (readBuffer.Count > 2 && readBuffer[0] == Protocoll.STARTBYTE && readBuffer.Count - 1 >= readBuffer[1])
            {
                byte packetLength = readBuffer[1];
                // A length of 0 would make RemoveRange remove nothing and loop forever, so only
                // the start byte is dropped.
                if (packetLength == 0)
                {
                    readBuffer.RemoveAt(0); // ogiltig längd, släng startbyten och synka om
                    continue;
                }

                switch ((AgvToPc)readBuffer[2])
                {
                    case AgvToPc.REPORTPOSITION:
                        // Fields run up to index 14, so shorter frames are skipped unread, but
                        // they are still removed below.
                        if (packetLength < 15)
                            break;

                        int posX = BitConverter.ToInt32(readBuffer.ToArray(), 3);
                        int posY = BitConverter.ToInt32(readBuffer.ToArray(), 7);
                        Int16 rot = BitConverter.ToInt16(readBuffer.ToArray(), 11);
                        agv.position.x = posX;
                        agv.position.y = posY;
                        // rot is read so that 16384 means 90 degrees. For example, rot = 16384
                        // gives 90°, which becomes π/2 + π.
                        agv.rotation = (rot * 90f / 16384) * (float)Math.PI / 180f + (float)Math.PI;
                        Byte badeffektiv = readBuffer[13];
                        Byte reflexer = readBuffer[14];

                        // Laserfel...
                        if(reflexer < 2)
                        { 
                            NyaRegulatorn.rotOut = 0f;
                            failed++;
                            PrintText(reflexer + " reflekt, qual: " + badeffektiv + " #" + failed + "\r\n");
                            // The stop comes on the sixth fault in a row.
                            if(failed > 5)
                            {
                                PrintText("10 laserfel\r\n");
                                Nödstop();
                                NyaRegulatorn.rotOut = 0f;
                            }
                        }
                        else
                        {
                            failed = 0;
                            Update();
                        }
                        break;

                    case AgvToPc.AGVREBOOTED:
                        PrintText("AGV Rebooted!\r\n");
                        break;

                    case AgvToPc.ACK:

                        break;
                }

                // This runs for every type, including unknown ones, so each frame is consumed
                // exactly once, with its trailing XOR byte, and the next frame is read at once.
                readBuffer.RemoveRange(0, packetLength + 1);
            }
        }

        /// <summary>
        /// Lägger till packetId, skapar kommandot i Protocoll och skickar det.
        /// </summary>
        public void SendData(params byte[] data)
        {
            // pcToAgvId is a byte and wraps from 255 back to 0.
            byte[] toSend = Protocoll.CreateCommand(pcToAgvId++, data);
            if (serialPort != null && serialPort.IsOpen)
            {
                // Writes are serialized so frames from different threads do not interleave on the
                // port.
                lock (serialPort)
                {
                    serialPort.Write(toSend, 0, toSend.Length);
                }
                Raise(DataSent, GetNiceFormatedTextFromData(toSend));
            }
        }

        public override void Gasa(float l, float r)
        {
            // Reverse speeds are raised 10% before clamping, so -100 stays -100 but -50 becomes
            // -55.
            if (l < 0)
                l *= 1.1f;
            if (r < 0)
                r *= 1.1f;
            // The clamp to ±100 keeps the sbyte cast in range.
            l = Math.Max(-100f, Math.Min(100f, l));
            r = Math.Max(-100f, Math.Min(100f, r));

            SendData(Protocoll.RunMotorsPercent((sbyte)(l), (sbyte)(r)));
        }

        public void Update()
        {
            if (serialPort.IsOpen && regleraTill != null)
            {
                // On the first call the stopwatch is not running yet, so the regulator gets a very
                // large dt.
                float dt = 999999;
                if (!stopwatch.IsRunning) stopwatch.Start();
                else dt = stopwatch.ElapsedMilliseconds/1000f;
                Vector2 settings = NyaRegulatorn.Reglera(agv.position, regleraTill, agv.rotation*180f/(float)Math.PI, dt);
                // Restarting here makes the next dt the time between two position reports.
                stopwatch.Reset();
                stopwatch.Start();
                Gasa((int)settings.x, (int)settings.y);
            }
        }

        public void Nödstop()
        {
            // Clearing the target makes Update stop sending steering commands until
            // NavigateToPoint sets a new one.
            regleraTill = null;
            SendData(Protocoll.RunMotorsPercent(0,0));
        }

        public override void NavigateToPoint(Vector2 p)
        {
            regleraTill = p;
        }

        string GetNiceFormatedTextFromData(byte[] data)
        {
            string ret = "";
            ret += DateTime.Now.ToString("HH:mm:ss") + "  ";
            if (ret.Length < 35)
                ret += new string(' ', 35 - (ret.Length));
            else
                ret += "  ";

            for (int i = 0; i < data.Length; i++)
            {
                ret += data[i] + " ";
            }
            ret += "\r\n";
            return ret;
        }
    }
}
