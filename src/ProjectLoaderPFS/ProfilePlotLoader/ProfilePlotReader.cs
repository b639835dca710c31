/*
 * Profile-plot module reader. On initialisation it registers one parentless ProfilePlotRootNode
 * for section "ProfilePlot" under ModuleRootNodeModelType.Both, so the node is not tied to WD or
 * MUD.
 */
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.ProfilePlotLoader.ProfilePlotNode;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.ProfilePlotLoader
{
    internal class ProfilePlotReader : ProjectModuleReaderBase
    {
        /// <summary>
        /// Initial the root node.
        /// </summary>
        public override void InitRoot()
        {
            ModuleRootNodes.Add(ModuleRootNodeModelType.Both,
                new ProfilePlotRootNode(null, "ProfilePlot"));
        }
    }
}
