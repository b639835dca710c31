/*
 * Project-file service that owns one ProjectRootNode for its lifetime. AddModuleLoader registers
 * module readers in the root's ProjectFileReaders map by ProjectFileReaderEnum and calls InitRoot
 * on each. Read and Write open or create a PFS handle, hand it to the root with SetParam, let the
 * root read or write, and close the handle in a finally block. Readers should be added before Read
 * or Write so that their module data is part of the tree.
 */
using System;
using System.Collections.Generic;
using LANNOLOR.Welrilio.ProjectLoaderPFS.DefaultValueLoader;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.Service;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Project;
using LANNOLOR.Welrilio.ProjectLoaderPFS.ProfilePlotLoader;
using LANNOLOR.Welrilio.ProjectLoaderPFS.ResultViewLoader;
using LANNOLOR.Welrilio.ProjectLoaderPFS.SetupLoader;
using LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader;
using LANNOLOR.Welrilio.ProjectLoaderPFS.UserDefinedColumnLoader;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.ProjectCommon;
using LANNOLOR.LayoutIO;
using LANNOLOR.LayoutIO.PfsHelp;
using Microsoft.Practices.CompositeUI;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
// ReSharper disable once CheckNamespace
namespace LANNOLOR.Welrilio.ProjectLoaderPFS.Services
{
    /// <summary>
    /// Project file operation instance.
    /// </summary>
    [Service(typeof(IProjectFileOperations), AddOnDemand = true)]
    public class ProjectFileOper : IProjectFileOperations
    {
        /// <summary>
        /// Created once in the constructor. Reset clears module roots but keeps this node.
        /// </summary>
        private readonly ProjectRootNode _root;

        public ProjectFileOper()
        {            
            // Null parent: this is the top of the project tree.
            _root = new ProjectRootNode(null);
        }
        /// <summary>
        /// Get the Current file path of loaded projectfile
        /// </summary>
        public string ProjectFilePath { get; private set; }

        /// <summary>
        /// Get the project root data.
        /// </summary>
        public ProjectRootData ProjectRootNodeData { get { return _root.ProjectData as ProjectRootData; } }

        public CommonLayoutManager LayoutManager { get { return _root.LayoutManager; } }

        /// <summary>
        /// Exposes the root's reader map rather than a separate one.
        /// </summary>
        public Dictionary<ProjectFileReaderEnum, IProjectModuleReader> ProjectModulesReaders
        {
            get { return _root.ProjectFileReaders; }
        } 

        #region IProjectFileOperations 成员

        /// <summary>
        /// Switch between mud and wd model type
        /// </summary>
        /// <param name="wdModel"></param>
        public void SwithModelType(bool wdModel)
        {
            // true selects WD and false selects MUD. The type is applied to every registered
            // reader.
            ModuleRootNodeModelType newType = wdModel ? ModuleRootNodeModelType.WD : ModuleRootNodeModelType.MUD;
            foreach (var root in _root.ProjectFileReaders)
            {
                root.Value.SetActiveModelType(newType);
            }
        }

        /// <summary>
        /// Add module loader. Module loader will read & write module data to project file.
        /// </summary>
        /// <param name="content">Module type.</param>
        public void AddModuleLoader(ProjectFileReaderEnum content)
        {
            // Stays null for enum values without a case, and then nothing is initialised.
            ProjectModuleReaderBase root = null;
            // Create data loader instance.
            switch (content)
            {
                case ProjectFileReaderEnum.Setup:
                    // A new reader is created on each call, but a repeated call keeps the reader
                    // registered first and the new instance is not stored.
                    root = new SetupReader();
                    if (!_root.ProjectFileReaders.ContainsKey(ProjectFileReaderEnum.Setup))
                    {
                        _root.ProjectFileReaders.Add(ProjectFileReaderEnum.Setup, root);
                    }
                    break;
                case ProjectFileReaderEnum.ResultView:
                    root = new ResultViewReader();
                    if (!_root.ProjectFileReaders.ContainsKey(ProjectFileReaderEnum.ResultView))
                    {
                        _root.ProjectFileReaders.Add(ProjectFileReaderEnum.ResultView, root);
                    }
                    break;
                case ProjectFileReaderEnum.DefaultValues:
                    root = new DefaultValueReader();
                    if (!_root.ProjectFileReaders.ContainsKey(ProjectFileReaderEnum.DefaultValues))
                    {
                        _root.ProjectFileReaders.Add(ProjectFileReaderEnum.DefaultValues, root);
                    }
                    break;
                case ProjectFileReaderEnum.Maps:
                    root = new SymbologyReader();
                    if (!_root.ProjectFileReaders.ContainsKey(ProjectFileReaderEnum.Maps))
                    {
                        _root.ProjectFileReaders.Add(ProjectFileReaderEnum.Maps, root);
                    }
                    break;
                case ProjectFileReaderEnum.UserDefinedColumn:
                    root = new UserDefinedColumnReader();
                    if (!_root.ProjectFileReaders.ContainsKey(ProjectFileReaderEnum.UserDefinedColumn))
                    {
                        _root.ProjectFileReaders.Add(ProjectFileReaderEnum.UserDefinedColumn, root);
                    }
                    break;
                case ProjectFileReaderEnum.ProfilePlot:
                    root = new ProfilePlotReader();
                    if (!_root.ProjectFileReaders.ContainsKey(ProjectFileReaderEnum.ProfilePlot))
                    {
                        _root.ProjectFileReaders.Add(ProjectFileReaderEnum.ProfilePlot, root);
                    }
                    break;
            }
            if (root != null)
            {
                // InitRoot runs after registration. For ProfilePlotReader it adds its root node
                // under the Both model type.
                root.InitRoot();
            }
        }
        /// <summary>
        /// Remove all module loader, reset the root node.
        /// </summary>
        public void DeattachAllModuleLoader()
        {
          
            // Delegated to the root node.
            _root.ClearAllModuleRootNode();
        }

        public IProjectFileOperations CreateNewProjectFileOperator()
        {            
            // The new operator has its own root node and shares no state with this one.
            return new ProjectFileOper();
        }

        public void Reset()
        {
            DeattachAllModuleLoader();
            // Clearing loaders comes first, then the stored path is dropped.
            ProjectFilePath = null;
        }

        public void Read(string filePath)
        {
            // The handle starts at Zero so the finally block closes only a handle that was
            // actually opened. The path is stored before loading, so it is set even if loading
            // fails.
            IntPtr root = IntPtr.Zero;
            // Store the project file path
            ProjectFilePath = filePath;
            try
            {
                root = PfsHelpFunctionCommon.pfsLoadFile(filePath, true);
                if (root == IntPtr.Zero)
                {
                    // With a zero handle the finally block skips pfsClose.
                    throw new Exception("Invalid project file.");
                }
                // The root must receive the handle before Read uses it.
                _root.SetParam(root);
                _root.Read();
            }
            finally
            {
                // Runs on success and on exception, so the loaded file is always released.
                if (root != IntPtr.Zero)
                {
                    PfsHelpFunctionCommon.pfsClose(ref root);
                }
            }
        }

        public bool Write(string filePath)
        {
            IntPtr root = IntPtr.Zero;
            // Store the project file path
            ProjectFilePath = filePath;

            try
            {
                // pfsCreate starts an empty PFS document that the root fills before it is saved.
                root = PfsHelpFunctionCommon.pfsCreate();  
                _root.SetParam(root);
                _root.Write();
                // Save the project file
                PfsHelpFunctionCommon.pfsWrite(root, filePath);
                // Returns only true; any failure leaves as an exception after the handle is
                // closed.
                return true;
            }
            finally
            {
                // Dispose
                if (root != IntPtr.Zero)
                {
                    // The handle is closed after pfsWrite, and also when writing throws.
                    PfsHelpFunctionCommon.pfsClose(ref root);
                }
            }
        }
        #endregion
    }
}
