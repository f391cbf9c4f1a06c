/// <summary>
/// Line drawer LinkBase keeps a field of; the link is drawn by its spline instead.
/// </summary>
public class GUILineRenderer
{
}
