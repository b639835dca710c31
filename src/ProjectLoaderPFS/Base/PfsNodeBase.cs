using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.Base
{
    /// <summary>
    /// Defines a <see cref="IProjectNode"/>. Where all other project nodes derive directly or indirectly to facilitate reading and writing as well as managing hierarchical relationships.
    /// </summary>
    /// <remarks>
    /// Inherits <see cref="IProjectNode"/>
    /// </remarks>
    public class PfsNodeBase : IProjectNode
    {
        private IProjectData _projData;
        private readonly IProjectNode _parentNode;
        private readonly List<IProjectNode> _children = new List<IProjectNode>();
        /// <summary>
        /// The lock is static, so all nodes share it and every ProtectedData call runs one at a
        /// time.
        /// </summary>
        private static readonly object _protectLock = new object();

        /// <summary>
        /// Creates a new instance of <see cref="PfsNodeBase"/> class.
        /// </summary>
        /// <param name="parentNode">A parent <see cref="IProjectNode"/> to this project node instance. </param>
        public PfsNodeBase(IProjectNode parentNode)
        {
            _parentNode = parentNode;
        }

        /// <summary>
        /// Gets the parent <see cref="IProjectNode"/> of this project node.
        /// </summary>
        /// <value>Returns the parent <see cref="IProjectNode"/> of this project node. </value>
        public IProjectNode ParentNode
        {
            get { return _parentNode; }
        }

        /// <summary>
        /// Gets or sets the section's name in system.conf file.
        /// </summary>
        public virtual string SectionName
        {
            get
            {
                string strSecName = SecName;

                // A child of a list or hybrid node ignores its own SecName. It takes the parent's
                // name plus its 1-based position, so the second child of "Tables" is "Tables_2".
                // Until the node joins its parent, the index is -1 and the parent's name comes
                // back unchanged.
                if (ParentNode is IProjectListNode ||
                    ParentNode is IProjectHybirdNode)
                {
                    strSecName = ParentNode.SectionName;
                    int nIndex = FindMyIndex();
                    if (nIndex != -1)
                    {
                        strSecName += "_" + (nIndex + 1);
                    }
                }

                return strSecName;
            }
            set { SecName = value; }
        }

        /// <summary>
        /// Gets or sets the Node's key name in Tree.
        /// </summary>
        public string NodeKeyName { get; set; }

        /// <summary>
        /// Adds a subnode into this project node instance's list. 
        /// </summary>
        /// <param name="subNode">The subnode to add to this project node's list</param>
        public virtual void AddSubNode(IProjectNode subNode)
        {
            // The node is added to the children first, so the SectionName used as the key below
            // already carries its index.
            _children.Add(subNode);
            
            var rootNode = RootNode() as IProjectModuleRootNode;
            // The first node with a given section name keeps the entry, and later duplicates are
            // not added.
            if(rootNode != null && !rootNode.Nodes.ContainsKey(subNode.SectionName))
                rootNode.Nodes.Add(subNode.SectionName,subNode);
        }

        /// <summary>
        /// Clear subnodes in this project node instance's list. 
        /// </summary>
        public virtual void ClearSubNodes()
        {
            _children.Clear();
            var rootNode = RootNode() as IProjectModuleRootNode;
            // This clears every node of the module from the root's dictionary, not only this
            // node's sub-nodes.
            if (rootNode != null)
                rootNode.Nodes.Clear();
        }

        /// <summary>
        /// Writes this project node instance to the target pfs handle.
        /// </summary>
        /// <param name="pfsHandle">The target pfs handle.</param>
        public virtual void Write(IntPtr pfsHandle)
        {
            string strSecName = SectionName;
            // Nothing is written, not even an empty section, when there is no section name or the
            // handle is zero.
            if (string.IsNullOrEmpty(strSecName) || pfsHandle == IntPtr.Zero)
            {
                return;
            }
            PfsHelpFunctionCommon.PfsAddSection(pfsHandle, strSecName);
            if (pfsHandle != IntPtr.Zero)
            {
                WriteData(pfsHandle);
                foreach (IProjectNode t in _children)
                {
                    t.Write(pfsHandle);
                }
            }

            // The section is closed only after the children are written, so their sections nest
            // inside it.
            PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
        }

        /// <summary>
        /// Reads this project node instance from the target pfs handle.
        /// </summary>
        /// <param name="pfsHandle">The target pfs handle.</param>
        public virtual void Read(IntPtr pfsHandle)
        {
            string strSecName = SectionName;
            if (string.IsNullOrEmpty(strSecName) || pfsHandle == IntPtr.Zero)
            {
                return;
            }
            // Children read from the sub-section handle, so their sections are looked up inside
            // this one. When the section is missing, neither this node nor its children change.
            IntPtr subHandle = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, strSecName, 1);
            if (subHandle != IntPtr.Zero)
            {
                // ReadData runs before the loop because list nodes create their children in
                // ReadData.
                ReadData(subHandle);
                foreach (IProjectNode t in _children)
                {
                    t.Read(subHandle);
                }
            }
        }

        /// <summary>
        /// Gets or sets project data instance.
        /// This property contains <see cref="IProjectData"/> instance holds the data of write, or data read from system.conf file.
        /// </summary>
        public IProjectData ProjectData
        {
            get { return _projData; }
            set { _projData = value; }
        }

        protected string SecName;

        /// <summary>
        /// Gets subnodes in this project node instance's list.
        /// </summary>
        /// <value>Returns the <see cref="List{IProjectNode}"/> interface</value>
        public List<IProjectNode> Subnodes
        {
            get { return _children; }
        }

        /// <summary>
        /// Using parentNode search for the index of this project node instance.
        /// </summary>
        /// <returns>The index of this project node instance</returns>
        public int FindMyIndex()
        {
            int nIndex = -1;
            // The index is found by reference equality. It stays -1 when the parent is not a
            // PfsNodeBase or does not hold this node.
            var parentBase = ParentNode as PfsNodeBase;
            if (parentBase != null)
            {
                for (int i = 0; i < parentBase._children.Count; i++)
                {
                    IProjectNode node = parentBase._children[i];
                    if (node == this)
                    {
                        nIndex = i;
                        break;
                    }
                }
            }

            return nIndex;
        }

        /// <summary>
        /// Sets write data into this project node instance.
        /// Using SectionName as keyword to search project data.
        /// </summary>
        /// <param name="data">As a write data source</param>
        public virtual void SetWriteData(Dictionary<string, IProjectData> data)
        {
            // The dictionary must not be null here. Children are visited only when this node's own
            // section name is a key.
            if (data.ContainsKey(SectionName))
            {
                // A null entry leaves the current ProjectData in place.
                if (data[SectionName] != null)
                    ProjectData = data[SectionName];

                if (_children.Count > 0)
                {
                    foreach (IProjectNode node in _children)
                    {
                        node.SetWriteData(data);
                    }
                }
            }
        }

        /// <summary>
        /// Returns this project node instance's root project node instance.
        /// </summary>
        /// <returns>Returns this project node instance's root project node instance.</returns>
        public IProjectNode RootNode()
        {
            // The root is the first node up the chain whose parent is null.
            IProjectNode node = this;
            while (node.ParentNode!=null)
            {
                node = node.ParentNode;
            }
            return node;
        }

        /// <summary>
        /// Protects a password for the current user, so that the pfs file does not hold it in clear text.
        /// </summary>
        /// <param name="password">The password to protect.</param>
        /// <returns>The protected password, Base64 encoded.</returns>
        protected static string ProtectPassword(string password)
        {
            lock (_protectLock)
            {
                // CurrentUser scope means only the same Windows user can unprotect the value. A
                // null password is stored as the protected form of an empty string.
                return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password ?? string.Empty), null, DataProtectionScope.CurrentUser));
            }
        }

        /// <summary>
        /// Returns the password that <see cref="ProtectPassword"/> protected.
        /// A value it did not protect, as in a file saved in clear text, is returned as read.
        /// </summary>
        /// <param name="value">The password value read from the pfs file.</param>
        /// <returns>The password.</returns>
        protected static string UnprotectPassword(string value)
        {
            try
            {
                lock (_protectLock)
                {
                    // A value that is not Base64, or that cannot be unprotected, comes back as
                    // read. This lets files saved in clear text load, and a value protected by
                    // another user comes back as its Base64 text.
                    return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser));
                }
            }
            catch (FormatException)
            {
                return value;
            }
            catch (CryptographicException)
            {
                return value;
            }
        }

        /// <summary>
        /// Read data from pfs file to project data instance.
        /// </summary>
        /// <param name="targetHandle">Current pfs handle</param>
        protected virtual void ReadData(IntPtr targetHandle)
        {
            
        }

        /// <summary>
        /// Write data from <see cref="ProjectData"/> to target pfs handle.
        /// </summary>
        /// <param name="targetHandle">Current pfs handle.</param>
        protected virtual void WriteData(IntPtr targetHandle)
        {
            
        }
    }
}
