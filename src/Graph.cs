using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SerialKommunikationAgv
{
    /// <summary>
    /// Line graph of named series over the last ten seconds, or over the ten seconds up to the time
    /// given to ShowTheTime. AddData may be called from any thread; the graph repaints on its own
    /// timer.
    /// </summary>
    public class Graph : UserControl
    {
        public float min = -200, max = 200;

        const double spannSekunder = 10;

        Dictionary<string, List<KeyValuePair<DateTime, float>>> serier = new Dictionary<string, List<KeyValuePair<DateTime, float>>>();
        DateTime? visaTid = null;

        static readonly Color[] färger = { Color.Red, Color.Blue, Color.Green, Color.Orange, Color.Purple };

        public Graph()
        {
            DoubleBuffered = true;

            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += (sender, e) => Invalidate();
            t.Start();
        }

        public void AddData(string name, float value)
        {
            lock (serier)
            {
                if (!serier.ContainsKey(name))
                    serier[name] = new List<KeyValuePair<DateTime, float>>();
                serier[name].Add(new KeyValuePair<DateTime, float>(DateTime.Now, value));
            }
        }

        public void Reset()
        {
            lock (serier)
            {
                serier.Clear();
                visaTid = null;
            }
        }

        public void ShowTheTime(DateTime t)
        {
            visaTid = t;
        }

        /// <summary>
        /// Each series' points in the shown span: x is seconds before the span's end, y the value.
        /// </summary>
        internal List<KeyValuePair<string, PointF[]>> VisadData()
        {
            DateTime slut = visaTid ?? DateTime.Now;
            lock (serier)
            {
                return serier.Select(s => new KeyValuePair<string, PointF[]>(s.Key, s.Value
                    .Where(d => d.Key <= slut && (slut - d.Key).TotalSeconds <= spannSekunder)
                    .Select(d => new PointF((float)(slut - d.Key).TotalSeconds, d.Value)).ToArray())).ToList();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.White);

            Func<float, float> skärmY = v => Height - (v - min) / (max - min) * Height;
            if (min < 0 && max > 0)
                g.DrawLine(Pens.Gray, 0, skärmY(0), Width, skärmY(0));

            int i = 0;
            foreach (var serie in VisadData())
            {
                Color färg = färger[i % färger.Length];
                PointF[] punkter = serie.Value.Select(p => new PointF(Width - p.X / (float)spannSekunder * Width, skärmY(p.Y))).ToArray();
                if (punkter.Length > 1)
                    g.DrawLines(new Pen(färg), punkter);
                g.DrawString(serie.Key, Font, new SolidBrush(färg), 2, 2 + i * Font.Height);
                i++;
            }
        }
    }
}
