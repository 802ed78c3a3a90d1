/*
 * Tests run a shown Form1 as a user would, most of them against the AGV end of a socat pty pair
 * made by AgvSida. They press buttons, sliders and keys through Hjälp, then check the log boxes,
 * the model read by reflection, or the command frames the AGV end has received. Replies arrive
 * through the serial reader's thread and a posted UI context, so checks of the form's text wait
 * with Pumpa instead of reading once.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SerialKommunikationAgv.Tests
{
    public class Form1Tester
    {
        [Fact]
        public void Start_ÖppnarFönstretMedLoggKartaGraferOchReglage()
        {
            using (Form1 f = Hjälp.NyttFönster())
            {
                // Before any port is opened, the received log must already hold a prompt
                // containing CLICK OPEN.
                Assert.Contains("CLICK OPEN", Hjälp.Kontroll<TextBox>(f, "textBox_received").Text);
                Assert.True(Hjälp.Kontroll<MapView>(f, "mapView1").Visible);
                // All five graphs, graph1 to graph5, must be visible.
                Assert.Equal(5, Enumerable.Range(1, 5).Count(i => Hjälp.Kontroll<Graph>(f, "graph" + i).Visible));
            }
        }

        [Fact]
        public void OpenClose_LoggarÖppnadStängdOchFelFörOkändPort()
        {
            using (AgvSida agv = new AgvSida())
            using (Form1 f = Hjälp.NyttFönster())
            {
                TextBox logg = Hjälp.Kontroll<TextBox>(f, "textBox_received");
                Hjälp.Öppna(f, agv.PcPort);
                Assert.Contains("Opening " + agv.PcPort, logg.Text);
                // The same button toggles: with the port open, a second click must close it and
                // log that it closed.
                Hjälp.Klicka(f, "openSerialButton");
                Assert.True(Hjälp.Pumpa(() => logg.Text.Contains(agv.PcPort + " Closed!")));

                // A port name that is not an existing device must make opening fail with an ERROR!
                // line in the log. An exception would escape PerformClick and fail the test.
                Hjälp.Kontroll<TextBox>(f, "comSelectTextBox").Text = "COM11";
                Hjälp.Klicka(f, "openSerialButton");
                Assert.True(Hjälp.Pumpa(() => logg.Text.Contains("ERROR! ")));
            }
        }

        [Fact]
        public void Rapporter_PositionFlyttarModellen_OmstartSkrivs()
        {
            using (AgvSida agv = new AgvSida())
            using (Form1 f = Hjälp.NyttFönster())
            {
                AgvModel modell = Hjälp.Fält<AgvModel>(f, "agv");
                Hjälp.Öppna(f, agv.PcPort);
                agv.Skicka(AgvToPc.AGVREBOOTED);
                Assert.True(Hjälp.Pumpa(() => Hjälp.Kontroll<TextBox>(f, "textBox_received").Text.Contains("AGV Rebooted!")));

                // 16384 is 90 degrees, and the program adds 180.
                agv.Position(1200, -800, -16384, 3);
                // Once x matches, the frame has been parsed, so y and the rotation can be read a
                // single time.
                Assert.True(Hjälp.Pumpa(() => modell.position.x == 1200));
                Assert.Equal(-800, modell.position.y);
                // -16384 is -90 degrees, and adding 180 gives 90, which is π/2 radians; it is
                // compared to four decimals.
                Assert.Equal(Math.PI / 2, modell.rotation, 4);
            }
        }

        [Fact]
        public void Laserfel_RäknasÖverFleraLäsningar_SjätteGerNödstopp()
        {
            using (AgvSida agv = new AgvSida())
            using (Form1 f = Hjälp.NyttFönster())
            {
                TextBox logg = Hjälp.Kontroll<TextBox>(f, "textBox_received");
                Hjälp.Öppna(f, agv.PcPort);
                // Each report with one reflector must log a running count, #1 to #6. Waiting for
                // each #i line before sending the next report checks that every bad report is
                // counted once.
                for (int i = 1; i <= 6; i++)
                {
                    agv.Position(0, 0, 0, 1);
                    Assert.True(Hjälp.Pumpa(() => logg.Text.Contains("1 reflekt, qual: 100 #" + i)));
                }
                // After the sixth bad report, the log must mention 10 laserfel, and a 0 % stop on
                // both motors must reach the AGV.
                Assert.Contains("10 laserfel", logg.Text);
                Assert.True(agv.Väntar(Protocoll.RunMotorsPercent(0, 0)));

                // A good report resets the count.
                AgvModel modell = Hjälp.Fält<AgvModel>(f, "agv");
                // A report with three reflectors must move the model and restart the count, so the
                // next zero-reflector report logs #1 again.
                agv.Position(5, 0, 0, 3);
                Assert.True(Hjälp.Pumpa(() => modell.position.x == 5));
                agv.Position(0, 0, 0, 0);
                Assert.True(Hjälp.Pumpa(() => logg.Text.Contains("0 reflekt, qual: 100 #1")));
            }
        }

        [Fact]
        public void ClearButton_TömmerLoggen()
        {
            using (Form1 f = Hjälp.NyttFönster())
            {
                // button1 must empty the received log completely.
                Hjälp.Klicka(f, "button1");
                Assert.Equal("", Hjälp.Kontroll<TextBox>(f, "textBox_received").Text);
            }
        }

        [Fact]
        public void PcTillAvrLogg_VisarSkickadRam_IngenNärWriteOutputÄrAv()
        {
            using (AgvSida agv = new AgvSida())
            using (Form1 f = Hjälp.NyttFönster())
            {
                TextBox skickat = Hjälp.Kontroll<TextBox>(f, "textBox_sent");
                Hjälp.Öppna(f, agv.PcPort);
                Hjälp.Klicka(f, "stopButton");
                // The sent log shows bytes in decimal after an hh:mm:ss time. Start is 3, length
                // is 7, then a 0 byte, then the payload 17 0 0, the stop command.
                Assert.True(Hjälp.Pumpa(() => skickat.Text.Contains(" 3 7 0 17 0 0 ")));
                Assert.Matches(@"^\d\d:\d\d:\d\d ", skickat.Text);

                // With checkBox1 unchecked, the stop frame must still reach the AGV but nothing
                // may be logged. The 200 ms pump gives a late log line time to appear before the
                // check.
                Hjälp.Kontroll<CheckBox>(f, "checkBox1").Checked = false;
                skickat.Clear();
                Hjälp.Klicka(f, "stopButton");
                Assert.True(agv.Väntar(Protocoll.RunMotorsPercent(0, 0)));
                Hjälp.Pumpa(() => false, 200);
                Assert.Equal("", skickat.Text);
            }
        }

        [Fact]
        public void ManuellData_HelaRadenSomEttKommando_FelaktigRadSkickarInget()
        {
            using (AgvSida agv = new AgvSida())
            using (Form1 f = Hjälp.NyttFönster())
            {
                TextBox rad = Hjälp.Kontroll<TextBox>(f, "skickaManuelltInput");
                Hjälp.Öppna(f, agv.PcPort);
                // A line containing a non-number must send nothing yet still clear the box. The
                // final Kommandon check proves that only the valid line went out.
                rad.Text = "17 50 x";
                Hjälp.Klicka(f, "skickaManuelltKnapp");
                Assert.Equal("", rad.Text);
                rad.Text = "17 50 50";
                Hjälp.Klicka(f, "skickaManuelltKnapp");
                // The whole line becomes one payload: 17 is command 0x11, and 50 and 50 are its
                // arguments.
                Assert.True(agv.Väntar(0x11));
                Assert.Equal(new[] { new byte[] { 0x11, 50, 50 } }, agv.Kommandon());
            }
        }

        [Fact]
        public void Motorreglage_SkickarRåaOchProcentvärden()
        {
            using (AgvSida agv = new AgvSida())
            using (Form1 f = Hjälp.NyttFönster())
            {
                Hjälp.Öppna(f, agv.PcPort);
                TrackbarWithValue motor2 = Hjälp.Kontroll<TrackbarWithValue>(f, "motor2_track");
                // Motor 2's slider at its maximum must send the raw pair 64 and 255.
                Hjälp.Skrolla(motor2, motor2.Maximum);
                Assert.True(agv.Väntar(Protocoll.RunMotorsRawDataToMotorController(64, 255)));
                // -30 on the percent slider must send RunMotorsPercent with a first argument of
                // -30 and a second of 0.
                Hjälp.Skrolla(Hjälp.Kontroll<TrackbarWithValue>(f, "motorProcentTrackBar"), -30);
                Assert.True(agv.Väntar(Protocoll.RunMotorsPercent(-30, 0)));
            }
        }

        [Fact]
        public void Laserknappar_SkickarLaserkommandona()
        {
            using (AgvSida agv = new AgvSida())
            using (Form1 f = Hjälp.NyttFönster())
            {
                Hjälp.Öppna(f, agv.PcPort);
                foreach (string knapp in new[] { "activatePositioningButton", "avaktiveraPositingingButton", "maxProfileButton", "getReflectorsButton" })
                    Hjälp.Klicka(f, knapp);
                // Four one-byte commands must arrive in click order: 0x0A, 0x09, 0x0C and 0x12.
                // Waiting on the count makes sure all four are in before they are compared.
                Assert.True(Hjälp.Pumpa(() => agv.Kommandon().Count == 4));
                Assert.Equal(new[] { new byte[] { 0x0A }, new byte[] { 0x09 }, new byte[] { 0x0C }, new byte[] { 0x12 } }, agv.Kommandon());
            }
        }

        [Fact]
        public void ManuellKörning_PilarKörMotorerna_BackÄrTioProcentStarkare()
        {
            using (AgvSida agv = new AgvSida())
            using (Form1 f = Hjälp.NyttFönster())
            {
                Hjälp.Öppna(f, agv.PcPort);
                TextBox ruta = Hjälp.Kontroll<TextBox>(f, "manuellStyrningTextbox");
                ruta.Focus();
                // Holding the down arrow in the manual-control box must run both motors at -44 %.
                Hjälp.Anropa(ruta, "OnKeyDown", new KeyEventArgs(Keys.Down));
                Assert.True(agv.Väntar(Protocoll.RunMotorsPercent(-44, -44)));
                Hjälp.Anropa(ruta, "OnKeyUp", new KeyEventArgs(Keys.Down));
                // After key-up, moving focus away must send the raw pair 64 and 192.
                Hjälp.Kontroll<TextBox>(f, "skickaManuelltInput").Focus();
                Assert.True(agv.Väntar(Protocoll.RunMotorsRawDataToMotorController(64, 192)));
            }
        }
    }
}
