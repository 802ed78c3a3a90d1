/*
 * Renders a two-segment arm in 3D beside a 2D drawing surface, and solves the arm's angles for a
 * target on a movable wall. In the left picture box the pointer sets a target (y, z); x equals the
 * wall position while the left button is held and lies 30 units short of it otherwise. Calculate
 * then nudges v2, v1 and v3 over three passes, and ServosMoved receives 0, V1, v2 and v3. Left
 * drags also build strokes of (z, y) points drawn in the right box, a right click clears them, and
 * a 20 ms timer repaints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Raxxla.DayBreak.Core.Math;

namespace SerialKommunikationAgv
{
    public class ArmControl3d : UserControl
    {
        ServosMovedDlg servosMoved;

        public event ServosMovedDlg ServosMoved
        {
            add { servosMoved += value; }
            remove { servosMoved -= value; }
        }

        /// <summary>
        /// Exposes π − v1; e.g. stored v1 = 2 reads as about 1.14, and the setter applies the same
        /// flip.
        /// </summary>
        public float V1
        {
            get
            {
                return (float)Math.PI - v1;
            }
            set
            {
                v1 = (float)Math.PI - value;
            }
        }

        /// <summary>
        /// Passed as radians to RotateY for every projected vertex.
        /// </summary>
        float rot = 650;
        public float v3 = 0.5f;
        public float v2 = 2f;
        /// <summary>
        /// Bend of the second segment from the first, as drawn: 0 keeps it in line, π folds it
        /// back.
        /// </summary>
        private float v1 = 2;

        float l1 = 240, l2 = 240;

        /// <summary>
        /// Target read by Calculate; the wheel moves wallX, the wall plane, 10 units per notch of
        /// 120.
        /// </summary>
        float wallX = 200, x = 200, y = 200, z = -200;

        /// <summary>
        /// cam is rebuilt on every paint of the left box, so the constructor value lasts only until
        /// the first paint.
        /// </summary>
        Matrix4 projection, cam;

        List<List<PointF>> lines = new List<List<PointF>>();

        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private IContainer components = null;

        public ArmControl3d()
        {
            InitializeComponent();

            projection = ProjectionMatrix((float)Math.PI / 2);
            cam = TranslateMatrix(0, 2, -5);

            Timer t = new Timer();
            t.Interval = 20;
            t.Tick += new EventHandler(t_Tick);
            t.Start();
            Disposed += (sender, e) => t.Dispose();

            pictureBox1.MouseMove += new MouseEventHandler(pictureBox1_MouseMove);
            pictureBox1.MouseDown += new MouseEventHandler(pictureBox1_MouseDown);
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            wallX += 10 * e.Delta / 120;
        }
        /// <summary>
        /// Only clicks on the control's own surface arrive here; clicks on the picture boxes go to
        /// their handlers.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            v3 = 0.5f;
            v2 = 1;
            v1 = 2;
        }

        void t_Tick(object sender, EventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// Each vertex is turned by rot about Y, moved into camera space by cam's inverse,
        /// projected, then divided by w; the resulting x and y are points under the box's Graphics
        /// transform.
        /// </summary>
        void DrawPolygon(Graphics g, Brush b, params Vector4[] v)
        {
            Matrix4 invCam = cam.Inverse();
            PointF[] pts = new PointF[v.Length];
            for (int i = 0; i < v.Length; i++)
            {
                Vector4 tmp = NormalizeW(projection * invCam * RotateY(rot) * v[i]);
                pts[i] = new PointF(tmp.x, tmp.y);
            }
            g.FillPolygon(b, pts);
        }

        /// <summary>
        /// Reads the target from x, y and z, so those fields must be set before each call.
        /// </summary>
        private void Calculate()
        {
            double err = 0.15;
            float rate = 1f;

            int j = 0;
            while (j < 3)
            {
                double dv2 =
                    -(Csc(v1) * (l2 + l2 * Cos(v1) + Cos(v2 - v1) * (-x * Cos(v3) + z * Sin(v3)) - y * Sin(v2 - v1)) / l2);
                // Accepts v2 only inside (20°+0.15, 120°−0.15) rad, about (0.50, 1.94); otherwise
                // the step is skipped this pass.
                if (v2 - dv2 < (120.0/180.0)*Math.PI - err && v2 - dv2 > (20.0/180.0)*Math.PI + err)
                    v2 -= (float)dv2*rate;

                double dv1 = (-Cos(v2) * (y + Cot(v1 / 2) * (-x * Cos(v3) + z * Sin(v3))) +
                                                            (x * Cos(v3) - z * Sin(v3)) * Sin(v2) +
                                                            Cot(v1 / 2) * (-2 * l2 + y * Sin(v2))) / l2;
                // Keeps v1 off 0 and π, where Csc(v1) and Cot(v1/2) grow without bound.
                if (v1 - dv1 < Math.PI - err && v1 - dv1 > 0 + err)
                    v1 -= (float)dv1*rate;
                
                    // v3 has no range limit; the numerator is zero once the target lies in the
                    // vertical plane RotateY(v3) turns the arm into.
                    double dv3 =
                        (z * Cos(v3) + x * Sin(v3)) / (l2 * (Cos(v2) + Cos(v2 - v1)));
                    v3 -= (float)dv3*rate;
                j++;
            }
            
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The point added is the previous target, because y and z are updated below.
                if (lines.Count > 0)
                    lines[lines.Count - 1].Add(new PointF(z, y));
                x = wallX;
            }
            else
            {
                x = wallX - 30;
            }
            // For the 332 × 327 box, pointer (166, 100) gives z = 0 and y = 327 − 200 + 50 = 177;
            // Width / 2 is integer division.
            y = pictureBox1.Height - (e.Y*2) + 50;
            z = e.X - pictureBox1.Width / 2;
            Calculate();
            if(servosMoved != null)
                servosMoved(this, 0, V1, v2, v3);
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                x = wallX;
                // Starts a new stroke that later moves with the left button held will fill.
                lines.Add(new List<PointF>());
                Calculate();
                
                if (servosMoved != null)
                    servosMoved(this, 0, V1, v2, v3);
            }
            else if (e.Button == MouseButtons.Right)
            {
                lines.Clear();
            }
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.White);
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Matrix m = new Matrix();
            // Translate then Scale prepend, so points are flipped first: origin at the box centre,
            // y up.
            m.Translate(pictureBox1.Width / 2, pictureBox1.Height - pictureBox1.Height / 2);
            m.Scale(1, -1);
            g.Transform = m;

            cam = TranslateMatrix(20, 400, 200) * RotateX(1) * RotateY(0) * RotateZ(0);

            Vector4 v = new Vector4(600, -1, 600, 1);
            DrawPolygon(g, Brushes.Red, v, 
                RotateY(1.57f)*v,
                RotateY(3.14f)*v,
                RotateY(4.71f)*v);

            Vector4 wall = new Vector4(wallX, 300, 300, 1);
            DrawPolygon(g, Brushes.Yellow, 
                wall,
                RotateX(1.57f) * wall,
                RotateX(3.14f) * wall,
                RotateX(4.71f) * wall);

            // Marker sits on the wall at (y, z) even when the target x is 30 units short of it.
            Vector4 marker = new Vector4(0, 10, 10, 1);
            Matrix4 m2 = TranslateMatrix(wallX, y, z);
            DrawPolygon(g, Brushes.YellowGreen,
                m2*marker,
                m2*RotateX(1.57f) * marker,
                m2*RotateX(3.14f) * marker,
                m2*RotateX(4.71f) * marker);

            float w = 300, h = 400;
            Vector4 v4 = new Vector4(0, 0, -w / 2, 1), 
                v5 = new Vector4(-h, 0, -w / 2, 1), 
                v6 = new Vector4(-h, 0, w / 2, 1), 
                v7 = new Vector4(0, 0, w / 2, 1);
            DrawPolygon(g, 
                Brushes.Gray, v4, v5, v6, v7);

            // v8 is the elbow; v9 is the tip, reached by moving l2 along the first segment and
            // turning by −v1.
            Vector4 v8 = RotateY(v3) * RotateZ(v2) * new Vector4(l1, 0, 0, 1);
            Vector4 v9 = RotateY(v3) * RotateZ(v2) * TranslateMatrix(l2, 0, 0) * RotateZ(-v1) * new Vector4(l1, 0, 0, 1);
            DrawPolygon(g, Brushes.Blue,
                new Vector4(0, 0, 0, 1), new Vector4(20, 20, 0, 1), v8, v8 + new Vector4(0, 20, 0, 0));
            DrawPolygon(g, Brushes.Blue,
                v8, v8 + new Vector4(0, 20, 0, 0), v9, v9 + new Vector4(0, 40, 0, 0));

            g.Transform = new Matrix();
            Font font = new Font("verdana", 10);
            g.DrawString("v3: " + (v3 * 180 / Math.PI).ToString("0.000"), font, Brushes.Black, 20, 20);
            g.DrawString("v2: " + (v2 * 180 / Math.PI).ToString("0.000"), font, Brushes.Black, 20, 30);
            g.DrawString("v1: " + (v1 * 180 / Math.PI).ToString("0.000"), font, Brushes.Black, 20, 40);
            g.DrawString("x,y,z: " + v9.x.ToString("0.") + " " + v9.y.ToString("0.") + " " + v9.z.ToString("0."), 
                font, Brushes.Black, 200, 40);
            font.Dispose();
        }

        Matrix4 ProjectionMatrix(float fov)
        {
            // Halves fov and converts degrees to radians; with π/2 passed, Ax ≈ 72.95 and m32 ≈
            // −0.0137.
            float Ax = 1 / (float)Math.Tan(fov / 2 * Math.PI / 180);
            Matrix4 m = Matrix4.Identity;
            m.m32 = -1 / Ax;
            return m;
        }

        Matrix4 TranslateMatrix(float x, float y, float z)
        {
            Matrix4 m = Matrix4.Identity;
            m.m03 = x;
            m.m13 = y;
            m.m23 = z;
            return m;
        }

        Matrix4 RotateZ(float r)
        {
            Matrix4 m = Matrix4.Identity;
            m.m00 = (float)Math.Cos(r);
            m.m01 = (float)(-Math.Sin(r));
            m.m10 = (float)Math.Sin(r);
            m.m11 = (float)Math.Cos(r);
            return m;
        }
        Matrix4 RotateY(float r)
        {
            Matrix4 m = Matrix4.Identity;
            m.m00 = (float)Math.Cos(r);
            m.m02 = (float)Math.Sin(r);
            m.m20 = (float)(-Math.Sin(r));
            m.m22 = (float)Math.Cos(r);
            return m;
        }
        Matrix4 RotateX(float r)
        {
            Matrix4 m = Matrix4.Identity;
            m.m11 = (float)Math.Cos(r);
            m.m12 = (float)Math.Sin(r);
            m.m21 = (float)(-Math.Sin(r));
            m.m22 = (float)Math.Cos(r);
            return m;
        }

        /// <summary>
        /// Scales all four components by 1/w, so w becomes 1.
        /// </summary>
        Vector4 NormalizeW(Vector4 v)
        {
            return v * (1 / v.w);
        }

        double Sin(double v){ return Math.Sin(v); }
        double Cos(double v){ return Math.Cos(v); }
        double Cot(double v){ return 1 / Math.Tan(v); }
        double Csc(double v) { return 1 / Sin(v); }

        private void pictureBox2_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.White);
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Matrix m = new Matrix();
            // Origin 150 px right and 300 px down with y up, so a stroke point (z, y) plots z
            // rightward and y upward.
            m.Translate(150, 300);
            m.Scale(1, -1);
            g.Transform = m;

            Pen p = new Pen(Brushes.Black, 4);
            foreach(List<PointF> l in lines)
            {
                // DrawLines needs two points, so shorter strokes are skipped.
                if (l.Count>1)
                    g.DrawLines(p, l.ToArray());
            }
            p.Dispose();

            // Red dot at the current target.
            g.FillEllipse(Brushes.Red, z - 3, y-3, 6, 6);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(332, 327);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new PaintEventHandler(this.pictureBox1_Paint);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new Point(342, 8);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(358, 319);
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Paint += new PaintEventHandler(this.pictureBox2_Paint);
            // 
            // ArmControl3d
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Name = "ArmControl3d";
            this.Size = new Size(727, 348);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
