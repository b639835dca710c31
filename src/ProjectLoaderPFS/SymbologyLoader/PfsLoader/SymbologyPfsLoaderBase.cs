/*
 * Base for the symbology loaders. It reads and writes the keys that every symbology node shares
 * (name, title, visibility, stored category and list information) directly on the given handle,
 * with no section of its own. The derived loaders here put their data object in place before
 * calling ReadData, and call WriteData before opening their own sections.
 */
using System;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.PfsLoader
{
  #region -- SymbologyPfsLoaderBase --

  public abstract class SymbologyPfsLoaderBase : PfsLoaderBase
  {

    #region -- Constructor --

    protected SymbologyPfsLoaderBase(IProjectData projData)
      : base(projData)
    {
    }

    #endregion

    #region -- Properties --

    /// <summary>
    /// The category a loader handles. It is separate from the LayerCatogary value stored on the
    /// data, which is read from the type key.
    /// </summary>
    public abstract LayerCatogary LayerCatogary { get; }

    #endregion

    #region -- function --

    public override void ReadData(IntPtr targetHandle)
    {
      var targeInfo = ProjData as IProjectSymbologyData;
      if (targeInfo != null)
      {
        targeInfo.NodeKeyName = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "layer_name", 1, 1, string.Empty);
        targeInfo.NodeTitle = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "title", 1, 1, string.Empty);
        targeInfo.Visible = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "visible", 1, 1, true);
        targeInfo.LayerCatogary = (LayerCatogary)PfsHelpFunctionCommon.PfsReadParam(targetHandle, "type", 1, 1, 0);

        targeInfo.IsList = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "is_list", 1, 1, false);
        // sub_count is read only for list nodes; otherwise SubnodeCount keeps its prior value.
        if (targeInfo.IsList)
        {
          targeInfo.SubnodeCount = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "sub_count", 1, 1, 0);
        }
      }
    }

    public override void WriteData(IntPtr targetHandle)
    {
      var targeInfo = ProjData as IProjectSymbologyData;
      if (targeInfo != null)
      {
        // Both list keys are written only for list nodes. On reading, a missing is_list key yields
        // the false default, so non-list nodes round-trip.
        if (targeInfo.IsList)
        {
          PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "sub_count", targeInfo.SubnodeCount);
          PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "is_list", targeInfo.IsList);
        }
        PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "type", targeInfo.LayerCatogary);
        PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "layer_name", targeInfo.NodeKeyName);
        PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "title", targeInfo.NodeTitle ?? string.Empty);
        PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "visible", targeInfo.Visible);
      }
    }

    #endregion
  }

  #endregion

}
