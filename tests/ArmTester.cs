/*
 * Tests drive ArmControlForm and its 2D and 3D views through private fields and protected handlers
 * reached by reflection. One test opens the form from a shown Form1 connected to a socat pty and
 * waits for the frame at the AGV end. The others subscribe to MoveTheArm and compare the arrays it
 * raises directly. A WindowsFormsSynchronizationContext is installed before any window is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SerialKommunikationAgv.Tests
{
    public class ArmTester
    {
        static ArmControlForm NyArmkontroll(List<byte[]> skickat)
        {
            // Installed before the form is constructed, so code that captures
            // SynchronizationContext.Current while constructing, as AgvController does, gets a
            // context that posts to this thread.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            ArmControlForm arm = new ArmControlForm();
            // Every array raised by MoveTheArm is appended in order, so the tests can compare
            // exact sequences with nothing extra in between.
            arm.MoveTheArm += data => skickat.Add(data);
            arm.Show();
            return arm;
        }

        static TrackbarWithValue[] Servoreglage(ArmControlForm arm)
        {
            // Index n of this private array is the slider the tests pair with servo n: index 2
            // expects SetServoPos(2, …), and index 3 supplies servo 3's value.
            return Hjälp.Fält<TrackbarWithValue[]>(arm, "servoControllers");
        }

        [Fact]
        public void Armkontroll_ÖppnasFrånForm1_ServoreglageSkickarSetServoPos()
        {
            using (AgvSida agv = new AgvSida())
            using (Form1 f = Hjälp.NyttFönster())
            {
                Hjälp.Öppna(f, agv.PcPort);
                Hjälp.Klicka(f, "armControlButton");
                // Last() takes the most recently opened ArmControlForm among the application's
                // open forms.
                ArmControlForm arm = Application.OpenForms.OfType<ArmControlForm>().Last();
                // Skrolla sets the inner value first and then raises Scroll, the same order a
                // user's drag produces.
                Hjälp.Skrolla(Servoreglage(arm)[2], 200);
                Assert.True(agv.Väntar(Protocoll.SetServoPos(2, 200)));
                arm.Close();
            }
        }

        [Fact]
        public void Sekvensknappar_SkickarSekvens0Till2()
        {
            List<byte[]> skickat = new List<byte[]>();
            using (ArmControlForm arm = NyArmkontroll(skickat))
            {
                foreach (string knapp in new[] { "plockaKnapp", "stämplaKnapp", "vilaServoKnapp" })
                    Hjälp.Fält<Button>(arm, knapp).PerformClick();
                // The three buttons clicked in this order must produce sequences 0, 1 and 2, with
                // nothing else sent.
                Assert.Equal(new[] { Protocoll.RunServoSequence(0), Protocoll.RunServoSequence(1), Protocoll.RunServoSequence(2) }, skickat);
            }
        }

        [Fact]
        public void GåTillLägen_SkickarFyraServopositioner()
        {
            List<byte[]> skickat = new List<byte[]>();
            using (ArmControlForm arm = NyArmkontroll(skickat))
            {
                // Comma-separated positions map to servos 0 to 3 in the order written: 10 to servo
                // 0, 20 to servo 1, and so on.
                Hjälp.Fält<TextBox>(arm, "textBox3").Text = "10,20,30,40";
                Hjälp.Fält<Button>(arm, "button3").PerformClick();
                Assert.Equal(new[] { Protocoll.SetServoPos(0, 10), Protocoll.SetServoPos(1, 20), Protocoll.SetServoPos(2, 30), Protocoll.SetServoPos(3, 40) }, skickat);
            }
        }

        [Fact]
        public void Drag2d_SkickarServo1Till3_Servo3BehållerReglaget()
        {
            List<byte[]> skickat = new List<byte[]>();
            using (ArmControlForm arm = NyArmkontroll(skickat))
            {
                ArmControl vy = Hjälp.Fält<ArmControl>(arm, "armControl1");
                // This is set from code, so no Scroll is raised and nothing is sent. The drag
                // below must still carry 77 as servo 3's position.
                Servoreglage(arm)[3].Value = 77;
                // ArmControl reads the held button from Control.MouseButtons, which Mono keeps here.
                FieldInfo musknappar = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("MouseState", BindingFlags.Static | BindingFlags.NonPublic);
                // The static field is set back to None in finally, so a failing call cannot leave
                // the left button held for later tests.
                musknappar.SetValue(null, MouseButtons.Left);
                try
                {
                    Hjälp.Anropa(vy, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 120, 40, 0));
                }
                finally
                {
                    musknappar.SetValue(null, MouseButtons.None);
                }
                // Each frame holds the command at index 0, the servo at 1 and the value at 2. The
                // drag must send servos 1, 2 and 3 in that order, all with command 0x0D.
                Assert.Equal(new byte[] { 1, 2, 3 }, skickat.Select(d => d[1]));
                Assert.All(skickat, d => Assert.Equal(0x0D, d[0]));
                Assert.Equal(77, skickat[2][2]);
                // Servo 1's slider must end at the value sent for it, so the view updates the
                // sliders as well as sending.
                Assert.Equal(skickat[0][2], Servoreglage(arm)[1].Value);
            }
        }

        [Fact]
        public void Drag3d_SkickarServo1Till3OchRitarStrecket_HjuletFlyttarVäggen()
        {
            List<byte[]> skickat = new List<byte[]>();
            using (ArmControlForm arm = NyArmkontroll(skickat))
            {
                ArmControl3d vy = Hjälp.Fält<ArmControl3d>(arm, "armControl3d1");
                PictureBox bild = Hjälp.Fält<PictureBox>(vy, "pictureBox1");
                // A press at (160, 120) is followed by four moves at x = 160, 170, 180 and 190
                // with the left button held.
                Hjälp.Anropa(bild, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 160, 120, 0));
                for (int x = 160; x < 200; x += 10)
                    Hjälp.Anropa(bild, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x, 120, 0));
                // Only the first three frames are checked, since later moves may send more.
                Assert.Equal(new byte[] { 1, 2, 3 }, skickat.Take(3).Select(d => d[1]));
                Assert.All(skickat, d => Assert.Equal(0x0D, d[0]));
                // Exactly one stroke must be recorded, and it must hold four points.
                Assert.Equal(4, Hjälp.Fält<List<List<System.Drawing.PointF>>>(vy, "lines").Single().Count);

                // One wheel notch, a delta of 120, must leave wallX at 210.
                Hjälp.Anropa(vy, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                Assert.Equal(210f, Hjälp.Fält<float>(vy, "wallX"));
            }
        }
    }
}
