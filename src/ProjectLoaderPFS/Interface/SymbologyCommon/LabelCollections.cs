using System.Collections.Generic;
using System.Drawing;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.SymbologyCommon
{
    /// <summary>
    /// The custom labels drawn on the map.
    /// </summary>
    public class ProjectCustomLabelCollection : ProjectSymbologyData
    {
        /// <summary>Gets or sets the number of labels.</summary>
        public int CustomLabelCount { get; set; }

        /// <summary>Gets or sets the labels.</summary>
        public List<CustomLabel> CustomLabels { get; set; } = new List<CustomLabel>();
    }

    /// <summary>
    /// A custom label on the map.
    /// </summary>
    public class CustomLabel
    {
        /// <summary>Gets or sets the label kind.</summary>
        public CustomLabelType Type { get; set; }

        /// <summary>Gets or sets whether the label is shown.</summary>
        public bool Show { get; set; } = true;

        /// <summary>Gets or sets the text.</summary>
        public string Text { get; set; }

        /// <summary>Gets or sets the coordinate kind of the position.</summary>
        public CustomLabelCoordinate Coordinate { get; set; }

        /// <summary>Gets or sets the shape height.</summary>
        public float ShapeHeight { get; set; }

        /// <summary>Gets or sets the x position.</summary>
        public float X { get; set; }

        /// <summary>Gets or sets the y position.</summary>
        public float Y { get; set; }

        /// <summary>Gets or sets the font.</summary>
        public Font Font { get; set; } = SystemFonts.DefaultFont;
    }

    /// <summary>
    /// The legends drawn on the map.
    /// </summary>
    public class ProjectLegendCollection : ProjectSymbologyData
    {
        /// <summary>Gets or sets the number of legends.</summary>
        public int LegendCount { get; set; }

        /// <summary>Gets or sets the legends.</summary>
        public List<Legend> Legends { get; set; } = new List<Legend>();
    }

    /// <summary>
    /// A legend on the map.
    /// </summary>
    public class Legend
    {
        /// <summary>
        /// Creates a legend.
        /// </summary>
        /// <param name="legendId">The legend's id.</param>
        public Legend(string legendId)
        {
            // Only the id is set here. Show starts true, Font starts as SystemFonts.DefaultFont,
            // Text stays null, and X and Y stay 0. LegendCount in ProjectLegendCollection is a
            // separate property and does not follow the Legends list.
            LegendId = legendId;
        }

        /// <summary>Gets or sets the legend's id.</summary>
        public string LegendId { get; set; }

        /// <summary>Gets or sets whether the legend is shown.</summary>
        public bool Show { get; set; } = true;

        /// <summary>Gets or sets the text.</summary>
        public string Text { get; set; }

        /// <summary>Gets or sets the x position.</summary>
        public float X { get; set; }

        /// <summary>Gets or sets the y position.</summary>
        public float Y { get; set; }

        /// <summary>Gets or sets the font.</summary>
        public Font Font { get; set; } = SystemFonts.DefaultFont;
    }
}
