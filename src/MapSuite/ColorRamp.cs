using System.Drawing;

namespace LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.Utility
{
    /// <summary>
    /// A ramp of colours from one colour to another.
    /// </summary>
    public class ColorRamp
    {
        /// <summary>Gets or sets the first colour.</summary>
        public Color FromColor { get; set; }

        /// <summary>Gets or sets the last colour.</summary>
        public Color ToColor { get; set; }
    }
}
