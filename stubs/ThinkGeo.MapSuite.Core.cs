// Stand-in for ThinkGeo.MapSuite.Core, the map engine the symbology is drawn with.
// Only the enum members the module names are here; other values are kept as the file's integers.
namespace ThinkGeo.MapSuite.Core
{
    /// <summary>
    /// Dash style of a line.
    /// </summary>
    public enum LineDashStyle
    {
        /// <summary>Solid line.</summary>
        Solid = 0
    }

    /// <summary>
    /// Symbol shape of a point.
    /// </summary>
    public enum PointSymbolType
    {
        /// <summary>Circle.</summary>
        Circle = 0
    }
}
