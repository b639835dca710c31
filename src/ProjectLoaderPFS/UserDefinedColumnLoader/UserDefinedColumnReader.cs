/*
 * When the reader's root is initialised, registers the user-defined column root node, with no
 * parent and the section name "UserDefinedColumns", under the UserDefinedColumn module key.
 */
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.UserDefinedColumnLoader.UserDefinedColumnNode;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.UserDefinedColumnLoader
{
    class UserDefinedColumnReader : ProjectModuleReaderBase
    {
        #region Methods

        public override void InitRoot()
        {
            ModuleRootNodes.Add(ModuleRootNodeModelType.UserDefinedColumn, new UserDefinedColumnRootNode(null, "UserDefinedColumns"));
        }

        #endregion 
    }
}
