namespace EVTEVO.Wpf.Controls
{
    /// <summary>
    /// How a meter is drawn: along its width, along its height, or as a circle.
    /// </summary>
    public enum MeterOrientation
    {
        Horizontal,
        Vertical,
        Circular
    }
}
