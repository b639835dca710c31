/*
 * Stores a numbered list of custom map labels as a label_count key followed by one section per
 * label, named label_1, label_2 and so on. ReadData creates a ProjectCustomLabelCollection when
 * none is held, lets the base read the shared layer keys, and then rebuilds the label list from
 * the sections. WriteData mirrors this by writing the base keys, then the count, then each section
 * in list order.
 */
using System;
using System.Collections.Generic;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.SymbologyCommon;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.PfsLoader
{
  #region -- SymbologyPfsCustomerLabelLoader --

  public class SymbologyPfsCustomerLabelLoader : SymbologyPfsLoaderBase
  {
    #region -- Constructor --

    public SymbologyPfsCustomerLabelLoader(IProjectData projectData) : base(projectData)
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
        ProjData = new ProjectCustomLabelCollection();
      }
      base.ReadData(pfsHandle);
      var targetInfo = ProjectData as ProjectCustomLabelCollection;
      if (targetInfo != null)
      {
        // The count is read from the top level of the handle, not from a section. When it is zero
        // or negative, the existing CustomLabels list is left as it was.
        targetInfo.CustomLabelCount = PfsHelpFunctionCommon.PfsReadParam(pfsHandle, "label_count", 1, 1, 0);
        if (targetInfo.CustomLabelCount > 0)
        {
          // This replaces any earlier list, with its capacity set to the stored count.
          targetInfo.CustomLabels = new List<CustomLabel>(targetInfo.CustomLabelCount);
          for (int i = 0; i < targetInfo.CustomLabelCount; i++)
          {
            // Sections are numbered from one, so index 0 maps to label_1; with a count of 3 the
            // loop looks up label_1, label_2 and label_3.
            var sectionName = string.Format("label_{0}", i + 1);
            var labelHandle = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, sectionName, 1);
            // A missing section is skipped, so the list can end up shorter than CustomLabelCount.
            if (labelHandle != IntPtr.Zero)
            {
              CustomLabel customLabel = new CustomLabel();
              // The final argument of each read sets the result type and default. Type and
              // coordinate are stored as integers and cast back to their enums.
              customLabel.Type = (LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.CustomLabelType)PfsHelpFunctionCommon.PfsReadParam(labelHandle, "type", 1, 1, 0);
              customLabel.Show = PfsHelpFunctionCommon.PfsReadParam(labelHandle, "show", 1, 1, true);
              customLabel.Text = PfsHelpFunctionCommon.PfsReadParam(labelHandle, "text", 1, 1, string.Empty);
              customLabel.Coordinate = (MapSuite.UserControls.Symbology.Data.Interface.CustomLabelCoordinate)PfsHelpFunctionCommon.PfsReadParam(labelHandle, "coordinate", 1, 1, 0);
              // Height falls back to 21, and the font falls back to a 4-point generic serif.
              customLabel.ShapeHeight = PfsHelpFunctionCommon.PfsReadParam(labelHandle, "height", 1, 1, 21f);
              customLabel.X = PfsHelpFunctionCommon.PfsReadParam(labelHandle, "x", 1, 1, 0f);
              customLabel.Y = PfsHelpFunctionCommon.PfsReadParam(labelHandle, "y", 1, 1, 0f);
              customLabel.Font = PfsHelpFunctionCommon.PfsReadParam(labelHandle, "font", 1, 1, new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 4f));
              targetInfo.CustomLabels.Add(customLabel);
            }
          }
        }
      }
    }

    public override void WriteData(IntPtr pfsHandle)
    {
      base.WriteData(pfsHandle);
      var targetInfo = ProjectData as ProjectCustomLabelCollection;
      if (targetInfo != null)
      {
        // The count is reset from the list before writing, so label_count matches the number of
        // label_N sections that follow; three labels give label_count 3 and sections label_1 to
        // label_3.
        targetInfo.CustomLabelCount = targetInfo.CustomLabels.Count;
        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "label_count", targetInfo.CustomLabelCount);
        for (int i = 0; i < targetInfo.CustomLabelCount; i++)
        {
          var customLabel = targetInfo.CustomLabels[i];
          var sectionName = string.Format("label_{0}", i + 1);
          PfsHelpFunctionCommon.PfsAddSection(pfsHandle, sectionName);
          PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "type", customLabel.Type);
          PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "show", customLabel.Show);
          PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "text", customLabel.Text);
          PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "coordinate", customLabel.Coordinate);
          PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "height", customLabel.ShapeHeight);
          PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "x", customLabel.X);
          PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "y", customLabel.Y);
          PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "font", customLabel.Font);
          PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
        }
      }
    }

    #endregion
  }
  #endregion

}
