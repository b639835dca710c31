/*
 * Reads and writes background-map symbology. After the shared layer keys handled by
 * SymbologyPfsLoaderBase, the map type, map style and color-ramp flag are stored in a symbol_basic
 * section. ReadData builds a visible ProjectBackgroundMapData when none is held and then fills it.
 * WriteData writes the base keys first and then opens, fills and closes the section. Both steps
 * act only when the project data implements IBackgroundMapProps.
 */
using System;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.SymbologyCommon;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.LayoutIO.PfsHelp;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.PfsLoader
{
  #region -- SymbologyPfsBackgroundMapLoader --

  public class SymbologyPfsBackgroundMapLoader : SymbologyPfsLoaderBase
  {

    #region -- Constructor --

    public SymbologyPfsBackgroundMapLoader(IProjectData projectData)
      : base(projectData)
    {
    }
    #endregion

    #region -- Properties --

    public override LayerCatogary LayerCatogary
    {
      get { return LayerCatogary.BackgroundMap; }
    }

    #endregion

    #region -- Function --

    /// <summary>
    /// Starting object for a file read. Visible starts true, and the base read may then replace it
    /// from the visible key.
    /// </summary>
    private ProjectBackgroundMapData _InitProjectData()
    {
      ProjectBackgroundMapData result = new ProjectBackgroundMapData
      {
        Visible = true,
      };
      return result;
    }

    public override void ReadData(IntPtr pfsHandle)
    {
      if (ProjData == null)
      {
        ProjData = _InitProjectData();
      }
      base.ReadData(pfsHandle);
      var targetInfo = ProjectData as IBackgroundMapProps;
      if (targetInfo != null)
      {
        // Only the first symbol_basic section is read. When that section is absent, the three
        // properties keep their current values.
        var colorScheme = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, "symbol_basic", 1);
        if (colorScheme != IntPtr.Zero)
        {
          // Map type and style are stored as plain integers and cast back to their enums, so the
          // file records the numeric enum values.
          targetInfo.MapType = (BackgroundMapType)PfsHelpFunctionCommon.PfsReadParam(colorScheme, "maptype", 1, 1, 0);
          targetInfo.GoogleMapStyle = (GoogleMapStyle)PfsHelpFunctionCommon.PfsReadParam(colorScheme, "googlemap_style", 1, 1, 0);
          targetInfo.ShapeFileColorRamp = PfsHelpFunctionCommon.PfsReadParam(colorScheme, "color_ramp", 1, 1, false);
        }
      }
    }

    public override void WriteData(IntPtr pfsHandle)
    {
      base.WriteData(pfsHandle);
      var targetInfo = ProjectData as IBackgroundMapProps;
      if (targetInfo != null)
      {
        //Color Scheme
        PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "symbol_basic");
        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "maptype", targetInfo.MapType);
        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "googlemap_style", targetInfo.GoogleMapStyle);
        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "color_ramp", targetInfo.ShapeFileColorRamp);
        PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
      }
    }
    #endregion
  }

  #endregion

}
