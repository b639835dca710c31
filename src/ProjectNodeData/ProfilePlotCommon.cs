using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;

namespace LANNOLOR.Welrilio.ProjectNodeData.ProfilePlotCommon
{
    /// <summary>
    /// The list of profile plots.
    /// </summary>
    public class ProfilePlotRootData : IListProjectData
    {
        /// <summary>Gets or sets the number of plots.</summary>
        public int SubnodeCount { get; set; }
    }

    /// <summary>
    /// One profile plot.
    /// </summary>
    public class ProfilePlotData : IProjectData
    {
        /// <summary>Gets or sets the title.</summary>
        public PlotText Title { get; set; } = new PlotText();

        /// <summary>Gets or sets the title's alignment.</summary>
        public StringAlignment TitleAlignment { get; set; } = StringAlignment.Center;

        /// <summary>Gets or sets the subtitle.</summary>
        public PlotText SubTitle { get; set; } = new PlotText();

        /// <summary>Gets or sets the subtitle's alignment.</summary>
        public StringAlignment SubTitleAlignment { get; set; }

        /// <summary>Gets or sets what the subtitle shows.</summary>
        public string SubTitleData { get; set; }

        /// <summary>Gets or sets whether the legend is shown.</summary>
        public bool ShowLegend { get; set; }

        /// <summary>Gets or sets whether x-axis titles are shown.</summary>
        public bool ShowXAxisTitles { get; set; }

        /// <summary>Gets or sets whether x-axis text is shown.</summary>
        public bool ShowXAxisText { get; set; }

        /// <summary>Gets or sets the plot mode.</summary>
        public string Mode { get; set; }

        /// <summary>Gets or sets whether the node axis is shown.</summary>
        public bool ShowNodeAxis { get; set; }

        /// <summary>Gets or sets whether node labels are shown.</summary>
        public bool ShowNodeLabel { get; set; }

        /// <summary>Gets or sets what node labels show.</summary>
        public string NodeLabel { get; set; }

        /// <summary>Gets or sets whether critical levels are shown.</summary>
        public bool ShowCriticalLevel { get; set; }

        /// <summary>Gets the series styles.</summary>
        public List<SeriesAppearance> Series { get; } = new List<SeriesAppearance>();

        /// <summary>Gets or sets the x axis.</summary>
        public PlotAxis AxisX { get; set; } = new PlotAxis();

        /// <summary>Gets or sets the y axis.</summary>
        public PlotAxis AxisY { get; set; } = new PlotAxis();

        /// <summary>Gets the series on the common x axis.</summary>
        public List<SeriesAppearance> SeriesXAxisCommon { get; } = new List<SeriesAppearance>();

        /// <summary>Gets the series on extra x axes.</summary>
        public List<SeriesAppearance> SeriesXAxisExtra { get; } = new List<SeriesAppearance>();

        /// <summary>Gets the node and edge labels.</summary>
        public List<Label> Labels { get; } = new List<Label>();
    }

    /// <summary>
    /// A text of a plot: title, unit or axis label.
    /// </summary>
    public class PlotText
    {
        /// <summary>Gets or sets whether the text is shown.</summary>
        public bool Visible { get; set; }

        /// <summary>Gets or sets the text.</summary>
        public string Text { get; set; }

        /// <summary>Gets or sets the font.</summary>
        public Font Font { get; set; } = SystemFonts.DefaultFont;

        /// <summary>Gets or sets the size.</summary>
        public float Size { get; set; }

        /// <summary>Gets or sets the colour.</summary>
        public Color Color { get; set; } = Color.Black;
    }

    /// <summary>
    /// An axis of a plot.
    /// </summary>
    public class PlotAxis
    {
        /// <summary>Gets or sets the title.</summary>
        public PlotText Title { get; set; } = new PlotText();

        /// <summary>Gets or sets the unit.</summary>
        public PlotText Unit { get; set; } = new PlotText();

        /// <summary>Gets or sets the tick labels.</summary>
        public PlotText Label { get; set; } = new PlotText();

        /// <summary>Gets or sets the title's alignment.</summary>
        public StringAlignment TitleAlignment { get; set; } = StringAlignment.Far;

        /// <summary>Gets or sets the line width.</summary>
        public int Width { get; set; }

        /// <summary>Gets or sets the line colour.</summary>
        public Color Color { get; set; } = Color.Black;

        /// <summary>Gets or sets whether ticks are spaced automatically.</summary>
        public bool AutoSpace { get; set; }

        /// <summary>Gets or sets the tick spacing.</summary>
        public int SpaceDistance { get; set; }

        /// <summary>Gets or sets the number format.</summary>
        public string NumericFormat { get; set; }

        /// <summary>Gets or sets the decimal places.</summary>
        public int DecimalPlaces { get; set; }

        /// <summary>Gets or sets whether tick marks are shown.</summary>
        public bool TickmarkVisible { get; set; }

        /// <summary>Gets or sets the tick mark length.</summary>
        public int TickmarkLength { get; set; }

        /// <summary>Gets or sets whether the grid is shown.</summary>
        public bool GridVisible { get; set; }

        /// <summary>Gets or sets the grid colour.</summary>
        public Color GridColor { get; set; } = Color.LightGray;

        /// <summary>Gets or sets the grid line width.</summary>
        public int GridWidth { get; set; }

        /// <summary>Gets or sets the grid line style.</summary>
        public DashStyle GridStyle { get; set; }

        /// <summary>Gets or sets the visible range.</summary>
        public VisualRange VisualRange { get; set; } = new VisualRange();
    }

    /// <summary>
    /// The visible range of an axis.
    /// </summary>
    public class VisualRange
    {
        /// <summary>Gets or sets whether the range is automatic.</summary>
        public bool Auto { get; set; }

        /// <summary>Gets or sets whether panning may leave the range.</summary>
        public bool PanOutsideRange { get; set; }

        /// <summary>Gets or sets the minimum, NaN when unset.</summary>
        public double Min { get; set; } = double.NaN;

        /// <summary>Gets or sets the maximum, NaN when unset.</summary>
        public double Max { get; set; } = double.NaN;

        /// <summary>Gets or sets whether the aspect ratio is kept.</summary>
        public bool RatioEnabled { get; set; }

        /// <summary>Gets or sets the aspect ratio.</summary>
        public int Ratio { get; set; }
    }

    /// <summary>
    /// Style of a plotted series.
    /// </summary>
    public class SeriesAppearance
    {
        /// <summary>Gets or sets the series name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the title.</summary>
        public string Title { get; set; }

        /// <summary>Gets or sets the group name.</summary>
        public string GroupName { get; set; }

        /// <summary>Gets or sets the source in the table of contents.</summary>
        public string TocSource { get; set; }

        /// <summary>Gets or sets the group in the table of contents.</summary>
        public string TocGroupName { get; set; }

        /// <summary>Gets or sets whether the series is shown.</summary>
        public bool Visible { get; set; }

        /// <summary>Gets or sets the source index.</summary>
        public int SourceIndex { get; set; }

        /// <summary>Gets or sets the drawing index.</summary>
        public int DrawingIndex { get; set; }

        /// <summary>Gets or sets the point size.</summary>
        public int Size { get; set; }

        /// <summary>Gets or sets the colour.</summary>
        public Color Color { get; set; }

        /// <summary>Gets or sets the point style.</summary>
        public string PointStyle { get; set; }

        /// <summary>Gets or sets the line width.</summary>
        public int Width { get; set; }

        /// <summary>Gets or sets the line colour.</summary>
        public Color LineColor { get; set; }

        /// <summary>Gets or sets the line style.</summary>
        public DashStyle DashStyle { get; set; }

        /// <summary>Gets or sets whether markers are shown.</summary>
        public bool ShowMarker { get; set; }

        /// <summary>Gets or sets the marker size.</summary>
        public int MarkerSize { get; set; }

        /// <summary>Gets or sets the marker colour.</summary>
        public Color MarkerColor { get; set; }

        /// <summary>Gets or sets the marker style.</summary>
        public string MarkerStyle { get; set; }

        /// <summary>Gets or sets whether the series has an extra x axis.</summary>
        public bool IsExtraXAxis { get; set; }

        /// <summary>Gets or sets whether the x axis is shown on top.</summary>
        public bool ShowXAxisOnTop { get; set; }
    }

    /// <summary>
    /// A label of a node or edge in a plot.
    /// </summary>
    public class Label
    {
        /// <summary>Gets or sets what is labelled: "Node" or "Edge".</summary>
        public string ItemType { get; set; }

        /// <summary>Gets or sets the labelled item's name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the chainage of an edge label.</summary>
        public double Chainage { get; set; }

        /// <summary>Gets or sets the text.</summary>
        public string Text { get; set; }

        /// <summary>Gets or sets whether the label is shown.</summary>
        public bool Visible { get; set; }

        /// <summary>Gets or sets the z value.</summary>
        public int ZValue { get; set; }

        /// <summary>Gets or sets the angle.</summary>
        public int Angle { get; set; }

        /// <summary>Gets or sets the connector's angle.</summary>
        public int ConnectorAngle { get; set; }

        /// <summary>Gets or sets the connector's length.</summary>
        public int ConnectorLength { get; set; }
    }
}
