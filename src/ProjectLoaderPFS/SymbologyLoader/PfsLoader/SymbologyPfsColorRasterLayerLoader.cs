/*
 * Maps a color raster layer's symbology between project data and a PFS file. ReadData first lets
 * the base loader read, creating a ProjectColorRasterSymbologyData when no data is attached, and
 * then fills the raster properties from a "symbol_basic" section. WriteData follows the same
 * order: the base content first, then that one section. Both skip the raster keys when the data
 * does not implement IThinkGeoRasterProps.
 */
using System;

using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.LayoutIO.PfsHelp;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.PfsLoader
{
    public class SymbologyPfsColorRasterLayerLoader : SymbologyPfsLoaderBase
    {
        public SymbologyPfsColorRasterLayerLoader(IProjectData projectData)
            : base(projectData)
        {

        }

        public override LayerCatogary LayerCatogary
        {
            get
            {
                return LayerCatogary.ColorRasterLayer;
            }
        }

        private ProjectColorRasterSymbologyData _InitProjectData()
        {
            return new ProjectColorRasterSymbologyData();
        }

        /// <summary>
        /// The data object is created before base.ReadData so that the base read and the raster
        /// keys below fill the same instance. When the first "symbol_basic" section is missing, the
        /// raster properties keep their current values.
        /// </summary>
        public override void ReadData(IntPtr pfsHandle)
        {
            if (ProjectData == null)
                ProjData = _InitProjectData();

            base.ReadData(pfsHandle);

            var rasterData = ProjectData as IThinkGeoRasterProps;
            if (rasterData == null) return;

            var symbol_basic = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, "symbol_basic", 1);
            if (symbol_basic != IntPtr.Zero)
            {
                // The three reads take positions 1, 2 and 3 of the single "color" keyword, which
                // WriteData writes as R, G, B together.
                rasterData.R = PfsHelpFunctionCommon.PfsReadParam(symbol_basic, "color", 1, 1, 0);
                rasterData.G = PfsHelpFunctionCommon.PfsReadParam(symbol_basic, "color", 1, 2, 0);
                rasterData.B = PfsHelpFunctionCommon.PfsReadParam(symbol_basic, "color", 1, 3, 0);
                rasterData.Transparency = PfsHelpFunctionCommon.PfsReadParam(symbol_basic, "transparency", 1, 1, 0);
                rasterData.ColorRasterType = (CustomThinkGeoRasterType)PfsHelpFunctionCommon.PfsReadParam(symbol_basic, "raster_type", 1, 1, 0);
                rasterData.FileName = PfsHelpFunctionCommon.PfsReadFilename(symbol_basic, "file_name", 1, 1, "");
            }
        }

        /// <summary>
        /// The keys are read back by name, so their order inside the section can differ from the
        /// order ReadData uses.
        /// </summary>
        public override void WriteData(IntPtr pfsHandle)
        {
            base.WriteData(pfsHandle);

            var rasterData = ProjectData as IThinkGeoRasterProps;
            if (rasterData == null) return;

            PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "symbol_basic");
            PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "color", rasterData.R, rasterData.G, rasterData.B);
            PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "raster_type", rasterData.ColorRasterType);
            PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "transparency", rasterData.Transparency);
            // A null FileName is written as an empty string, which ReadData's own empty fallback
            // then returns on load.
            PfsHelpFunctionCommon.PfsWriteFilename(pfsHandle, "file_name", rasterData.FileName ?? string.Empty);
            PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
        }        
    }
}
