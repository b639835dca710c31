/*
 * Holds the profile-plot section of the project tree as a module list of ProfilePlotNode children.
 * Its data object is a new ProfilePlotRootData.
 */
using LANNOLOR.Welrilio.ProjectLoaderPFS.ProfilePlotLoader.ProfilePlotNode;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.ProfilePlotCommon;
using LANNOLOR.LayoutIO.PfsHelp;

// ReSharper disable once CheckNamespace

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.ProfilePlotLoader.ProfilePlotNode
{
    /// <summary>
    /// Plot root node.
    /// </summary>
    public class ProfilePlotRootNode : ProjectModuleListRootNodeBase<ProfilePlotNode>
    {
        public ProfilePlotRootNode(IProjectNode parentNode, string sectionKeyName)
            : base(parentNode, sectionKeyName)
        {
        }

        protected override void InitNodesDictionary()
        {
            // The root registers itself in Nodes under its own SectionName.
            Nodes.Add(SectionName, this);
        }

        protected override void InitRootData()
        {
            // Each call replaces any existing root data with an empty ProfilePlotRootData.
            ProjectData = new ProfilePlotRootData();
        }
    }
}
