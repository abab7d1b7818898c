using System.Drawing;
using LorneTor;
using TorteNor.Properties;

namespace TorteNor
{
	/// <summary>
	/// The icon of a planned action. Colours follow the sides: red for an item only on the left,
	/// green for one only on the right, yellow for one on both sides.
	/// </summary>
	internal static class SyncActionImage
	{
		public static Image ActionImage(SyncActionType Action, Side Side)
		{
			switch (Action)
			{
				case SyncActionType.Unknown:
					return Resources.Question16;
				case SyncActionType.ModifiedOnBothSides:
					return Resources.Exclaim16;
				case SyncActionType.CopyLeftToRight:
					return Side == Side.Left ? Resources.ArrowRightRed16 : Resources.ArrowRightYellow16;
				case SyncActionType.CopyRightToLeft:
					return Side == Side.Right ? Resources.ArrowLeftGreen16 : Resources.ArrowLeftYellow16;
				case SyncActionType.StampLeftToRight:
					return Resources.ClockRightYellow16;
				case SyncActionType.StampRightToLeft:
					return Resources.ClockLeftYellow16;
				case SyncActionType.MoveLeftToRight:
					return Side == Side.Left ? Resources.ArrowRightRedMove16 : Resources.ArrowRightYellowMove16;
				case SyncActionType.MoveRightToLeft:
					return Side == Side.Right ? Resources.ArrowLeftGreenMove16 : Resources.ArrowLeftYellowMove16;
				case SyncActionType.MoveLeftToRightDeleteStage:
				case SyncActionType.MoveRightToLeftDeleteStage:
					return Resources.ArrowDelete16;
				case SyncActionType.Delete:
					switch (Side)
					{
						case Side.Left:
							return Resources.TrashRed16;
						case Side.Right:
							return Resources.TrashGreen16;
						default:
							return Resources.TrashYellow16;
					}
				default:
					return null;
			}
		}
	}

	/// <summary>
	/// The icon of an item that is archived before it is overwritten or deleted.
	/// </summary>
	internal static class SyncArchiveImage
	{
		public static Image ArchiveImage(SyncArchiveType Archive)
		{
			return Archive == SyncArchiveType.Yes ? Resources.Archive16 : null;
		}
	}
}
