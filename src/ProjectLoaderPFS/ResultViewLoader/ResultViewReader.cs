/*
 * Registers the results-view module root for the project loader; InitRoot is its only behaviour.
 */
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.ResultViewLoader.ResultViewNode;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.ResultViewCommon;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.ResultViewLoader
{
    /// ************************************************************************
    /// <summary>
    /// Class ResultViewReader
    /// </summary>
    /// ************************************************************************
    class ResultViewReader : ProjectModuleReaderBase
    {
        #region Methods

        #region public methods
        /// ****************************************************************
        /// <summary>
        /// Inits nodes
        /// </summary>
        /// ****************************************************************
        public override void InitRoot()
        {
            // Adds one ResultViewRootNode with no parent and section name "ResultsView" under the
            // Results model type; that root node adds itself to its own Nodes under the same
            // section name.
            ModuleRootNodes.Add( ModuleRootNodeModelType.Results, new ResultViewRootNode(null, "ResultsView"));
        }
        #endregion

        #endregion
    }
}
