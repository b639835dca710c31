/*
 * Stores a numbered list of legends as a legend_count key followed by sections legend_1, legend_2
 * and so on, each holding an id, visibility, text, position and font. ReadData creates a
 * ProjectLegendCollection when none is held, lets the base read the shared layer keys, and
 * rebuilds the list. WriteData writes the base keys, then the count, then each legend's section in
 * list order.
 */
using System;
using System.Collections.Generic;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.SymbologyCommon;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.PfsLoader
{
  #region -- SymbologyPfsLegendLoader --

  public class SymbologyPfsLegendLoader : SymbologyPfsLoaderBase
  {
    #region -- Constructor --

    public SymbologyPfsLegendLoader(IProjectData projectData) : base(projectData)
    {
    }

    #endregion

    #region -- Properties --

    public override LayerCatogary LayerCatogary
    {
      get { return LayerCatogary.Label; }
    }

    #endregion

    #region -- Function --

    public override void ReadData(IntPtr pfsHandle)
    {
      if (ProjectData == null)
      {
        ProjData = new ProjectLegendCollection();
      }
      base.ReadData(pfsHandle);
      var targetInfo = ProjectData as ProjectLegendCollection;
      if (targetInfo != null)
      {
        // The count is read from the top level of the handle. A count of zero or less leaves the
        // current Legends list untouched.
        targetInfo.LegendCount = PfsHelpFunctionCommon.PfsReadParam(pfsHandle, "legend_count", 1, 1, 0);
        if (targetInfo.LegendCount > 0)
        {
          // Any earlier list is replaced rather than appended to.
          targetInfo.Legends = new List<Legend>(targetInfo.LegendCount);
          for (int i = 0; i < targetInfo.LegendCount; i++)
          {
            // Numbering starts at one: for a count of 2 the loop asks for legend_1 and legend_2.
            var sectionName = string.Format("legend_{0}", i + 1);
            var legendHandle = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, sectionName, 1);
            // Absent sections are skipped, so Legends can hold fewer entries than LegendCount.
            if (legendHandle != IntPtr.Zero)
            {
              // The legend is built with an empty string and then gets its id from the legendid
              // key.
              Legend legend = new Legend(string.Empty);
              legend.LegendId = PfsHelpFunctionCommon.PfsReadParam(legendHandle, "legendid", 1, 1, string.Empty);
              legend.Show = PfsHelpFunctionCommon.PfsReadParam(legendHandle, "show", 1, 1, true);
              legend.Text = PfsHelpFunctionCommon.PfsReadParam(legendHandle, "text", 1, 1, string.Empty);
              legend.X = PfsHelpFunctionCommon.PfsReadParam(legendHandle, "x", 1, 1, 0f);
              legend.Y = PfsHelpFunctionCommon.PfsReadParam(legendHandle, "y", 1, 1, 0f);
              legend.Font = PfsHelpFunctionCommon.PfsReadParam(legendHandle, "font", 1, 1, new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 4f));
              targetInfo.Legends.Add(legend);
            }
          }
        }
      }
    }

    public override void WriteData(IntPtr pfsHandle)
    {
      base.WriteData(pfsHandle);
      var targetInfo = ProjectData as ProjectLegendCollection;
      if (targetInfo != null)
      {
        // LegendCount is recomputed from the list, so the count written matches the sections that
        // follow.
        targetInfo.LegendCount = targetInfo.Legends.Count;
        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "legend_count", targetInfo.LegendCount);
        for (int i = 0; i < targetInfo.LegendCount; i++)
        {
          var legend = targetInfo.Legends[i];
          var sectionName = string.Format("legend_{0}", i + 1);
          PfsHelpFunctionCommon.PfsAddSection(pfsHandle, sectionName);
          PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "legendid", legend.LegendId);
          PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "show", legend.Show);
          // Null text is written as an empty string, while LegendId and Font are passed as they
          // are.
          PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "text", legend.Text ?? string.Empty);
          PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "x", legend.X);
          PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "y", legend.Y);
          PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "font", legend.Font);
          PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
        }
      }
    }
    #endregion
  }

  #endregion

}
