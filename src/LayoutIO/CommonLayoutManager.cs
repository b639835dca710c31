using System;
using System.Collections.Generic;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.LayoutIO
{
    /// <summary>
    /// Keeps the application's layout as named entries and reads and writes them in the project file.
    /// </summary>
    public class CommonLayoutManager
    {
        /// <summary>
        /// Gets the layout entries, each a name and its layout text.
        /// </summary>
        public Dictionary<string, string> LayoutEntries { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Reads the layout entries from the layout section; no section gives no entries.
        /// </summary>
        /// <param name="pfsHandle">Pfs handle of the layout section.</param>
        public void ReadFromPfs(IntPtr pfsHandle)
        {
            LayoutEntries.Clear();
            int count = PfsHelpFunctionCommon.PfsReadParam(pfsHandle, "entry_count", 1, 1, 0);
            for (int i = 1; i <= count; i++)
            {
                string name = PfsHelpFunctionCommon.PfsReadParam(pfsHandle, "entry", i, 1, string.Empty);
                LayoutEntries[name] = PfsHelpFunctionCommon.PfsReadParam(pfsHandle, "entry", i, 2, string.Empty);
            }
        }

        /// <summary>
        /// Writes the layout entries to the open layout section.
        /// </summary>
        /// <param name="pfsHandle">Pfs handle being written.</param>
        public void WriteToPfs(IntPtr pfsHandle)
        {
            PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "entry_count", LayoutEntries.Count);
            foreach (KeyValuePair<string, string> entry in LayoutEntries)
            {
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "entry", entry.Key, entry.Value);
            }
        }
    }
}
