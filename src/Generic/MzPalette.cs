using System;
using System.Collections.Generic;
using System.Drawing;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Generic.MikeZero.MzChart
{
    /// <summary>
    /// A palette of an MZ chart: the colour each value is drawn with.
    /// </summary>
    public class MzPalette
    {
        /// <summary>
        /// Gets the palette's entries.
        /// </summary>
        public List<MzPaletteEntry> Entries { get; } = new List<MzPaletteEntry>();

        /// <summary>
        /// Reads the palette's entries from a section.
        /// </summary>
        /// <param name="pfsHandle">Pfs handle of the section.</param>
        public void ReadPaletteFromPfs(IntPtr pfsHandle)
        {
            Entries.Clear();
            int count = PfsHelpFunctionCommon.PfsReadParam(pfsHandle, "palette_count", 1, 1, 0);
            for (int i = 1; i <= count; i++)
            {
                Entries.Add(new MzPaletteEntry
                {
                    Value = PfsHelpFunctionCommon.PfsReadParam(pfsHandle, "palette_entry", i, 1, 0.0),
                    Color = PfsHelpFunctionCommon.PfsReadParam(pfsHandle, "palette_entry", i, 2, Color.Black)
                });
            }
        }

        /// <summary>
        /// Writes the palette's entries to the open section.
        /// </summary>
        /// <param name="pfsHandle">Pfs handle being written.</param>
        public void WritePaletteToPfs(IntPtr pfsHandle)
        {
            PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "palette_count", Entries.Count);
            foreach (MzPaletteEntry entry in Entries)
            {
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "palette_entry", entry.Value, entry.Color);
            }
        }
    }

    /// <summary>
    /// A value of a palette and its colour.
    /// </summary>
    public class MzPaletteEntry
    {
        /// <summary>Gets or sets the value.</summary>
        public double Value { get; set; }

        /// <summary>Gets or sets the colour.</summary>
        public Color Color { get; set; }
    }
}
