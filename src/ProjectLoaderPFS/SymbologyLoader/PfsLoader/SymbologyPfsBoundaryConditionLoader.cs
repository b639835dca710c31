/*
 * Reads a boundary-condition layer's shared symbology keys, and creates an empty
 * ProjectBoundaryConditionsData first when the loader holds no project data; writing is left to
 * SymbologyPfsLoaderBase.
 */
using System;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.LayoutIO.PfsHelp;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.PfsLoader
{
  public class SymbologyPfsBoundaryConditionLoader : SymbologyPfsLoaderBase
  {
    #region -- Constructor --

    public SymbologyPfsBoundaryConditionLoader(IProjectData projectData)
      : base(projectData)
    {
    }

    #endregion

    #region -- Properties --

    public override LayerCatogary LayerCatogary
    {
      get { return LayerCatogary.Boundary; }
    }

    public override void ReadData(IntPtr targetHandle)
    {
      if (ProjectData == null)
      {
        // The base reader fills only the object already held in ProjData, so one is put in place
        // before it runs.
        ProjData = new ProjectBoundaryConditionsData();
      }
      base.ReadData(targetHandle);
    }

    #endregion
  }
}
