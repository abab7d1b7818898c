using System;
using TORTALIX.General;

namespace TORTALIX.MSLive {
    /// <summary>
    /// Tree used for retrieving data about SkyDrive folder and file structure
    /// </summary>
    internal class SkyDriveTree : Tree<SkyDriveTreeNodeInfo> {
        /// <summary>
        /// Creates new <see cref="SkyDriveTree"/> containing specified <paramref name="RootDir"/>
        /// </summary>
        /// <param name="RootDir">Root directory of this tree</param>
        public SkyDriveTree(SkyDriveTreeNodeInfo RootDir) : base(RootDir) { }

        /// <summary>
        /// Gets value of this tree converted to <see cref="String"/>
        /// </summary>
        /// <returns>Value of this tree as <see cref="String"/></returns>
        public override string ValueToString() {
            // Value is the node info passed to the constructor; a null Value throws here rather
            // than yielding an empty name.
            return Value.Name;
        }

        /// <summary>
        /// Create new <see cref="SkyDriveTree"/>
        /// </summary>
        /// <param name="Value">Root directory of new tree</param>
        /// <returns>A new <see cref="SkyDriveTree"/></returns>
        protected override Tree<SkyDriveTreeNodeInfo> CreateNewChild(SkyDriveTreeNodeInfo Value) {
            // Child nodes are built through this override so every subtree is a SkyDriveTree and
            // keeps the Name-based string form below.
            return new SkyDriveTree(Value);
        }
    }

    /// <summary>
    /// Class for storing folder/file information for SkyDrive trees
    /// </summary>
    internal class SkyDriveTreeNodeInfo {
        /// <summary>
        /// holds read-only value for <see cref="Name"/>
        /// </summary>
        private string _Name;
        /// <summary>
        /// holds read-only value for <see cref="Id"/>
        /// </summary>
        private string _Id;

        /// <summary>
        /// Creates new <see cref="SkyDriveTreeNodeInfo"/> containing specified <paramref name="Name"/> and <paramref name="Id"/>
        /// </summary>
        /// <param name="Name"><see cref="Name"/></param>
        /// <param name="Id"><see cref="Id"/></param>
        public SkyDriveTreeNodeInfo(string Name, string Id) {
            // Name and Id are stored exactly as given, with no null or empty check, and cannot
            // change afterwards.
            _Name = Name;
            _Id = Id;
        }

        /// <summary>
        /// Name of this folder/file
        /// </summary>
        public string Name {
            get { return _Name; }
        }

        /// <summary>
        /// Id of this folder/file in the SkyDrive
        /// </summary>
        public string Id {
            get { return _Id; }
        }

        /// <summary>
        /// Converts this object into string representation
        /// </summary>
        /// <returns><see cref="String"/> representation of this object</returns>
        public override string ToString() {
            // Returns only the name, so two entries with the same name and different ids print
            // identically; use Id to tell them apart.
            return Name;
        }
    }
}
