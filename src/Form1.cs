/*
 * Connects the window's controls to an AGV model that is shared by a serial controller and a
 * simulator controller. Commands come from typed bytes, sliders, buttons, arrow keys and clicks on
 * the map, and most of them go to the serial controller as byte arrays built by Protocoll. The
 * arrow keys work through a 10 ms timer that runs only while the manual-drive box has focus; the
 * key handlers and that timer share keysDown and maxSpeed. A separate 50 ms timer records map
 * frames for playback and keeps the playback slider on the newest frame. The gain sliders write
 * directly into NyaRegulatorn's static regulators.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SerialKommunikationAgv {
    public partial class Form1 : Form {
        /// <summary>
        /// Both controllers are built around the same agv instance, so anything one of them changes
        /// in the model is what the map draws.
        /// </summary>
        AgvControllerSerial serialController;
        AgvControllerSimulator simulatorController;

        /// <summary>
        /// Started by textBox1_Enter and stopped by textBox1_Leave, so keys are acted on only while
        /// the manual-drive box has focus.
        /// </summary>
        Timer manuellStyrningUppdaterare = new Timer();
        AgvModel agv = new AgvModel();

        ArmControlForm armController = null;

        public Form1() {
            InitializeComponent();
            //Set up a timer to update the manual control
            manuellStyrningUppdaterare.Interval = 10;
            manuellStyrningUppdaterare.Tick += new EventHandler(manuellStyrningUppdaterare_Tick);

            serialController = new AgvControllerSerial(agv);
            serialController.WriteStuff += new AgvController.TextEvent(serialController_WriteStuff);
            serialController.DataSent += new AgvController.TextEvent(serialController_DataSent);
            simulatorController = new AgvControllerSimulator(agv);

            // The start position is set before the map receives the model, so the first frame it
            // draws is already at (150, 150).
            agv.position = new Vector2(150, 150);
           
            mapView1.agv = agv;
            mapView1.NewPointToNavigateTo += new PointEvent(mapView1_NewPointToNavigateTo);

            textBox_received.AppendText("CLICK OPEN ABOVE TO CONNECT TO AGV^^^^^^^\r\n");

            trackBar1.Scroll += new EventHandler(trackBar1_Scroll);

            // Only this local variable refers to the timer; once started it keeps ticking and
            // calling t_Tick every 50 ms for as long as the form is open.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 50;
            t.Tick += new EventHandler(t_Tick);
            t.Start();

            // The regulator draws on the form's graphs through static fields. graph3 shows
            // -1000..1000 and graph5 shows 0..2000.
            NyaRegulatorn.graph1 = this.graph1;
            NyaRegulatorn.graph2 = this.graph2;
            NyaRegulatorn.graph3 = this.graph3;
            graph3.min = -1000;
            graph3.max = 1000;
            NyaRegulatorn.graph4 = this.graph4;
            NyaRegulatorn.graph5 = this.graph5;
            graph5.min = 0;
            graph5.max = 2000;
        }

        /// <summary>
        /// Bytes from the arm window are passed on to the serial port unchanged.
        /// </summary>
        void armController_MoveTheArm(byte[] data) {
            serialController.SendData(data);
        }


        /// <summary>
        /// The serial controller always receives the target. The simulator also receives it, but
        /// only while the port is closed, so a map click without a connection moves the simulated
        /// AGV.
        /// </summary>
        void mapView1_NewPointToNavigateTo(Vector2 p) {
            serialController.NavigateToPoint(p);
            if (!serialController.IsOpen)
                simulatorController.NavigateToPoint(p);
        }

        void serialController_WriteStuff(string s) {
            textBox_received.AppendText(s);
        }

        /// <summary>
        /// Sent data is logged only while "Write output" is ticked, which is the default.
        /// </summary>
        void serialController_DataSent(string s) {
            if (checkBox1.Checked)
                textBox_sent.AppendText(s);
        }
        private void button1_Click(object sender, EventArgs e) {
            textBox_received.Clear();
        }

        /// <summary>
        /// Passing null clears the simulator's target before the port named in the text box is
        /// opened.
        /// </summary>
        private void openSerialButton_Click(object sender, EventArgs e) {
            simulatorController.NavigateToPoint(null);
            serialController.OpenPort(comSelectTextBox.Text);
        }

        #region Button press
        private void skickaManuelltKnapp_Click(object sender, EventArgs e) {
            try {
                // Input is space-separated decimal numbers, one byte each, 0..255, sent as one
                // command. A bad token, including one from a double space, aborts the line
                // silently and nothing is sent. The box is cleared either way.
                if (skickaManuelltInput.Text != "") {
                    string[] toBeSent = skickaManuelltInput.Text.Split(' ');

                    serialController.SendData(toBeSent.Select(s => byte.Parse(s)).ToArray());
                }
            } catch { }
            skickaManuelltInput.Text = "";
        }
        #endregion

        /// <summary>
        /// Both raw motor sliders are sent together on any scroll: motor 1 uses 1..127 and motor 2
        /// uses 128..255, with midpoints 64 and 192.
        /// </summary>
        private void motor_scroll(object sender, EventArgs e) {
            serialController.SendData(Protocoll.RunMotorsRawDataToMotorController((byte)motor1_track.Value, (byte)motor2_track.Value));
        }


        private void activatePositioningButton_Click(object sender, EventArgs e) {
            serialController.SendData(Protocoll.ActivateLaserPositioning());
        }

        private void avaktiveraPositingingButton_Click(object sender, EventArgs e) {
            serialController.SendData(Protocoll.ActivateLaserStandby());

        }

        private void maxProfileButton_Click(object sender, EventArgs e) {
            serialController.SendData(Protocoll.ActivateLaserPositioningWithHighProfile());
        }

        /// <summary>
        /// Speed ramps up by 0.03 every tick to a cap of 1, and any tick with no arrow key held
        /// drops it back to 0.4. Holding a key from 0.4 therefore reaches full speed after about 20
        /// ticks, or 0.2 s. Keys are checked in the order Up, Left, Right, Down, and the first one
        /// found wins. Even with no key held, Gasa(0, 0) is still sent on every tick.
        /// </summary>
        void manuellStyrningUppdaterare_Tick(object sender, EventArgs e) {
            maxSpeed += 0.03f;
            maxSpeed = Math.Min(1, maxSpeed);

            PointF next_direction = new PointF(0, 0);

            if (keysDown.Contains(Keys.Up)) {
                next_direction = new PointF(1, 1);
            }
            else if (keysDown.Contains(Keys.Left)) {
                next_direction = new PointF(-1, 1);
            }
            else if (keysDown.Contains(Keys.Right)) {
                next_direction = new PointF(1, -1);
            }
            else if (keysDown.Contains(Keys.Down)) {
                next_direction = new PointF(-1, -1);
            }
            else
                maxSpeed = 0.4f;

            // Each axis is direction × 100 × speed, giving one value per side. At full speed Up
            // gives (100, 100) and Left gives (-100, 100), so the two sides turn in opposite
            // directions.
            serialController.Gasa((sbyte)(next_direction.X * 100 * maxSpeed), (sbyte)(next_direction.Y * 100 * maxSpeed));
        }

        /// <summary>
        /// Holds the keys currently pressed, with no duplicates. The KeyDown and KeyUp handlers
        /// fill and empty it, and each timer tick reads it.
        /// </summary>
        List<Keys> keysDown = new List<Keys>();

        /// <summary>
        /// The 0.1 start value lasts only until the first tick: it becomes 0.13 if a key is held,
        /// or 0.4 if none is.
        /// </summary>
        float maxSpeed = 0.1f;
        private void textBox1_KeyDown(object sender, KeyEventArgs e) {
            base.OnKeyDown(e);

            if (!keysDown.Contains(e.KeyCode))
                keysDown.Add(e.KeyCode);
        }

        private void textBox1_KeyUp(object sender, KeyEventArgs e) {
            keysDown.Remove(e.KeyCode);
        }

        /// <summary>
        /// Both percent sliders run from -100 to 100, which fits in sbyte without wrapping.
        /// </summary>
        private void trackbarWithValue1_Scroll(object sender, EventArgs e) {
            serialController.SendData(Protocoll.RunMotorsPercent((sbyte)motorProcentTrackBar.Value, (sbyte)motorRightPercentTrackbar.Value));
        }

        private void getReflectorsButton_Click(object sender, EventArgs e) {
            serialController.SendData(Protocoll.ActivateReflectorReporting());
        }

        private void textBox1_Enter(object sender, EventArgs e) {
            manuellStyrningUppdaterare.Start();
        }

        /// <summary>
        /// Besides stopping the timer and forgetting held keys, leaving the box sends the raw
        /// midpoints 64 and 192 so the motors do not keep the last speed they were given.
        /// </summary>
        private void textBox1_Leave(object sender, EventArgs e) {
            manuellStyrningUppdaterare.Stop();
            keysDown.Clear();
            serialController.SendData(Protocoll.RunMotorsRawDataToMotorController(64, 192));
        }

        /// <summary>
        /// While live updating is on, a new frame is saved on each tick and the playback slider is
        /// stretched and moved so it sits on the newest frame.
        /// </summary>
        void t_Tick(object sender, EventArgs e) {
            if (updatePositionCheckBox.Checked) {
                mapView1.UpdateAndSaveFrame();
                trackBar1.Maximum = mapView1.GetNrOfFrames() - 1;
                trackBar1.Value = mapView1.GetNrOfFrames() - 1;
            }
        }

        private void stopButton_Click(object sender, EventArgs e) {
            serialController.Nödstop();
        }

        /// <summary>
        /// Ticking the box again wipes the graphs and the map's recorded frames, so live recording
        /// starts over from empty.
        /// </summary>
        private void updatePositionCheckBox_CheckedChanged(object sender, EventArgs e) {
            if (updatePositionCheckBox.Checked) {
                graph1.Reset();
                graph2.Reset();
                graph3.Reset();
                graph4.Reset();
                graph5.Reset();
                mapView1.Reset();
            }
        }

        /// <summary>
        /// Moving the playback slider unticks live updating so t_Tick stops overwriting the slider.
        /// The five graphs are aligned to the map frame's time.
        /// </summary>
        void trackBar1_Scroll(object sender, EventArgs e) {
            updatePositionCheckBox.Checked = false;
            mapView1.ShowFrame(trackBar1.Value);
            graph1.ShowTheTime(mapView1.GetViewTime());
            graph2.ShowTheTime(mapView1.GetViewTime());
            graph3.ShowTheTime(mapView1.GetViewTime());
            graph4.ShowTheTime(mapView1.GetViewTime());
            graph5.ShowTheTime(mapView1.GetViewTime());
        }

        /// <summary>
        /// Slider values 0..100 are divided by 10, giving gains from 0.0 to 10.0. The default of 5
        /// gives 0.5.
        /// </summary>
        private void kpFramTrack_Scroll(object sender, EventArgs e) {
            NyaRegulatorn.framRegulator.Kp = kpFramTrack.Value / 10f;
        }

        private void kiFramTrack_Scroll(object sender, EventArgs e) {
            NyaRegulatorn.framRegulator.Ki = kiFramTrack.Value / 10f;
        }

        /// <summary>
        /// The default rotation slider value of 20 gives a gain of 2.0.
        /// </summary>
        private void kpRotTrack_Scroll(object sender, EventArgs e) {
            NyaRegulatorn.rotRegulator.Kp = kpRotTrack.Value / 10f;
        }

        private void kIRotTrack_Scroll(object sender, EventArgs e) {
            NyaRegulatorn.rotRegulator.Ki = kIRotTrack.Value / 10f;
        }

        /// <summary>
        /// Passes the sample count, 1 to 1000, to the rotation regulator.
        /// </summary>
        private void antalMedelRotRegulatorTrack_Scroll(object sender, EventArgs e) {
            NyaRegulatorn.rotRegulator.ÄndraAntalSampel(antalMedelRotRegulatorTrack.Value);
        }

        private void armControlButton_Click(object sender, EventArgs e) {
            // One arm window is reused; a closed one is disposed, so the next click makes a new one.
            if (armController == null || armController.IsDisposed) {
                armController = new ArmControlForm();
                armController.MoveTheArm += new SerialKommunikationAgv.ArmControlForm.SendDataDlg(armController_MoveTheArm);
            }
            armController.Show();

        }
    }
}
