namespace TorteNor
{
	// The program's string tables. Their text is not part of the sources and is not made up here:
	// every lookup gives back its own key, so each screen and message still shows and works.

	internal static class ProtectedStrings
	{
		// The key is given with its table's name, so that where a lookup names a stored setting
		// (the Quick Folders recent list) the setting's name does not begin with a digit.
		public static string Get(int Id)
		{
			return nameof(ProtectedStrings) + Id.ToString();
		}
	}

	internal static class Language
	{
		public static string Text(int Number)
		{
			return Number.ToString();
		}

		public static string Strings(int Number)
		{
			return LorneTor.Language.Strings(Number);
		}
	}

	internal static class Strings
	{
		public static string Get(int Number)
		{
			return Number.ToString();
		}
	}

	internal static class LanguageMSG
	{
		public static string GetMessage(string MessageId)
		{
			return MessageId;
		}
	}

	internal static class LRes
	{
		public const string ArchSwitchNoGUI = nameof(ArchSwitchNoGUI);
		public const string MainFormArch001 = nameof(MainFormArch001);
		public const string MainFormArch002 = nameof(MainFormArch002);
		public const string MainFormArch003 = nameof(MainFormArch003);
		public const string MainFormArch004 = nameof(MainFormArch004);
		public const string MainFormArch005 = nameof(MainFormArch005);
		public const string MainFormArch006 = nameof(MainFormArch006);
		public const string MainFormArch007 = nameof(MainFormArch007);
		public const string MainFormArch020 = nameof(MainFormArch020);
		public const string MainFormArch040 = nameof(MainFormArch040);
		public const string MainFormArch056 = nameof(MainFormArch056);
		public const string MainFormArch057 = nameof(MainFormArch057);
		public const string MainFormArch059 = nameof(MainFormArch059);
		public const string Period = nameof(Period);
	}

	internal static class Lang
	{
		public const string MsgContinue = nameof(MsgContinue);
		public const string MsgCopy = nameof(MsgCopy);
		public const string MsgCopyingTxt = nameof(MsgCopyingTxt);
		public const string MsgDetermingWhichSideToCopy = nameof(MsgDetermingWhichSideToCopy);
		public const string MsgEndSearchRestarted = nameof(MsgEndSearchRestarted);
		public const string MsgFileNotFound = nameof(MsgFileNotFound);
		public const string MsgFilesCopied = nameof(MsgFilesCopied);
		public const string MsgFilesSynchronized = nameof(MsgFilesSynchronized);
		public const string MsgItemCopied = nameof(MsgItemCopied);
		public const string MsgNoFilesFound = nameof(MsgNoFilesFound);
		public const string MsgNoSyncSide = nameof(MsgNoSyncSide);
		public const string MsgPressF3ToSearchAgain = nameof(MsgPressF3ToSearchAgain);
		public const string MsgProcessCanceled = nameof(MsgProcessCanceled);
		public const string MsgQuestionMark = nameof(MsgQuestionMark);
		public const string MsgSearchCanceled = nameof(MsgSearchCanceled);
		public const string MsgSearchingPair = nameof(MsgSearchingPair);
		public const string MsgSelectFolderTocopySelectedTo = nameof(MsgSelectFolderTocopySelectedTo);
		public const string MsgSelectSideToCopyToAlt = nameof(MsgSelectSideToCopyToAlt);
		public const string MsgThisWillOverwriteFilesInTheDestinationPath = nameof(MsgThisWillOverwriteFilesInTheDestinationPath);
		public const string MsgUnknownFindType = nameof(MsgUnknownFindType);
		public const string MsgWhatPathToCopy = nameof(MsgWhatPathToCopy);
		public const string ProgramError = nameof(ProgramError);
		public const string TransformFormBrowseForSampleFile = nameof(TransformFormBrowseForSampleFile);
		public const string TransformFormSelectFileForSampleFile = nameof(TransformFormSelectFileForSampleFile);
		public const string TransformFormTransformFailure = nameof(TransformFormTransformFailure);
		public const string TransformFormTransformSuccessful = nameof(TransformFormTransformSuccessful);
	}

	internal static class FStr
	{
		public const string lblgooglelogin = nameof(lblgooglelogin);
		public const string msggoogleauthcode = nameof(msggoogleauthcode);
		public const string msggoogleauthcode2 = nameof(msggoogleauthcode2);
		public const string msggooglelogin = nameof(msggooglelogin);
	}

	internal static class HardCoded
	{
		public const string SyncPlan_ActionToolTip = nameof(SyncPlan_ActionToolTip);
		public const string SyncPlan_ArchiveToolTip = nameof(SyncPlan_ArchiveToolTip);
	}

	internal static class SyncPlanFormUIMsgStrings
	{
		public const string MSG_TO_BE_REPLACED_WITH_XLATED_TEXT = nameof(MSG_TO_BE_REPLACED_WITH_XLATED_TEXT);
	}
}
