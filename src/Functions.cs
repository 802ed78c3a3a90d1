/*
 * Delegate types; MapView raises PointEvent with the clicked world-space point.
 */
namespace SerialKommunikationAgv
{
    public delegate void ServosMovedDlg(object sender, float v0rad, float v1rad, float v2rad, float v3rad);
    public delegate void PointEvent(Vector2 p);
}
