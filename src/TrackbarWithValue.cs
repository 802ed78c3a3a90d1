/*
 * Wraps a TrackBar that fills the control, with a 32-pixel label docked right that mirrors its
 * value. Minimum, Maximum and Value pass straight through to the inner TrackBar. Setting Value
 * from code updates the label through ValueChanged but raises no Scroll.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SerialKommunikationAgv
{
    /// <summary>
    /// A TrackBar with a label showing its value. Scroll is raised only when the user moves the
    /// slider, with this control as sender.
    /// </summary>
    public class TrackbarWithValue : UserControl
    {
        TrackBar trackBar = new TrackBar();
        Label värde = new Label();

        public new event EventHandler Scroll;

        public TrackbarWithValue()
        {
            trackBar.AutoSize = false;
            trackBar.TickStyle = TickStyle.None;
            trackBar.Dock = DockStyle.Fill;
            trackBar.ValueChanged += (sender, e) => värde.Text = trackBar.Value.ToString();
            // Forwarding with this control as sender lets handlers cast the sender to
            // TrackbarWithValue instead of to the hidden inner TrackBar.
            trackBar.Scroll += (sender, e) =>
            {
                if (Scroll != null)
                    Scroll(this, e);
            };
            värde.Dock = DockStyle.Right;
            värde.Width = 32;
            värde.TextAlign = ContentAlignment.MiddleLeft;
            // ValueChanged fires only on a change, so the label needs its starting text set here.
            värde.Text = trackBar.Value.ToString();

            Controls.Add(trackBar);
            Controls.Add(värde);
            Size = new Size(148, 40);
        }

        public int Minimum
        {
            get { return trackBar.Minimum; }
            set { trackBar.Minimum = value; }
        }

        public int Maximum
        {
            get { return trackBar.Maximum; }
            set { trackBar.Maximum = value; }
        }

        public int Value
        {
            get { return trackBar.Value; }
            set { trackBar.Value = value; }
        }
    }
}
