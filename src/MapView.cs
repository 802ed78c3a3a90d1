/*
 * Map control that draws a grid, fixed reflector markers, a recorded track, a target point and the
 * AGV outline in world coordinates. World points reach the screen as (world + offset) * scale, and
 * the negative y scale makes world y grow upward. UpdateAndSaveFrame samples the attached agv into
 * two parallel lists, and ShowFrame redisplays any stored sample. A click sets the target and
 * raises NewPointToNavigateTo, and the wheel zooms about the cursor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.Drawing.Drawing2D;

namespace SerialKommunikationAgv
{
	public partial class MapView : UserControl
	{
		public event PointEvent NewPointToNavigateTo;

		/// <summary>
		/// With these defaults, world (0, 0) lands at screen (225, 150): (0 + 4500) * 0.05 and (0 -
		/// 3000) * -0.05.
		/// </summary>
		Vector2 scale = new Vector2(0.05f, -0.05f);
		Vector2 offset  = new Vector2(4500f, -3000f);

		class AgvSimFrame
		{
			public Vector2 pos;
			public float rot;
			public DateTime time;
		}

		List<AgvSimFrame> previousframes = new List<AgvSimFrame>();

		/// <summary>
		/// Stays the same length as previousframes, since both grow in UpdateAndSaveFrame and clear
		/// in Reset, so GetNrOfFrames also counts the replayable frames.
		/// </summary>
		List<PointF> previous = new List<PointF>();
		Vector2 regleraTill = null;

		AgvSimFrame showFrame = null;

		public AgvModel agv = null;

		List<Vector2> reflectors = new List<Vector2>();

        public MapView()
		{
			InitializeComponent();

			this.DoubleBuffered = true;

			reflectors.Add(new Vector2(2423, -883));
			reflectors.Add(new Vector2(697, -2294));
			reflectors.Add(new Vector2(-1020, -2927));
			reflectors.Add(new Vector2(-1645, -1904));
			reflectors.Add(new Vector2(-1783, -100));
			reflectors.Add(new Vector2(-1839, 443));
			reflectors.Add(new Vector2(-1787, 1660));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
			Vector2 oldS = new Vector2(scale.x, scale.y);
            // A wheel delta of 120 multiplies the scale by 1.1; scale.x is then held at 0.01 or
            // more, and scale.y at -0.01 or less.
            scale *= (1f + e.Delta / 1200f);
            scale.x = Math.Max(scale.x, 0.01f);
			scale.y = Math.Min(scale.y, -0.01f);

			// Shifts the offset so the world point under the cursor, e.X / scale.x - offset.x, is
			// the same before and after the zoom.
			offset.x += e.X / scale.x - e.X / oldS.x;
			offset.y += e.Y / scale.y - e.Y / oldS.y;
			Refresh();
        }

        internal void UpdateAndSaveFrame()
        {
            if (agv != null)
            {
				showFrame = new AgvSimFrame();
				showFrame.pos = agv.position;
				showFrame.rot = agv.rotation;
				showFrame.time = DateTime.Now;
                previousframes.Add(showFrame);
                previous.Add(new PointF(agv.position.x, agv.position.y));
				Refresh();
			}
		}

		public int GetNrOfFrames()
		{
			return previous.Count;
		}

		public void ShowFrame(int id)
		{
			if (id >= previousframes.Count || id < 0)
				return;
			showFrame = previousframes[id];
			Refresh();
		}

		public DateTime GetViewTime()
		{
			// Needs a shown frame; showFrame is null before the first sample and after Reset.
			return showFrame.time;
		}

        internal void Reset()
        {
			showFrame = null;
			previousframes.Clear();
			previous.Clear();
        }

        private void MapView_Paint(object sender, PaintEventArgs e)
        {
			Graphics gr = e.Graphics;

			gr.SmoothingMode = SmoothingMode.AntiAlias;

			gr.Clear(Color.White);

			// GDI+ prepends by default, so points are translated by offset first and then scaled,
			// which is the mapping ScreenToWorld inverts.
			Matrix m = new Matrix();
			m.Scale(scale.x, scale.y);
			m.Translate(offset.x, offset.y);
			gr.Transform = m;
			m.Dispose();

			
			if (regleraTill != null)
				gr.FillEllipse(Brushes.Red, regleraTill.x - 30, regleraTill.y - 30, 60, 60);


			if (previous.Count > 2)
				gr.DrawLines(Pens.Black, previous.ToArray());


			for (int x = -5000; x < 5000; x += 1000)
				gr.DrawLine(Pens.LightGray, x, -5000, x, 5000);

			for (int y = -5000; y < 5000; y += 1000)
				gr.DrawLine(Pens.LightGray, -5000, y, 5000, y);


			if (showFrame != null)
			{

				if (regleraTill != null)
					gr.DrawLine(Pens.Blue, showFrame.pos.x, showFrame.pos.y, regleraTill.x, regleraTill.y);

				// Scales the unit outline to 800 by 800 world units, rotates it by rot read as
				// radians, then moves it to the frame position.
				Matrix3 agvMatris = Matrix3.Translate(showFrame.pos.x, showFrame.pos.y) * Matrix3.Rotate(showFrame.rot) * Matrix3.Scale(400, 400);

				Matrix agvM = agvMatris.GetGdiMatrix();
			

				PointF[] points = new PointF[] { new PointF(-1, -1), new PointF(-1, 1), new PointF(1, 1), new PointF(1, -1), new PointF(-1, -1), new PointF(-1, 0), new PointF(1, 0) };

				agvM.TransformPoints(points);
				agvM.Dispose();

				gr.DrawPolygon(Pens.Black, points);


			}

			foreach (Vector2 p in reflectors)
			{
				gr.FillEllipse(Brushes.Blue, p.x - 25, p.y - 25, 50, 50);
			}

			Pen arr = new Pen(Brushes.Black, 20);
			arr.EndCap = LineCap.ArrowAnchor;
			gr.DrawLine(arr, 0, 0, 100, 0);
			gr.DrawLine(arr, 0, 0, 0, 100);
			arr.Dispose();

		}

		public Vector2 ScreenToWorld(int x, int y)
		{
			return new Vector2(x / scale.x - offset.x, y / scale.y - offset.y);
		}

        private void MapView_MouseClick(object sender, MouseEventArgs e)
        {
			Vector2 v = ScreenToWorld(e.X, e.Y);

			regleraTill = v;

			// The new target is drawn only at the next repaint, since this handler does not call
			// Refresh.
			if (NewPointToNavigateTo != null)
				NewPointToNavigateTo(v);
        }
    }
}
