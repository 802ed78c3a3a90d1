/*
 * Tests that Matrix3 products apply their rightmost factor first and match the GDI+ matrix, and
 * that Vector2 cross product and normalization give expected values.
 */
using System;
using System.Drawing;
using Xunit;

namespace SerialKommunikationAgv.Tests
{
    public class MatteTester
    {
        [Fact]
        public void Matrix3_OrdningPunktMotVektorOchGdiMatris()
        {
            Matrix3 m = Matrix3.Translate(100, 50) * Matrix3.Rotate((float)Math.PI / 2) * Matrix3.Scale(2, 3);
            Vector2 p = m.TransformPoint(new Vector2(1, 1));
            // Scale first: (2, 3); turned counter-clockwise: (-3, 2); then moved.
            Assert.Equal(97, p.x, 4);
            Assert.Equal(52, p.y, 4);
            // Vectors skip the translation, leaving (-3, 2).
            Vector2 v = m.TransformVector(new Vector2(1, 1));
            Assert.Equal(-3, v.x, 4);
            Assert.Equal(2, v.y, 4);

            // The GDI+ matrix must map the same point to (97, 52) as well.
            PointF[] gdi = { new PointF(1, 1) };
            m.GetGdiMatrix().TransformPoints(gdi);
            Assert.Equal(p.x, gdi[0].X, 3);
            Assert.Equal(p.y, gdi[0].Y, 3);
        }

        [Fact]
        public void Vector2_KryssÄrPositivtMoturs_NormeradHarLängdEtt()
        {
            // Counter-clockwise order gives +1; swapping the operands flips the sign.
            Assert.Equal(1, new Vector2(1, 0).Cross(new Vector2(0, 1)));
            Assert.Equal(-1, new Vector2(0, 1).Cross(new Vector2(1, 0)));
            // (3, -4) has length 5, so normalizing gives (0.6, -0.8).
            Assert.Equal(1, new Vector2(3, -4).GetNormalized().Length(), 5);
            Assert.Equal(-0.8f, new Vector2(3, -4).GetNormalized().y, 5);
        }
    }
}
