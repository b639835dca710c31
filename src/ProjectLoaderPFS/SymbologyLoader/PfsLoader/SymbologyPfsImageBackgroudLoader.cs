/*
 * Reads and writes an image background layer. After the shared keys from SymbologyPfsLoaderBase, a
 * symbol_basic section holds the world-file flag, title, file name, image format and the
 * lower-left and upper-right corners. ReadData creates a default ProjectImageLayerSymbologyData
 * when none is held and fills it only when the first symbol_basic section exists. WriteData writes
 * the base keys and then the section. Both act only when the data implements IImageLayerSymbology.
 */
using System;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.PfsLoader
{
  #region -- SymbologyPfsImageBackgroudLoader --

  public class SymbologyPfsImageBackgroudLoader : SymbologyPfsLoaderBase
  {

    #region -- Constructor --

    public SymbologyPfsImageBackgroudLoader(IProjectData projectData)
      : base(projectData)
    {
    }
    #endregion

    #region -- Properties --

    public override LayerCatogary LayerCatogary
    {
      get { return LayerCatogary.ImageLayer; }
    }

    #endregion

    #region -- Function --

    /// <summary>
    /// The defaults span the unit square, from lower-left (0, 0) to upper-right (1, 1), matching
    /// the fallbacks used when the corner keys are missing; UseWorldFile starts false.
    /// </summary>
    private ProjectImageLayerSymbologyData _InitProjectData()
    {
      ProjectImageLayerSymbologyData result = new ProjectImageLayerSymbologyData
      {
        LowerLeftX = 0.0, 
        LowerLeftY = 0.0f, 
        UpperRightX = 1.0f, 
        UpperRightY = 1.0f,
        Visible = true,
        UseWorldFile = false
      };
      return result;
    }

    public override void ReadData(IntPtr pfsHandle)
    {
      if (ProjectData == null)
      {
        ProjData = _InitProjectData();
      }
      base.ReadData(pfsHandle);
      var targetInfo = ProjectData as IImageLayerSymbology;
      if (targetInfo != null)
      {
        var colorScheme = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, "symbol_basic", 1);
        if (colorScheme != IntPtr.Zero)
        {
          // The read_proj key carries UseWorldFile. Because the key name and the property name
          // differ, ReadData and WriteData must keep the same pairing.
          targetInfo.UseWorldFile = PfsHelpFunctionCommon.PfsReadParam(colorScheme, "read_proj", 1, 1, false);
          targetInfo.Title = PfsHelpFunctionCommon.PfsReadParam(colorScheme, "title", 1, 1, string.Empty);
          // File names go through PfsReadFilename and PfsWriteFilename rather than the keyword
          // calls, on both the read and the write side.
          targetInfo.FileName = PfsHelpFunctionCommon.PfsReadFilename(colorScheme, "file_name", 1, 1, string.Empty);
          // The format is stored as its Guid and rebuilt with the ImageFormat constructor that
          // takes a Guid.
          targetInfo.ImageFormat = new System.Drawing.Imaging.ImageFormat(PfsHelpFunctionCommon.PfsReadParam(colorScheme, "image_format", 1, 1, Guid.Empty));
          targetInfo.LowerLeftX = PfsHelpFunctionCommon.PfsReadParam(colorScheme, "left_lx", 1, 1, 0.0);
          targetInfo.LowerLeftY = PfsHelpFunctionCommon.PfsReadParam(colorScheme, "left_ly", 1, 1, 0.0);
          targetInfo.UpperRightX = PfsHelpFunctionCommon.PfsReadParam(colorScheme, "right_ux", 1, 1, 1.0);
          targetInfo.UpperRightY = PfsHelpFunctionCommon.PfsReadParam(colorScheme, "right_uy", 1, 1, 1.0);
        }
      }
    }

    public override void WriteData(IntPtr pfsHandle)
    {
      base.WriteData(pfsHandle);
      var targetInfo = ProjectData as IImageLayerSymbology;
      if (targetInfo != null)
      {
        //Color Scheme
        PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "symbol_basic");
        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "read_proj", targetInfo.UseWorldFile);
        // A null title or file name is written as an empty string.
        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "title", targetInfo.Title ?? string.Empty);
        PfsHelpFunctionCommon.PfsWriteFilename(pfsHandle, "file_name", targetInfo.FileName ?? string.Empty);
        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "image_format", targetInfo.ImageFormat.Guid);
        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "left_lx", targetInfo.LowerLeftX);
        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "left_ly", targetInfo.LowerLeftY);
        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "right_ux", targetInfo.UpperRightX);
        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "right_uy", targetInfo.UpperRightY);
        PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
      }
    }
    #endregion
  }

  #endregion

}
