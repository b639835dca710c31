/*
 * Loads the shared symbology keys for an overland-flow layer, and creates an empty
 * Project2DOverlandLayersData first when the loader has no project data yet.
 */
using System;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.SymbologyCommon;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.PfsLoader
{
  #region -- SymbologyPfs2DOverlandFlowLoader --

  public class SymbologyPfs2DOverlandFlowLoader : SymbologyPfsLoaderBase
  {
    #region -- Constructor --

    public SymbologyPfs2DOverlandFlowLoader(IProjectData projectData) : base(projectData)
    {
    }

    #endregion

    #region -- Properties --

    public override LayerCatogary LayerCatogary
    {
      get { return LayerCatogary.Overland; }
    }

    #endregion

    #region -- functions --

    public override void ReadData(IntPtr targetHandle)
    {
      if (ProjectData == null)
      {
        // The base reader fills only the object already held in ProjData, so an object has to be
        // in place before base.ReadData runs.
        ProjData = new Project2DOverlandLayersData();
      }
      base.ReadData(targetHandle);
    }

    #endregion
  }

  #endregion

}
