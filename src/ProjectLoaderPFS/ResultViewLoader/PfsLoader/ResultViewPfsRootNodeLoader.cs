/*
 * Result-view root loader with no keywords of its own. It reads and writes through the base and
 * exposes itself as an IPfsNodeLoader. Because InitProjectData stays the empty base version, null
 * data is never created here.
 */
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using ProjectNodeData = LANNOLOR.Welrilio.ProjectNodeData;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.ResultViewLoader.PfsLoader
{
    public class ResultViewPfsRootNodeLoader : ResultViewPfsLoaderBase, IPfsNodeLoader
    {
        protected ProjectNodeData.Interface.IProjectData _projData;

        public ResultViewPfsRootNodeLoader(ProjectNodeData.Interface.IProjectData projData)
            : base(projData)
        {

        }
    }
}
