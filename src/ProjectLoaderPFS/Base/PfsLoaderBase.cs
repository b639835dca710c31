using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.Base
{
    /// <summary>
    /// A class representing a base class of all the project node loaders
    /// </summary>
    public abstract class PfsLoaderBase : IPfsNodeLoader
    {
        /// <summary>
        /// Set from the constructor argument. A subclass may replace it in ReadData, and
        /// ProjectData returns whatever it holds at the time.
        /// </summary>
        protected IProjectData ProjData;

        /// <summary>
        /// Abstract method to read data from target pfs.
        /// </summary>
        /// <param name="targetHandle">pfs file handle.</param>
        public abstract void ReadData(System.IntPtr targetHandle);

        /// <summary>
        /// Abstract method to writes data to target pfs with target pfs handle. 
        /// </summary>
        /// <param name="targetHandle">pfs file handle.</param>
        public abstract void WriteData(System.IntPtr targetHandle);

        /// <summary>
        /// Initializes a new instance of <see cref="PfsLoaderBase"/> class. 
        /// </summary>
        /// <param name="projData">The project data.</param>
        protected PfsLoaderBase(IProjectData projData)
        {
            ProjData = projData;
        }

        /// <summary>
        /// Gets <see cref="IProjectData"/> instance. This instance is the source data to be write to file, or the data had been read from file.
        /// </summary>
        public IProjectData ProjectData
        {
            // After ReadData this is the loader's current data, which is not necessarily the
            // instance passed to the constructor.
            get { return ProjData; }
        }
    }
}
