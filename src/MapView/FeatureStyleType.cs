namespace LANNOLOR.Welrilio.MapView.Interface.Constants
{
    /// <summary>
    /// Feature type of a map layer.
    /// </summary>
    public enum FeatureStyleType
    {
        /// <summary>Not a known network layer.</summary>
        Unknown,
        /// <summary>Point features.</summary>
        Points,
        /// <summary>Polyline features.</summary>
        Polylines,
        /// <summary>Polygon features.</summary>
        Polygon
    }
}
