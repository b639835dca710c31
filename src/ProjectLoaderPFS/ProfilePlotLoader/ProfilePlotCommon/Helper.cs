/*
 * Maps a colour to the named, non-system colour that has the same ARGB value, using a lookup table
 * that is built the first time it is needed. A colour with no named match comes back as a plain
 * ARGB colour.
 */
using System.Collections.Generic;
using System.Drawing;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.ProfilePlotLoader.ProfilePlotCommon
{
    /// <summary>
    /// Helper class.
    /// </summary>
    internal static class Helper
    {
        /// <summary>
        /// Cache keyed by ToArgb() of each named colour. It stays null until ColorDictionary is
        /// first read.
        /// </summary>
        private static Dictionary<int, Color> _colorDictionary;

        /// <summary>
        /// Dictionary of known colors.
        /// </summary>
        private static Dictionary<int, Color> ColorDictionary
        {
            get
            {
                // The table is filled once; every later call returns the same instance.
                if (_colorDictionary != null)
                {
                    return _colorDictionary;
                }

                _colorDictionary = new Dictionary<int, Color>();

                foreach (KnownColor color in KnownColor.GetValues(typeof(KnownColor)))
                {
                    var knownColor = Color.FromKnownColor(color);

                    // System colours are skipped because their values follow the user's desktop
                    // settings and are not fixed.
                    if (!knownColor.IsSystemColor)
                    {
                        // Named colours that share an ARGB value take one slot, and the one
                        // enumerated later wins. For example, opaque red built with FromArgb(255,
                        // 255, 0, 0) looks up to the named Red.
                        _colorDictionary[knownColor.ToArgb()] = knownColor;
                    }
                }

                return _colorDictionary;
            }
        }

        /// <summary>
        /// Returns known color for argb color.
        /// </summary>
        /// <param name="color">Color.</param>
        public static Color AsKnownColor(this Color color)
        {
            if (!ColorDictionary.ContainsKey(color.ToArgb()))
            {
                // Rebuilding from the integer gives an unnamed colour with the same channels.
                return Color.FromArgb(color.ToArgb());
            }

            return ColorDictionary[color.ToArgb()];
        }
    }
}
