/*
 * Builds a tree of default-value nodes from a flat dictionary of project data keyed by strings.
 * InitRoot registers the root node first. SetWriteData then reads the "DefaultValues" entry,
 * resets that root and looks up each child by a generated key. _CreateDefaultValueNode recurses
 * downward from there, and _GetSubnodeKey supplies each child's key prefix. A nested key joins the
 * child prefix to the parent's full key, so the field keys under "Table_1" look like
 * "Field_2_Table_1".
 */
using System.Collections.Generic;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.DefaultValueCommon;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectLoaderPFS.DefaultValueLoader.DefaultValueNode;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.DefaultValueLoader
{
    /// <summary>
    /// DefaultValueReader
    /// </summary>
    internal class DefaultValueReader : ProjectModuleReaderBase
    {
        /// <summary>        
        /// <para>initialize module root node</para>        
        /// </summary>        
        public override void InitRoot()
        {
            // The root starts with no parent and no data; SetWriteData later attaches its data and
            // children, so it finds nothing to fill unless this has run.
            ModuleRootNodes.Add(ModuleRootNodeModelType.DefaultValues, new DefaultValueRootNode(null, "DefaultValues"));
        }

        /// <summary>
        /// get key of sub node
        /// </summary>
        /// <param name="parentData">key of parent data</param>
        /// <param name="index">value</param>
        /// <returns>sub node</returns>
        private string _GetSubnodeKey(IProjectData parentData, int index)
        {
            // The index is zero-based but the key number is one-based, so index 0 under root data
            // gives "Table_1". Any other data type, such as field data, gets an empty key.
            string subKey = string.Empty;
            if (parentData is ProjectDefaultValueRootData)
            {
                subKey = string.Format("{0}_{1}", "Table", index + 1);
            }
            else if (parentData is ProjectDefaultValueTableData)
            {
                subKey = string.Format("{0}_{1}", "Field", index + 1);
            }
            return subKey;
        }

        /// <summary>
        /// Create default value tree node, the nodes of which are connected with row
        /// </summary>
        /// <param name="parentNode">parent node</param>
        /// <param name="parentKey">parent key</param>
        /// <param name="projData">data stored</param>
        /// <param name="data">projdata row in the graph</param>
        /// <returns>node</returns>
        private IProjectNode _CreateDefaultValueNode(IProjectNode parentNode, string parentKey, IProjectData projData, Dictionary<string, IProjectData> data)
        {
            IProjectNode node = null;
            // Only root and table data set a count, so field nodes stay leaves. Any other data
            // type returns null.
            int rowCount = 0;
            if (projData is ProjectDefaultValueRootData)
            {
                node = new DefaultValueRootNode(parentNode, "DefaultValues");
                rowCount = (projData as ProjectDefaultValueRootData).Count;
            }
            else if (projData is ProjectDefaultValueTableData)
            {
                node = new DefaultValueTableNode(parentNode); 
                rowCount = (projData as ProjectDefaultValueTableData).Count;
            }
            else if (projData is ProjectDefaultValueFieldData)
            {
                node = new DefaultValueFieldNode(parentNode);
            }
            if (node != null)
            {
                node.ProjectData = projData;
                if (rowCount > 0)
                {
                    // read sub node
                    for (int i = 0; i < rowCount; i++)
                    {
                        string subKey = _GetSubnodeKey(projData, i);

                        // Nested keys carry the parent's full key. For example, table data with
                        // Count 2 under key "Table_1" looks up "Field_1_Table_1" and
                        // "Field_2_Table_1".
                        if (!string.IsNullOrEmpty(parentKey))
                        {
                            subKey = subKey + "_" + parentKey;
                        }

                        // A missing or null entry is skipped, so a gap in the numbering drops only
                        // that child and the loop continues.
                        if (data.ContainsKey(subKey) && data[subKey] != null)
                        {
                            node.AddSubNode(_CreateDefaultValueNode(node, subKey, data[subKey], data));
                        }
                    }
                }
            }
            return node;
        }

        /// <summary>
        /// set write data，find root according module root and set write data
        /// </summary>
        /// <param name="data">data</param>
        /// <param name="moduleType">module root type</param>
        public override void SetWriteData(Dictionary<string, IProjectData> data, ModuleRootNodeModelType moduleType)
        {
            // Nothing changes unless the root for moduleType exists and the data contains a
            // "DefaultValues" entry.
            if (ModuleRootNodes.ContainsKey(moduleType) && ModuleRootNodes[moduleType] != null && data != null && data.ContainsKey("DefaultValues"))
            {
                IProjectModuleRootNode root = ModuleRootNodes[moduleType];
                ProjectDefaultValueRootData dvRow = data["DefaultValues"] as ProjectDefaultValueRootData;

                // An entry that is not root data leaves the existing tree untouched.
                if (dvRow != null)
                {
                    root.ProjectData = dvRow;
                    // Clearing first makes repeated calls replace the children instead of
                    // appending duplicates.
                    root.ClearSubNodes();

                    int rowCount = dvRow.Count;
                    if (rowCount > 0)
                    {
                        // create sub root
                        for (int i = 0; i < rowCount; i++)
                        {
                            // Top-level keys have no parent suffix, so they are plain "Table_1",
                            // "Table_2", and so on.
                            string subKey = _GetSubnodeKey(dvRow, i);
                            if (data.ContainsKey(subKey) && data[subKey] != null)
                            {
                                root.AddSubNode(_CreateDefaultValueNode(root, subKey, data[subKey], data));
                            }
                        }
                    }
                }
            }
        }
    }
}
