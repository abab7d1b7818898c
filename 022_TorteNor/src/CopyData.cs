/*
 * Holds a set of dual-listing items with the side they came from, a cut flag, the sync pair and
 * left, right and combined folder names. It keeps no logic beyond deriving which sides are
 * included.
 */
using LorneTor;

namespace TorteNor
{
    #region "Helper classes"
    internal class CopyData
	{
		private Side _Side;
		private bool _Cut;
		private SyncPair _Pair;
		private string _CombinedFolderName;
		private string _LeftFolderName;
		private string _RightFolderName;
		private DualDirectoryListItem[] _Files;

		public Side Side { get { return _Side; } set { _Side = value; } }
		/// <summary>
		/// Side.Both makes both HasLeft and HasRight true at once.
		/// </summary>
		public bool HasLeft { get { return Side == Side.Left || Side == Side.Both; } }
		public bool HasRight { get { return Side == Side.Right || Side == Side.Both; } }

		public bool Cut { get { return _Cut; } set { _Cut = value; } }
		public SyncPair Pair { get { return _Pair; } set { _Pair = value; } }
		public string CombinedFolderName { get { return _CombinedFolderName; } set { _CombinedFolderName = value; } }
		public string LeftFolderName { get { return _LeftFolderName; } set { _LeftFolderName = value; } }
		public string RightFolderName { get { return _RightFolderName; } set { _RightFolderName = value; } }
		public DualDirectoryListItem[] Files { get { return _Files; } set { _Files = value; } }
	}
    #endregion
}
