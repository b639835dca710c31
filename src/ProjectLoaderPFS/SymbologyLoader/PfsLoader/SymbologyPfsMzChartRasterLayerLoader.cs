/*
 * Reads and writes a raster layer drawn with an MzPalette. After the shared keys from
 * SymbologyPfsLoaderBase, a symbol_basic section holds the coordinate system, z unit, item number,
 * title, file name, palette option, transparency, raster type and the palette's own entries.
 * ReadData creates a visible ProjectMzChartRasterSymbologyData with a new palette when none is
 * held, and fills it only if the first symbol_basic section exists. WriteData writes the base keys
 * and then the section. Both steps need the data to implement IMzChartRasterSymbology.
 */
using System;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.Generic.MikeZero.MzChart;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.PfsLoader
{
  #region -- SymbologyPfsMzChartRasterLayerLoader --

  public class SymbologyPfsMzChartRasterLayerLoader : SymbologyPfsLoaderBase
  {

    #region -- Constructor --

    public SymbologyPfsMzChartRasterLayerLoader(IProjectData projectData)
      : base(projectData)
    {
    }
    #endregion

    #region -- Properties --

    public override LayerCatogary LayerCatogary
    {
      get { return LayerCatogary.WashDownMap; }
    }

    #endregion

    #region -- Function --

    /// <summary>
    /// The palette is created up front because ReadData calls ReadPaletteFromPfs on the existing
    /// instance rather than assigning a new one.
    /// </summary>
    private ProjectMzChartRasterSymbologyData _InitProjectData()
    {
      ProjectMzChartRasterSymbologyData result = new ProjectMzChartRasterSymbologyData
      {
        Visible = true,
        Palette = new MzPalette()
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
      var targetInfo = ProjectData as LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.IMzChartRasterSymbology;
      if (targetInfo != null)
      {
        var colorScheme = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, "symbol_basic", 1);
        if (colorScheme != IntPtr.Zero)
        {
          targetInfo.CoordinateSystem = PfsHelpFunctionCommon.PfsReadParam(colorScheme, "coordinate", 1, 1, string.Empty);
          // z_unit is kept as a plain integer, while palette_option and raster_type are stored as
          // integers and cast back to their enums.
          targetInfo.ZValueUnitEnum = PfsHelpFunctionCommon.PfsReadParam(colorScheme, "z_unit", 1, 1, 0);
          // When these keys are missing, item_no falls back to 1 and transparency falls back to
          // 50.
          targetInfo.ItemNo = PfsHelpFunctionCommon.PfsReadParam(colorScheme, "item_no", 1, 1, 1);

          targetInfo.Title = PfsHelpFunctionCommon.PfsReadParam(colorScheme, "title", 1, 1, string.Empty);
          targetInfo.FileName = PfsHelpFunctionCommon.PfsReadFilename(colorScheme, "file_name", 1, 1, string.Empty);
          targetInfo.ColorPaletteOption = (MapSuite.UserControls.Symbology.Data.Interface.ColorPaletteOption)PfsHelpFunctionCommon.PfsReadParam(colorScheme, "palette_option", 1, 1, 0);
          targetInfo.Transparency = PfsHelpFunctionCommon.PfsReadParam(colorScheme, "transparency", 1, 1, 50);
          targetInfo.MzChartRasterType = (LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.CustomMzChartRasterType)PfsHelpFunctionCommon.PfsReadParam(colorScheme, "raster_type", 1, 1, 0);
          // The palette reads from the section handle, so its entries are expected inside
          // symbol_basic.
          targetInfo.Palette.ReadPaletteFromPfs(colorScheme);
        }
      }
    }

    public override void WriteData(IntPtr pfsHandle)
    {
      base.WriteData(pfsHandle);
      var targetInfo = ProjectData as LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.IMzChartRasterSymbology;
      if (targetInfo != null)
      {
        //Color Scheme
        PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "symbol_basic");
        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "item_no", targetInfo.ItemNo);
        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "title", targetInfo.Title ?? string.Empty);
        // A null title, file name or coordinate system is written as an empty string.
        PfsHelpFunctionCommon.PfsWriteFilename(pfsHandle, "file_name", targetInfo.FileName ?? string.Empty);
        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "palette_option", targetInfo.ColorPaletteOption);
        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "transparency", targetInfo.Transparency);
        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "coordinate", targetInfo.CoordinateSystem ?? string.Empty);
        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "z_unit", targetInfo.ZValueUnitEnum);
        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "raster_type", targetInfo.MzChartRasterType);
        // This call sits between PfsAddSection and PfsEndSection, matching ReadData, which reads
        // the palette from the symbol_basic section.
        targetInfo.Palette.WritePaletteToPfs(pfsHandle);
        PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
      }
    }
    #endregion
  }

  #endregion

}
