using System.Threading;

namespace SerialKommunikationAgv
{
    abstract class AgvController
    {
        public delegate void TextEvent(string s);
        public event TextEvent WriteStuff;

        protected AgvModel agv;

        /// <summary>
        /// The UI thread's context where the controller is created (Form1's constructor), so text
        /// from the serial port's reading thread reaches the form on its own thread.
        /// </summary>
        SynchronizationContext ui = SynchronizationContext.Current;

        public AgvController(AgvModel am)
        {
            agv = am;
        }

        protected void PrintText(string s)
        {
            Raise(WriteStuff, s);
        }

        protected void Raise(TextEvent e, string s)
        {
            if (e == null)
                return;
            if (ui != null)
                ui.Post(o => e(s), null);
            else
                e(s);
        }

        public abstract void Gasa(float l, float r);

        public abstract void NavigateToPoint(Vector2 p);
    }
}
