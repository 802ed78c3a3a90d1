namespace SerialKommunikationAgv {
    partial class Form1 {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.textBox_received = new System.Windows.Forms.TextBox();
            this.textBox_sent = new System.Windows.Forms.TextBox();
            this.skickaManuelltInput = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.skickaManuelltKnapp = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.motor2_track = new SerialKommunikationAgv.TrackbarWithValue();
            this.motor1_track = new SerialKommunikationAgv.TrackbarWithValue();
            this.activatePositioningButton = new System.Windows.Forms.Button();
            this.avaktiveraPositingingButton = new System.Windows.Forms.Button();
            this.maxProfileButton = new System.Windows.Forms.Button();
            this.manuellStyrningTextbox = new System.Windows.Forms.TextBox();
            this.openSerialButton = new System.Windows.Forms.Button();
            this.comSelectTextBox = new System.Windows.Forms.TextBox();
            this.getReflectorsButton = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.motorRightPercentTrackbar = new SerialKommunikationAgv.TrackbarWithValue();
            this.motorProcentTrackBar = new SerialKommunikationAgv.TrackbarWithValue();
            this.mapView1 = new SerialKommunikationAgv.MapView();
            this.graph5 = new SerialKommunikationAgv.Graph();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.updatePositionCheckBox = new System.Windows.Forms.CheckBox();
            this.graph4 = new SerialKommunikationAgv.Graph();
            this.graph3 = new SerialKommunikationAgv.Graph();
            this.graph2 = new SerialKommunikationAgv.Graph();
            this.graph1 = new SerialKommunikationAgv.Graph();
            this.stopButton = new System.Windows.Forms.Button();
            this.kpRotTrack = new SerialKommunikationAgv.TrackbarWithValue();
            this.kIRotTrack = new SerialKommunikationAgv.TrackbarWithValue();
            this.kpFramTrack = new SerialKommunikationAgv.TrackbarWithValue();
            this.kiFramTrack = new SerialKommunikationAgv.TrackbarWithValue();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.antalMedelRotRegulatorTrack = new SerialKommunikationAgv.TrackbarWithValue();
            this.label6 = new System.Windows.Forms.Label();
            this.armControlButton = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // textBox_received
            // 
            this.textBox_received.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_received.Location = new System.Drawing.Point(12, 58);
            this.textBox_received.Multiline = true;
            this.textBox_received.Name = "textBox_received";
            this.textBox_received.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox_received.Size = new System.Drawing.Size(318, 209);
            this.textBox_received.TabIndex = 0;
            // 
            // textBox_sent
            // 
            this.textBox_sent.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_sent.Location = new System.Drawing.Point(12, 286);
            this.textBox_sent.Multiline = true;
            this.textBox_sent.Name = "textBox_sent";
            this.textBox_sent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox_sent.Size = new System.Drawing.Size(318, 160);
            this.textBox_sent.TabIndex = 1;
            // 
            // skickaManuelltInput
            // 
            this.skickaManuelltInput.Location = new System.Drawing.Point(25, 501);
            this.skickaManuelltInput.Name = "skickaManuelltInput";
            this.skickaManuelltInput.Size = new System.Drawing.Size(284, 20);
            this.skickaManuelltInput.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "AVR->PC log";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 270);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "PC->AVR log";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(25, 486);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(103, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Skicka manuell data";
            // 
            // skickaManuelltKnapp
            // 
            this.skickaManuelltKnapp.Location = new System.Drawing.Point(315, 498);
            this.skickaManuelltKnapp.Name = "skickaManuelltKnapp";
            this.skickaManuelltKnapp.Size = new System.Drawing.Size(75, 23);
            this.skickaManuelltKnapp.TabIndex = 4;
            this.skickaManuelltKnapp.Text = "button1";
            this.skickaManuelltKnapp.UseVisualStyleBackColor = true;
            this.skickaManuelltKnapp.Click += new System.EventHandler(this.skickaManuelltKnapp_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(195, 22);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 7;
            this.button1.Text = "clearButton";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(110, 28);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(84, 17);
            this.checkBox1.TabIndex = 6;
            this.checkBox1.Text = "Write output";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.motor2_track);
            this.groupBox2.Controls.Add(this.motor1_track);
            this.groupBox2.Location = new System.Drawing.Point(182, 629);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(153, 83);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Motorer direkt till sabertooth";
            // 
            // motor2_track
            // 
            this.motor2_track.Location = new System.Drawing.Point(0, 44);
            this.motor2_track.Maximum = 255;
            this.motor2_track.Minimum = 128;
            this.motor2_track.Name = "motor2_track";
            this.motor2_track.Size = new System.Drawing.Size(148, 44);
            this.motor2_track.TabIndex = 0;
            this.motor2_track.Value = 192;
            this.motor2_track.Scroll += new System.EventHandler(this.motor_scroll);
            // 
            // motor1_track
            // 
            this.motor1_track.Location = new System.Drawing.Point(0, 15);
            this.motor1_track.Maximum = 127;
            this.motor1_track.Minimum = 1;
            this.motor1_track.Name = "motor1_track";
            this.motor1_track.Size = new System.Drawing.Size(148, 44);
            this.motor1_track.TabIndex = 0;
            this.motor1_track.Value = 64;
            this.motor1_track.Scroll += new System.EventHandler(this.motor_scroll);
            // 
            // activatePositioningButton
            // 
            this.activatePositioningButton.Location = new System.Drawing.Point(25, 586);
            this.activatePositioningButton.Name = "activatePositioningButton";
            this.activatePositioningButton.Size = new System.Drawing.Size(124, 23);
            this.activatePositioningButton.TabIndex = 19;
            this.activatePositioningButton.Text = "Aktivera positioning";
            this.activatePositioningButton.UseVisualStyleBackColor = true;
            this.activatePositioningButton.Click += new System.EventHandler(this.activatePositioningButton_Click);
            // 
            // avaktiveraPositingingButton
            // 
            this.avaktiveraPositingingButton.Location = new System.Drawing.Point(25, 615);
            this.avaktiveraPositingingButton.Name = "avaktiveraPositingingButton";
            this.avaktiveraPositingingButton.Size = new System.Drawing.Size(124, 23);
            this.avaktiveraPositingingButton.TabIndex = 19;
            this.avaktiveraPositingingButton.Text = "Avaktivera positioning";
            this.avaktiveraPositingingButton.UseVisualStyleBackColor = true;
            this.avaktiveraPositingingButton.Click += new System.EventHandler(this.avaktiveraPositingingButton_Click);
            // 
            // maxProfileButton
            // 
            this.maxProfileButton.Location = new System.Drawing.Point(25, 644);
            this.maxProfileButton.Name = "maxProfileButton";
            this.maxProfileButton.Size = new System.Drawing.Size(124, 23);
            this.maxProfileButton.TabIndex = 19;
            this.maxProfileButton.Text = "Aktiver max profile";
            this.maxProfileButton.UseVisualStyleBackColor = true;
            this.maxProfileButton.Click += new System.EventHandler(this.maxProfileButton_Click);
            // 
            // manuellStyrningTextbox
            // 
            this.manuellStyrningTextbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.manuellStyrningTextbox.Location = new System.Drawing.Point(336, 452);
            this.manuellStyrningTextbox.Name = "manuellStyrningTextbox";
            this.manuellStyrningTextbox.Size = new System.Drawing.Size(208, 22);
            this.manuellStyrningTextbox.TabIndex = 24;
            this.manuellStyrningTextbox.Text = "Klicka här för manuell körning";
            this.manuellStyrningTextbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.manuellStyrningTextbox.Leave += new System.EventHandler(this.textBox1_Leave);
            this.manuellStyrningTextbox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyUp);
            this.manuellStyrningTextbox.Enter += new System.EventHandler(this.textBox1_Enter);
            // 
            // openSerialButton
            // 
            this.openSerialButton.Location = new System.Drawing.Point(434, 2);
            this.openSerialButton.Name = "openSerialButton";
            this.openSerialButton.Size = new System.Drawing.Size(99, 43);
            this.openSerialButton.TabIndex = 26;
            this.openSerialButton.Text = "Open/Close";
            this.openSerialButton.UseVisualStyleBackColor = true;
            this.openSerialButton.Click += new System.EventHandler(this.openSerialButton_Click);
            // 
            // comSelectTextBox
            // 
            this.comSelectTextBox.Location = new System.Drawing.Point(328, 14);
            this.comSelectTextBox.Name = "comSelectTextBox";
            this.comSelectTextBox.Size = new System.Drawing.Size(100, 20);
            this.comSelectTextBox.TabIndex = 27;
            this.comSelectTextBox.Text = "COM11";
            // 
            // getReflectorsButton
            // 
            this.getReflectorsButton.Location = new System.Drawing.Point(25, 673);
            this.getReflectorsButton.Name = "getReflectorsButton";
            this.getReflectorsButton.Size = new System.Drawing.Size(124, 23);
            this.getReflectorsButton.TabIndex = 29;
            this.getReflectorsButton.Text = "Get reflectors";
            this.getReflectorsButton.UseVisualStyleBackColor = true;
            this.getReflectorsButton.Click += new System.EventHandler(this.getReflectorsButton_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.motorRightPercentTrackbar);
            this.groupBox3.Controls.Add(this.motorProcentTrackBar);
            this.groupBox3.Location = new System.Drawing.Point(176, 532);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(159, 92);
            this.groupBox3.TabIndex = 30;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Motorer %";
            // 
            // motorRightPercentTrackbar
            // 
            this.motorRightPercentTrackbar.Location = new System.Drawing.Point(6, 47);
            this.motorRightPercentTrackbar.Maximum = 100;
            this.motorRightPercentTrackbar.Minimum = -100;
            this.motorRightPercentTrackbar.Name = "motorRightPercentTrackbar";
            this.motorRightPercentTrackbar.Size = new System.Drawing.Size(132, 44);
            this.motorRightPercentTrackbar.TabIndex = 28;
            this.motorRightPercentTrackbar.Value = 0;
            this.motorRightPercentTrackbar.Scroll += new System.EventHandler(this.trackbarWithValue1_Scroll);
            // 
            // motorProcentTrackBar
            // 
            this.motorProcentTrackBar.Location = new System.Drawing.Point(6, 19);
            this.motorProcentTrackBar.Maximum = 100;
            this.motorProcentTrackBar.Minimum = -100;
            this.motorProcentTrackBar.Name = "motorProcentTrackBar";
            this.motorProcentTrackBar.Size = new System.Drawing.Size(132, 44);
            this.motorProcentTrackBar.TabIndex = 28;
            this.motorProcentTrackBar.Value = 0;
            this.motorProcentTrackBar.Scroll += new System.EventHandler(this.trackbarWithValue1_Scroll);
            // 
            // mapView1
            // 
            this.mapView1.Location = new System.Drawing.Point(336, 58);
            this.mapView1.Name = "mapView1";
            this.mapView1.Size = new System.Drawing.Size(378, 370);
            this.mapView1.TabIndex = 31;
            // 
            // graph5
            // 
            this.graph5.Location = new System.Drawing.Point(434, 532);
            this.graph5.Name = "graph5";
            this.graph5.Size = new System.Drawing.Size(381, 221);
            this.graph5.TabIndex = 32;
            // 
            // trackBar1
            // 
            this.trackBar1.Location = new System.Drawing.Point(837, 501);
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(366, 45);
            this.trackBar1.TabIndex = 33;
            // 
            // updatePositionCheckBox
            // 
            this.updatePositionCheckBox.AutoSize = true;
            this.updatePositionCheckBox.Checked = true;
            this.updatePositionCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.updatePositionCheckBox.Location = new System.Drawing.Point(627, 486);
            this.updatePositionCheckBox.Name = "updatePositionCheckBox";
            this.updatePositionCheckBox.Size = new System.Drawing.Size(100, 17);
            this.updatePositionCheckBox.TabIndex = 34;
            this.updatePositionCheckBox.Text = "Update position";
            this.updatePositionCheckBox.UseVisualStyleBackColor = true;
            this.updatePositionCheckBox.CheckedChanged += new System.EventHandler(this.updatePositionCheckBox_CheckedChanged);
            // 
            // graph4
            // 
            this.graph4.Location = new System.Drawing.Point(1046, 269);
            this.graph4.Name = "graph4";
            this.graph4.Size = new System.Drawing.Size(381, 221);
            this.graph4.TabIndex = 32;
            // 
            // graph3
            // 
            this.graph3.Location = new System.Drawing.Point(1046, 19);
            this.graph3.Name = "graph3";
            this.graph3.Size = new System.Drawing.Size(381, 244);
            this.graph3.TabIndex = 32;
            // 
            // graph2
            // 
            this.graph2.Location = new System.Drawing.Point(751, 270);
            this.graph2.Name = "graph2";
            this.graph2.Size = new System.Drawing.Size(289, 221);
            this.graph2.TabIndex = 32;
            // 
            // graph1
            // 
            this.graph1.Location = new System.Drawing.Point(751, 14);
            this.graph1.Name = "graph1";
            this.graph1.Size = new System.Drawing.Size(289, 245);
            this.graph1.TabIndex = 32;
            // 
            // stopButton
            // 
            this.stopButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stopButton.Location = new System.Drawing.Point(823, 541);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new System.Drawing.Size(366, 82);
            this.stopButton.TabIndex = 35;
            this.stopButton.Text = "NÖDSTOP";
            this.stopButton.UseVisualStyleBackColor = true;
            this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
            // 
            // kpRotTrack
            // 
            this.kpRotTrack.Location = new System.Drawing.Point(920, 640);
            this.kpRotTrack.Maximum = 100;
            this.kpRotTrack.Minimum = 0;
            this.kpRotTrack.Name = "kpRotTrack";
            this.kpRotTrack.Size = new System.Drawing.Size(148, 44);
            this.kpRotTrack.TabIndex = 36;
            this.kpRotTrack.Value = 20;
            this.kpRotTrack.Scroll += new System.EventHandler(this.kpRotTrack_Scroll);
            // 
            // kIRotTrack
            // 
            this.kIRotTrack.Location = new System.Drawing.Point(920, 675);
            this.kIRotTrack.Maximum = 100;
            this.kIRotTrack.Minimum = 0;
            this.kIRotTrack.Name = "kIRotTrack";
            this.kIRotTrack.Size = new System.Drawing.Size(148, 44);
            this.kIRotTrack.TabIndex = 36;
            this.kIRotTrack.Value = 20;
            this.kIRotTrack.Scroll += new System.EventHandler(this.kIRotTrack_Scroll);
            // 
            // kpFramTrack
            // 
            this.kpFramTrack.Location = new System.Drawing.Point(1135, 650);
            this.kpFramTrack.Maximum = 100;
            this.kpFramTrack.Minimum = 0;
            this.kpFramTrack.Name = "kpFramTrack";
            this.kpFramTrack.Size = new System.Drawing.Size(148, 44);
            this.kpFramTrack.TabIndex = 36;
            this.kpFramTrack.Value = 5;
            this.kpFramTrack.Scroll += new System.EventHandler(this.kpFramTrack_Scroll);
            // 
            // kiFramTrack
            // 
            this.kiFramTrack.Location = new System.Drawing.Point(1135, 685);
            this.kiFramTrack.Maximum = 100;
            this.kiFramTrack.Minimum = 0;
            this.kiFramTrack.Name = "kiFramTrack";
            this.kiFramTrack.Size = new System.Drawing.Size(148, 44);
            this.kiFramTrack.TabIndex = 36;
            this.kiFramTrack.Value = 5;
            this.kiFramTrack.Scroll += new System.EventHandler(this.kiFramTrack_Scroll);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(824, 665);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(94, 26);
            this.label4.TabIndex = 37;
            this.label4.Text = "Rotation x1/10 Kp\r\nKi";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(1052, 661);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 26);
            this.label5.TabIndex = 37;
            this.label5.Text = "Fram x1/10 Kp\r\nKi";
            // 
            // antalMedelRotRegulatorTrack
            // 
            this.antalMedelRotRegulatorTrack.Location = new System.Drawing.Point(920, 725);
            this.antalMedelRotRegulatorTrack.Maximum = 1000;
            this.antalMedelRotRegulatorTrack.Minimum = 1;
            this.antalMedelRotRegulatorTrack.Name = "antalMedelRotRegulatorTrack";
            this.antalMedelRotRegulatorTrack.Size = new System.Drawing.Size(148, 44);
            this.antalMedelRotRegulatorTrack.TabIndex = 38;
            this.antalMedelRotRegulatorTrack.Value = 1;
            this.antalMedelRotRegulatorTrack.Scroll += new System.EventHandler(this.antalMedelRotRegulatorTrack_Scroll);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(809, 744);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 13);
            this.label6.TabIndex = 39;
            this.label6.Text = "Antal sampel";
            // 
            // armControlButton
            // 
            this.armControlButton.Location = new System.Drawing.Point(539, 2);
            this.armControlButton.Name = "armControlButton";
            this.armControlButton.Size = new System.Drawing.Size(117, 23);
            this.armControlButton.TabIndex = 40;
            this.armControlButton.Text = "Öppna armkontroll";
            this.armControlButton.UseVisualStyleBackColor = true;
            this.armControlButton.Click += new System.EventHandler(this.armControlButton_Click);
            // 
            // Form1
            // 
            this.AcceptButton = this.skickaManuelltKnapp;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1276, 776);
            this.Controls.Add(this.armControlButton);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.antalMedelRotRegulatorTrack);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.kiFramTrack);
            this.Controls.Add(this.kpFramTrack);
            this.Controls.Add(this.kIRotTrack);
            this.Controls.Add(this.kpRotTrack);
            this.Controls.Add(this.openSerialButton);
            this.Controls.Add(this.stopButton);
            this.Controls.Add(this.updatePositionCheckBox);
            this.Controls.Add(this.trackBar1);
            this.Controls.Add(this.graph5);
            this.Controls.Add(this.graph4);
            this.Controls.Add(this.graph3);
            this.Controls.Add(this.graph2);
            this.Controls.Add(this.graph1);
            this.Controls.Add(this.mapView1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.getReflectorsButton);
            this.Controls.Add(this.comSelectTextBox);
            this.Controls.Add(this.manuellStyrningTextbox);
            this.Controls.Add(this.maxProfileButton);
            this.Controls.Add(this.avaktiveraPositingingButton);
            this.Controls.Add(this.activatePositioningButton);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.skickaManuelltKnapp);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.skickaManuelltInput);
            this.Controls.Add(this.textBox_sent);
            this.Controls.Add(this.textBox_received);
            this.Name = "Form1";
            this.Text = "Form1";
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBox_received;
        private System.Windows.Forms.TextBox textBox_sent;
        private System.Windows.Forms.TextBox skickaManuelltInput;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button skickaManuelltKnapp;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private TrackbarWithValue motor2_track;
        private TrackbarWithValue motor1_track;
        private System.Windows.Forms.Button activatePositioningButton;
        private System.Windows.Forms.Button avaktiveraPositingingButton;
        private System.Windows.Forms.Button maxProfileButton;
        private System.Windows.Forms.TextBox manuellStyrningTextbox;
        private System.Windows.Forms.Button openSerialButton;
        private System.Windows.Forms.TextBox comSelectTextBox;
        private TrackbarWithValue motorProcentTrackBar;
        private System.Windows.Forms.Button getReflectorsButton;
        private System.Windows.Forms.GroupBox groupBox3;
        private TrackbarWithValue motorRightPercentTrackbar;
        private MapView mapView1;
        private Graph graph5;
        private Graph graph1;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.CheckBox updatePositionCheckBox;
        private System.Windows.Forms.Button stopButton;
        private Graph graph2;
        private Graph graph3;
        private Graph graph4;
        private TrackbarWithValue kpRotTrack;
        private TrackbarWithValue kIRotTrack;
        private TrackbarWithValue kpFramTrack;
        private TrackbarWithValue kiFramTrack;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private TrackbarWithValue antalMedelRotRegulatorTrack;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button armControlButton;
    }
}
