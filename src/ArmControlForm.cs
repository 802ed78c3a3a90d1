/*
 * Lets the user drive a four-servo arm by hand and turns every action into protocol byte arrays
 * raised through MoveTheArm. Four sliders send a servo position whenever they are scrolled. The 2D
 * and 3D arm views report joint angles in radians, which are mapped linearly to servo values and
 * sent for servos 1 to 3, then written back to the sliders and both views. Buttons start sequences
 * 0 to 2 or send four comma-separated positions typed in a text box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SerialKommunikationAgv
{
	public class ArmControlForm : Form
	{
		private GroupBox groupBox1;
		private Button vilaServoKnapp;
		private Button stämplaKnapp;
		private Button plockaKnapp;
		private TextBox textBox1;
		private Button button1;
        private ArmControl3d armControl3d1;
        private ArmControl armControl1;
        private Label label1;
		private TextBox textBox2;
		private TextBox textBox3;
		private Button button2;
		private Button button3;

		public delegate void SendDataDlg(byte[] data);

		public event SendDataDlg MoveTheArm;
		
		/// <summary>
		/// One slider per servo 0 to 3, created in the constructor; indexes 1 to 3 are also written
		/// by armControl1_ServosMoved.
		/// </summary>
		private TrackbarWithValue[] servoControllers = new TrackbarWithValue[4];

		private System.ComponentModel.IContainer components = null;
		
		public ArmControlForm()
		{

			this.InitializeComponent();
			//Lägger till scroll för armen.
			
			for (byte a = 0; a < 4; a++)
			{
				TrackbarWithValue servoController = new TrackbarWithValue();
				servoControllers[a] = servoController;
			    servoController.Minimum = 30;
                servoController.Maximum = 255;

                servoController.Value = 150;
				// The index is stored as a boxed byte, which the Scroll handler unboxes with
				// (byte); storing another type there would make that cast throw.
				servoController.Tag = a;
				servoController.Scroll += (sender, e) => 
				{
				    var sc = sender as TrackbarWithValue;
					SendDataToAgv(Protocoll.SetServoPos((byte)sc.Tag, (byte)sc.Value));
                };
				groupBox1.Controls.Add(servoController);
				servoController.Location = new System.Drawing.Point(10, (a * 40) + 15);
			}
			this.armControl1.ServosMoved += armControl1_ServosMoved;
            // Both views share one handler, and sender tells them apart.
            this.armControl3d1.ServosMoved += armControl1_ServosMoved;
	
		}
        float r2d(float rad)
        {
            return rad * 180f / (float)Math.PI;
        }
		/// <summary>
		/// Linear interpolation taking angle v1 to value t1 and v2 to t2, truncated to a byte; for
		/// servo 1, 95 degrees gives 207 + (54-207)/140·70 ≈ 130.5, sent as 130.
		/// </summary>
		byte GetServoTime(float v1, float v2, float t1, float t2, float desiredAngle)
        {
            return (byte)(t1 + ((t2 - t1) / (v2 - v1) * (desiredAngle - v1)));
		}
        void armControl1_ServosMoved(object sender, float v0rad, float v1rad, float v2rad, float v3rad)
        {
            byte servo1 = GetServoTime(25,165,207,54,r2d(v1rad));
            byte servo2 = GetServoTime(9,168,217,80,r2d(v2rad));
            byte servo3 = GetServoTime(-90,90, 47,228,r2d(v3rad));
            // From the 2D view, servo 3 keeps its slider value instead of the computed angle.
            if(sender == armControl1)
                servo3 = (byte)servoControllers[3].Value;
            // With servo 2 under 110 and servo 3 between 120 and 170, the whole move is dropped:
            // nothing is sent and no slider or view is updated.
            if (servo2 < 110 && servo3 > 120 && servo3 < 170) return;
            SendDataToAgv(Protocoll.RunServoWithoutAnimation(1, servo1));
            SendDataToAgv(Protocoll.RunServoWithoutAnimation(2, servo2));
            SendDataToAgv(Protocoll.RunServoWithoutAnimation(3, servo3));
            
            // A slider Value outside its range throws, and the empty catch then skips the
            // remaining assignments.
            try
            {
                // Setting the slider values here does not raise Scroll, so the servos are not
                // commanded twice. Servo 3 from the 3D view can fall below the slider minimum,
                // where its slider stops.
                servoControllers[1].Value = servo1;
                servoControllers[2].Value = servo2;
                servoControllers[3].Value = Math.Max(servo3, servoControllers[3].Minimum);
                // The angles go back to both views, so the view not being dragged follows.
                armControl3d1.v3 = v3rad;
                armControl3d1.v2 = v2rad;
                armControl3d1.V1 = v1rad;

                armControl1.v1 = v1rad;
                armControl1.v2 = v2rad;
 
            }
            catch { }
            
        }
        void SendDataToAgv(byte[] data)
        {
            // With no subscriber the data is dropped.
            if (MoveTheArm != null)
                MoveTheArm(data);
        }
		/// <summary>
		/// Each button sends one sequence number: Plocka 0, Stämpla 1, Stäng av servon 2.
		/// </summary>
		private void plockaKnapp_click(object sender, EventArgs e)
		{
            SendDataToAgv(Protocoll.RunServoSequence(0));
		}

		private void stämplaKnapp_Click(object sender, EventArgs e)
		{
            SendDataToAgv(Protocoll.RunServoSequence(1));
		}

		private void vilaServoKnapp_Click(object sender, EventArgs e)
		{
            SendDataToAgv(Protocoll.RunServoSequence(2));
		}

		private void button1_Click(object sender, EventArgs e)
		{
			string s = this.textBox1.Text;
			// The text must hold four comma-separated numbers from 0 to 255; else nothing is sent.
			string[] sl = s.Split(',');
			if (sl.Length < 4 || !sl.Take(4).All(t => Byte.TryParse(t, out _)))
				return;
			// Positions go to servos 0 to 3 in text order; fields after the fourth are ignored.
			for (byte a = 0; a < 4; a++)
			{
                SendDataToAgv(Protocoll.SetServoPos(a, Byte.Parse(sl[a])));
			}
		}
		/// <summary>
		/// Same as button1_Click, reading textBox2.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			string s = this.textBox2.Text;
			string[] sl = s.Split(',');
			if (sl.Length < 4 || !sl.Take(4).All(t => Byte.TryParse(t, out _)))
				return;
			for (byte a = 0; a < 4; a++)
			{
                SendDataToAgv(Protocoll.SetServoPos(a, Byte.Parse(sl[a])));
			}
		}

        /// <summary>
        /// Same as button1_Click, reading textBox3.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
			string s = this.textBox3.Text;
			string[] sl = s.Split(',');
			if (sl.Length < 4 || !sl.Take(4).All(t => Byte.TryParse(t, out _)))
				return;
			for (byte a = 0; a < 4; a++)
			{
                SendDataToAgv(Protocoll.SetServoPos(a, Byte.Parse(sl[a])));
			}
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.vilaServoKnapp = new System.Windows.Forms.Button();
            this.stämplaKnapp = new System.Windows.Forms.Button();
            this.plockaKnapp = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.armControl1 = new SerialKommunikationAgv.ArmControl();
            this.armControl3d1 = new SerialKommunikationAgv.ArmControl3d();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(682, 123);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(161, 174);
            this.groupBox1.TabIndex = 22;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Servon";
            // 
            // vilaServoKnapp
            // 
            this.vilaServoKnapp.Location = new System.Drawing.Point(571, 397);
            this.vilaServoKnapp.Name = "vilaServoKnapp";
            this.vilaServoKnapp.Size = new System.Drawing.Size(75, 23);
            this.vilaServoKnapp.TabIndex = 28;
            this.vilaServoKnapp.Text = "Stäng av servon";
            this.vilaServoKnapp.UseVisualStyleBackColor = true;
            this.vilaServoKnapp.Click += new System.EventHandler(this.vilaServoKnapp_Click);
            // 
            // stämplaKnapp
            // 
            this.stämplaKnapp.Location = new System.Drawing.Point(571, 368);
            this.stämplaKnapp.Name = "stämplaKnapp";
            this.stämplaKnapp.Size = new System.Drawing.Size(75, 23);
            this.stämplaKnapp.TabIndex = 27;
            this.stämplaKnapp.Text = "Stämpla";
            this.stämplaKnapp.UseVisualStyleBackColor = true;
            this.stämplaKnapp.Click += new System.EventHandler(this.stämplaKnapp_Click);
            // 
            // plockaKnapp
            // 
            this.plockaKnapp.Location = new System.Drawing.Point(571, 340);
            this.plockaKnapp.Name = "plockaKnapp";
            this.plockaKnapp.Size = new System.Drawing.Size(75, 23);
            this.plockaKnapp.TabIndex = 26;
            this.plockaKnapp.Text = "Plocka";
            this.plockaKnapp.UseVisualStyleBackColor = true;
            this.plockaKnapp.Click += new System.EventHandler(this.plockaKnapp_click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(728, 370);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(137, 20);
            this.textBox1.TabIndex = 29;
            this.textBox1.Text = "150,150,150,150";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(871, 367);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(77, 23);
            this.button1.TabIndex = 30;
            this.button1.Text = "Gå till lägen";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(725, 354);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(166, 13);
            this.label1.TabIndex = 31;
            this.label1.Text = "hand,underarm,överarm, armbåge";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(728, 400);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(137, 20);
            this.textBox2.TabIndex = 29;
            this.textBox2.Text = "150,150,150,150";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(728, 426);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(137, 20);
            this.textBox3.TabIndex = 29;
            this.textBox3.Text = "150,150,150,150";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(871, 396);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(77, 23);
            this.button2.TabIndex = 30;
            this.button2.Text = "Gå till lägen";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(871, 423);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(77, 23);
            this.button3.TabIndex = 30;
            this.button3.Text = "Gå till lägen";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // armControl1
            // 
            this.armControl1.Location = new System.Drawing.Point(278, 302);
            this.armControl1.Name = "armControl1";
            this.armControl1.Size = new System.Drawing.Size(191, 173);
            this.armControl1.TabIndex = 18;
            // 
            // armControl3d1
            // 
            this.armControl3d1.Location = new System.Drawing.Point(12, 22);
            this.armControl3d1.Name = "armControl3d1";
            this.armControl3d1.Size = new System.Drawing.Size(608, 249);
            this.armControl3d1.TabIndex = 21;
            this.armControl3d1.V1 = 1.141593F;
            // 
            // ArmControlForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1018, 545);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.vilaServoKnapp);
            this.Controls.Add(this.stämplaKnapp);
            this.Controls.Add(this.plockaKnapp);
            this.Controls.Add(this.armControl1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.armControl3d1);
            this.Name = "ArmControlForm";
            this.Text = "ArmControlForm";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
