/*
 * Acts as the root of the user-defined column list, whose child node type is
 * UserDefinedColumnNode. It registers itself in Nodes under its own section name and starts with a
 * new UserDefinedColumnRootData.
 */
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.UserDefinedColumnCommon;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.UserDefinedColumnLoader.UserDefinedColumnNode
{
    public class UserDefinedColumnRootNode : ProjectModuleListRootNodeBase<UserDefinedColumnNode>
    {
        #region Constructors

        public UserDefinedColumnRootNode(IProjectNode parentNode, string sectionKeyName)
            : base(parentNode, sectionKeyName)
        {
        }

        #endregion Constructors

        #region Methods

        protected override void InitNodesDictionary()
        {
            Nodes.Add(SectionName, this);
        }

        protected override void InitRootData()
        {
            ProjectData = new UserDefinedColumnRootData();
        }

        #endregion Methods
    }
}
