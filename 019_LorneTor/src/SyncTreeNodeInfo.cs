/*
 * Holds the per-node sync state for a SyncTree: the item on disk, an optional old item, the
 * planned action, a delete flag, an archive setting, and the outcome with any error message.
 * Derived properties turn these into an effective action, a sort key, readable notes, copy and
 * move tests and a size to count. Changing Action or Delete through their setters recomputes
 * Archive for files whose archiving is not off.
 */
namespace LorneTor {

	using System;
	using System.Collections.Specialized;
	using System.Text;

	using TORTALIX.General;

	public class SyncTreeNodeInfo {
		#region Fields

		/// <summary>
		/// Flag storage. The BitVector32 indexer takes a bit mask, so masks 1 and 2 below are
		/// separate bits, and a further flag would need mask 4.
		/// </summary>
		private BitVector32 _Bits;
		/// <summary>
		/// Item is set to the new item, the item to be created.
		/// OldItem, if set, is the item to be deleted or changed.
		/// </summary>
		private DualDirectoryListItem _Item;
		private DualDirectoryListItem _OldItem;

		private SyncActionType _Action;

		private SyncArchiveType _Archive;

		private SyncResult _Result;
		private string _ErrorMessage;

		#endregion

		#region Constructor

		public SyncTreeNodeInfo(Side PrimarySide, DualDirectoryListItem Item) {
			this._Item = Item;
		}

		/// <summary>
		/// Delete is written to the private bit directly, so no Archive recompute happens during
		/// construction.
		/// </summary>
		public SyncTreeNodeInfo(Side PrimarySide, DualDirectoryListItem Item, DualDirectoryListItem OldItem, SyncActionType Action, bool Delete) {
			this._Item = Item;
			this._OldItem = OldItem;
			this._Action = Action;
			this._DeleteBit = Delete;
		}

		#endregion

		#region Item

		public DualDirectoryListItem Item {
			get {
				return this._Item;
			}
			set {
				this._Item = value;
			}
		}

		public DualDirectoryListItem OldItem {
			get {
				return this._OldItem;
			}
			set {
				this._OldItem = value;
			}
		}

		public SyncActionType Action {
			get {
				return this._Action;
			}
			// Archive is recomputed after the new action is stored, because GetArchiveTypeByAction
			// reads this node. Folders and nodes with archiving off keep their setting.
			set {
				if (this._Action == value) { // no change
					return;
				}
				this._Action = value;

				if (this.Item.File && this.Archive != SyncArchiveType.Off) {
					this.Archive = SyncArchive.GetArchiveTypeByAction(this);
				}
			}
		}

		/// <summary>
		/// The delete flag overrides whatever Action holds.
		/// </summary>
		public SyncActionType EffectiveAction {
			get {
				if (this.Delete) {
					return SyncActionType.Delete;
				}
				return this.Action;
			}
		}

		public string ActionSortValue {
			get {
				// Concatenates the numeric effective action, the numeric side, and 0 for a folder
				// or 1 for a file. For example, action value 3 on side value 1 for a folder gives
				// 310.
				return ((int)this.EffectiveAction).ToString() + ((int)this.Item.Side).ToString() + (this.Item.Directory ? "0" : "1");
			}
		}

		private bool _DeleteBit {
			get {
				return this._Bits[1];
			}
			set {
				this._Bits[1] = value;
			}
		}

		public bool Delete {
			get {
				return this._DeleteBit;
			}
			// Same Archive recompute as the Action setter, skipped when the value is unchanged.
			set {
				if (this._DeleteBit == value) { // no change
					return;
				}
				this._DeleteBit = value;
				if (this.Item.File && this.Archive != SyncArchiveType.Off) {
					this.Archive = SyncArchive.GetArchiveTypeByAction(this);
				}
			}
		}

		private bool _SpecialAttentionBit {
			get {
				return this._Bits[2];
			}
			set {
				this._Bits[2] = value;
			}
		}

		public bool SpecialAttention {
			get {
				return this._SpecialAttentionBit;
			}
			set {
				this._SpecialAttentionBit = value;
			}
		}

		/// <summary>
		/// Gives a folder with no action a copy action away from the side it exists on, and returns
		/// whether it did. Folders on both sides, files and nodes that already have an action are
		/// left alone.
		/// </summary>
		public bool CheckItemShouldHaveActionBecauseChildrenCopy() {
			if (this.Item.Directory && this.Action == SyncActionType.None) {
				switch (this.Item.Side) {
					case Side.Left:
						this.Action = SyncActionType.CopyLeftToRight;
						return true;
					case Side.Right:
						this.Action = SyncActionType.CopyRightToLeft;
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True when a copy or move runs against the item's write-time comparison: below zero for
		/// left-to-right actions, above zero for right-to-left. Deleted nodes and items on one side
		/// only give false.
		/// </summary>
		public bool OlderDate {
			get {
				if (this.Delete) {
					return false;
				}
				if (this.Item.HasBoth) {
					switch (this.Action) {
						case SyncActionType.CopyLeftToRight:
						case SyncActionType.MoveLeftToRight:
						case SyncActionType.MoveLeftToRightDeleteStage:
							if (this.Item.CompareLastWriteTime() < 0) {
								return true;
							}
							break;
						case SyncActionType.CopyRightToLeft:
						case SyncActionType.MoveRightToLeft:
						case SyncActionType.MoveRightToLeftDeleteStage:
							if (this.Item.CompareLastWriteTime() > 0) {
								return true;
							}
							break;
					}
				}
				return false;
			}
		}

		public string ActionNotes {
			get {
				StringBuilder ReportString = new StringBuilder();

				// Builds a sentence such as: File exists on left side and will be copied from left
				// to right. The delete flag wins over Action, and an unlisted side or action
				// throws.
				if (this.Item.Directory) {
					ReportString.Append("Folder");
				} else {
					ReportString.Append("File");
				}
				ReportString.Append(" exists on ");
				switch (this.Item.Side) {
					case Side.Both:
						ReportString.Append("both sides");
						break;
					case Side.Left:
						ReportString.Append("left side");
						break;
					case Side.Right:
						ReportString.Append("right side");
						break;
					default:
						throw new Exception("Invalid side");
				}
				ReportString.Append(" and ");
				if (this.Delete) {
					ReportString.Append("will be deleted");
				} else {
					switch (this.Action) {
						case SyncActionType.None:
							ReportString.Append("has no action");
							break;
						case SyncActionType.Unknown:
							ReportString.Append("the action must be set");
							break;
						case SyncActionType.ModifiedOnBothSides:
							ReportString.Append("is modified on both sides so the direction must be set");
							break;
						case SyncActionType.CopyLeftToRight:
							ReportString.Append("will be copied from left to right");
							break;
						case SyncActionType.CopyRightToLeft:
							ReportString.Append("will be copied from right to left");
							break;
						case SyncActionType.MoveLeftToRight:
						case SyncActionType.MoveLeftToRightDeleteStage:
							ReportString.Append("will be moved from left to right - by copying and then deleting on left");
							break;
						case SyncActionType.MoveRightToLeft:
						case SyncActionType.MoveRightToLeftDeleteStage:
							ReportString.Append("will be moved from right to left - by copying and then deleting on right");
							break;
						case SyncActionType.StampLeftToRight:
							ReportString.Append("time stamp only will be copied from left to right");
							break;
						case SyncActionType.StampRightToLeft:
							ReportString.Append("time stamp only will be copied from right to left");
							break;
						case SyncActionType.Delete:
							ReportString.Append("will be deleted");
							break;
						default:
							throw new Exception("Invalid Action");
					}
				}
				return ReportString.ToString();
			}
		}

		/// <summary>
		/// Stamp-only and move actions also count as copies.
		/// </summary>
		public bool WillBeCopied {
			get {
				return this.Action == SyncActionType.CopyLeftToRight || this.Action == SyncActionType.CopyRightToLeft || this.StampWillBeCopied || this.WillBeMoved;
			}
		}

		public bool StampWillBeCopied {
			get {
				return this.Action == SyncActionType.StampLeftToRight || this.Action == SyncActionType.StampRightToLeft;
			}
		}

		public bool WillBeMoved {
			get {
				return this.Action == SyncActionType.MoveLeftToRight || this.Action == SyncActionType.MoveRightToLeft || this.Action == SyncActionType.MoveLeftToRightDeleteStage || this.Action == SyncActionType.MoveRightToLeftDeleteStage;
			}
		}

		/// <summary>
		/// Returns the size of the side the action reads from. Undecided and delete actions use the
		/// larger of the two sizes, and None counts nothing.
		/// </summary>
		public long PrimarySize {
			get {
				switch (this.Action) {
					case SyncActionType.None:
						return 0;
					case SyncActionType.Unknown:
					case SyncActionType.ModifiedOnBothSides:
					case SyncActionType.Delete:
						return Math.Max(this.Item.LeftSize, this.Item.RightSize);
					case SyncActionType.CopyLeftToRight:
					case SyncActionType.StampLeftToRight:
					case SyncActionType.MoveLeftToRight:
					case SyncActionType.MoveLeftToRightDeleteStage:
						return this.Item.LeftSize;
					case SyncActionType.CopyRightToLeft:
					case SyncActionType.StampRightToLeft:
					case SyncActionType.MoveRightToLeft:
					case SyncActionType.MoveRightToLeftDeleteStage:
						return this.Item.RightSize;
					default:
						throw new Exception("Invalid action");
				}
			}
		}

		#endregion

		#region Archive

		public SyncArchiveType Archive {
			get {
				return this._Archive;
			}
			set {
				this._Archive = value;
			}
		}

		public string ArchiveNotes {
			get {
				return SyncArchive.ArchiveNotes(this);
			}
		}

		#endregion

		#region Result

		public SyncResult Result {
			get {
				return this._Result;
			}
			set {
				this._Result = value;
			}
		}

		public string ErrorMessage {
			get {
				return this._ErrorMessage;
			}
			set {
				this._ErrorMessage = value;
			}
		}

		/// <summary>
		/// Nodes without an error sort first; two messages are compared with string.CompareTo,
		/// which is culture-sensitive.
		/// </summary>
		public int CompareErrorMessage(SyncTreeNodeInfo AnotherItem) {
			if (this.ErrorMessage == null && AnotherItem.ErrorMessage == null) {
				return 0;
			}
			if (this.ErrorMessage == null) {
				return -1;
			}
			if (AnotherItem.ErrorMessage == null) {
				return 1;
			}
			return this.ErrorMessage.CompareTo(AnotherItem.ErrorMessage);
		}
		#endregion
	}
}
