/*
 * Holds a fixed 400 by 400 size plus a mutable position, starting at (150, 150), and rotation.
 */
namespace SerialKommunikationAgv
{
    public class AgvModel
    {
        public readonly float längd = 400;
        public readonly float bredd = 400;

        public Vector2 position = new Vector2(150, 150);
        public float rotation = 0;
    }
}
