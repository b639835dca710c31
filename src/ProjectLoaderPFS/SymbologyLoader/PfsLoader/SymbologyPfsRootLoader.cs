/*
 * Reads and writes the three top-level keys of the symbology root (visible, sub_count and is_list)
 * on the PFS handle it is given. It acts only when the data it holds is a
 * ProjectSymbologyRootData.
 */
using System;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.LayoutIO.PfsHelp;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.PfsLoader
{
    public class SymbologyPfsRootLoader : IPfsNodeLoader
    {
        #region Fields

        protected IProjectData ProjData;

        #endregion Fields

        #region Constructors

        public SymbologyPfsRootLoader(IProjectData projData)
        {
            ProjData = projData;
        }

        #endregion Constructors

        #region Properties

        public IProjectData ProjectData
        {
            get
            {
                return ProjData;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The defaults passed in are visible true, sub_count 0 and is_list true; data of any other
        /// type leaves everything untouched.
        /// </summary>
        public virtual void ReadData(IntPtr targetHandle)
        {
            var symRootData = ProjData as ProjectSymbologyRootData;
            if (symRootData != null)
            {
                symRootData.Visible = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "visible", 1, 1, true);
                symRootData.SubnodeCount = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "sub_count", 1, 1, 0);
                symRootData.IsList = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "is_list", 1, 1, true);
            }
        }

        /// <summary>
        /// Writes the same three keys directly on targetHandle without opening a section, so they
        /// land in whatever section the caller currently has open.
        /// </summary>
        public virtual void WriteData(IntPtr targetHandle)
        {
            var symRootData = ProjData as ProjectSymbologyRootData;
            if (symRootData != null)
            {
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "sub_count", symRootData.SubnodeCount);
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "visible", symRootData.Visible);
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "is_list", symRootData.IsList);
            }
        }

        #endregion Methods
    }
}
