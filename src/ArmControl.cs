/*
 * Draws a planar three-segment arm and solves its first two joint angles for a target dragged with
 * the mouse. A 15 ms timer repaints continuously. During a left-button drag, OnMouseMove maps the
 * pointer into model coordinates, Calculate refines v2 and v1 starting from their current values
 * and derives v0, and ServosMoved subscribers receive v0 to v3. OnPaint applies the inverse
 * mapping to draw the arm.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SerialKommunikationAgv
{
    public class ArmControl : UserControl
    {
        ServosMovedDlg servosMoved;
        /// <summary>
        /// Subscriptions go to the private delegate, which OnMouseMove null-checks and invokes
        /// directly.
        /// </summary>
        public event ServosMovedDlg ServosMoved
        {
            add { servosMoved += value; }
            remove { servosMoved -= value; }
        }

        private IContainer components = null;

        /// <summary>
        /// Model units to pixels; OnLoad replaces it.
        /// </summary>
        float scale = 0.3f;

        float l1 = 200, l2 = 150, l3 = 70;

        /// <summary>
        /// Joint angles in radians; v3 is never changed here but is still passed with every
        /// ServosMoved call.
        /// </summary>
        public float v3 = 0, v2 = 0, v1 = 1, v0 = 2;

        float speed = 3;
        /// <summary>
        /// Model origin sits at pixel (offsetX*scale, offsetY*scale), e.g. (90, 150) at scale 0.3.
        /// </summary>
        float offsetX, offsetY;

        float y = 200;

        public ArmControl()
        {
            InitializeComponent();
            offsetX = 300;
            offsetY = 500;
            DoubleBuffered = true;

            Timer t = new Timer();
            t.Interval = 15;
            t.Tick += new EventHandler(t_Tick);
            t.Start();
            Disposed += (sender, e) => t.Dispose();
        }

        void t_Tick(object sender, EventArgs e)
        {
            this.Refresh();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Example: Height 700 gives 700 / 350 / 2 = 1, so the reach circle of radius 350
            // exactly fills the height.
            scale = Height / (l1 + l2) / 2;
        }



        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            float x, y;
            if (MouseButtons == MouseButtons.Left)
            {
                // Undoes the OnPaint transform: e.X = 150 at scale 0.3 gives 500 − 300 = 200; y is
                // negated because screen y grows downward.
                x = e.X / scale - offsetX;
                y = -(e.Y / scale - offsetY); 

                Calculate( x, y);
                if (servosMoved != null)
                    servosMoved(this, v0, v1, v2, v3 );
            }
            Refresh();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Right)
            {
                // v2 becomes about 1.97 rad and v1 1 rad, which serve as the next starting guess.
                v2 = (float)(Math.PI / 2 + 0.4);
                v1 = 1;
            }
        }
     
        void Calculate(float x, float y)
        {
            // Targets farther away than the full reach l1+l2 are pulled onto its circle.
            float max = l1 + l2;
            float s = (float)Math.Sqrt(x * x + y * y);
            if (s > max)
            {
                x = (x / s) * max;
                y = (y / s) * max;
            }

            double tmpV2 = v2;
            double tmpV1 = v1;

            int c = 0;
            // Fixed 30 passes with no convergence test; each pass updates v2, then v1 using the
            // new v2.
            while (c < 30)
            {
                double dV2 = (l1*1/Math.Tan(tmpV1) + (-1/Sin(tmpV1))*(l2 + x*Cos(tmpV1+tmpV2)+y*Sin(tmpV1+tmpV2)))/l1;
                // A step that would leave v2 outside (0, π) is dropped for this pass, not clamped.
                if (tmpV2 - dV2 > 0 && tmpV2 - dV2 < Math.PI)
                    tmpV2 -= dV2;
                // The degree round trip takes the remainder by π; C# % keeps the sign, so a
                // negative angle stays negative.
                tmpV2 = (tmpV2 / Math.PI) * 180;
                tmpV2 %= 180;
                tmpV2 = (tmpV2 / 180) * Math.PI;


                double dV1 = ((1 / Sin(tmpV1) )*(l2*l2+l1*l1-2*l2*l1*Cos(tmpV1) - l1*x*Cos(tmpV2) +  l2*x*Cos(tmpV1+tmpV2) - l1*y*Sin(tmpV2) + l2*y*Sin(tmpV1 + tmpV2)))/ (l2*l1);
                // Keeps v1 0.15 rad away from 0 and π, where the 1/sin(v1) factors in both steps
                // grow without bound.
                if (tmpV1 - dV1 > 0.15 && tmpV1 - dV1 < Math.PI - 0.15)
                    tmpV1 -= dV1;

                tmpV1 = (tmpV1 / Math.PI) * 180;
                // Remainder by 2π here, unlike π for v2.
                tmpV1 %= 360;
                tmpV1 = (tmpV1 / 180) * Math.PI;

                c++;
            }

            v2 = (float)tmpV2;
            v1 = (float)tmpV1;

            // Makes the third segment's absolute angle v2+v1+v0 a multiple of π, so it lies along
            // the x axis; v2 = 1.6, v1 = 1.0 gives v0 = −2.6 and direction 0.
            v0 = (float)((-v2 - v1) / Math.PI * 180 % 180) / 180 * (float)Math.PI;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(Color.White);
            // Operations prepend, so a model point is shifted, scaled, then flipped: pixel =
            // (scale·(x+offsetX), scale·(offsetY−y)).
            Matrix m = new Matrix();
            m.Scale(1, -1);
            m.Scale(scale, scale);
            m.Translate(offsetX, -offsetY);
            g.Transform = m;

            g.DrawEllipse(Pens.Red, -(l1 + l2), -(l1 + l2), 2*(l1+l2), 2*(l1+l2));

            // The first segment points at v2, the second at v2+v1−π so v1 is the inner angle
            // between them, the third at v2+v1+v0.
            float x1 = l1 * (float)Math.Cos(v2), y1 = l1 * (float)Math.Sin(v2);
            float x2 = x1 + l2 * (float)Math.Cos(v2 + v1 - Math.PI), y2 = y1 + l2*(float)Math.Sin(v2+v1-Math.PI);
            float x3 = x2 + l3 * (float)Math.Cos(v2 + v1 + v0), y3 = y2 + l3 * (float)Math.Sin(v2 + v1 + v0);
            
            g.DrawLine(Pens.Black, 0, 0, x1, y1);
            g.DrawLine(Pens.Black, x1, y1, x2, y2);
            g.DrawLine(Pens.Black, x2, y2, x3, y3);

            float c = 20;
            g.DrawPie(Pens.Blue, -c, -c, c * 2, c * 2, 0, v2 / (float)Math.PI * 180);
            g.DrawPie(Pens.Blue, x1 - c, y1 - c, c * 2, c * 2, -90-(90 - v2 / (float)Math.PI * 180), v1 / (float)Math.PI * 180);
            g.DrawPie(Pens.Blue, x2 - c, y2 - c, c * 2, c * 2, (v2+v1) / (float)Math.PI * 180, v0 / (float)Math.PI * 180);

            // Text is drawn in plain pixel coordinates.
            g.Transform = new Matrix();

            Font font = new Font("verdana", 10);
            g.DrawString((v0 / Math.PI * 180).ToString("0.000"), font, Brushes.Black, 20, 20);
            g.DrawString((v1 / Math.PI * 180).ToString("0.000"), font, Brushes.Black, 20, 30);
            g.DrawString((v2 / Math.PI * 180).ToString("0.000"), font, Brushes.Black, 20, 40);
            font.Dispose();
        }

        double Sin(double v){ return Math.Sin(v); }
        double Cos(double v){ return Math.Cos(v); }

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
            this.SuspendLayout();
            // 
            // ArmControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "ArmControl";
            this.Size = new Size(279, 236);
            this.ResumeLayout(false);
        }
    }
}
