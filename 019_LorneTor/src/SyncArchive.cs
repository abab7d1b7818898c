/*
 * Decides whether a file touched by a sync should be archived before it is overwritten or deleted,
 * and produces text explaining that decision. GetInitialArchiveType runs the gating checks in
 * order: directory, then the archiving switch, then the include/exclude patterns. Only after those
 * does it hand over to GetArchiveTypeByAction, which judges by the planned action. ArchiveNotes
 * turns the decision already stored on a pending item into user text, and ArchivedNotes does the
 * same for a history item after a run. CheckArchiveBaseDirs verifies that each pair's archive
 * folder exists when archiving is on.
 */
using TORTALIX.General;
using System;

namespace LorneTor
{
    public static class SyncArchive
    {
        /// <summary>
        /// The checks run in a fixed order and the first that applies wins: a directory is None
        /// even when archiving is off, and Off is reported before any pattern test. The path tested
        /// against the patterns joins DirPath with the file name taken from the pair's primary
        /// file-name side.
        /// </summary>
        public static SyncArchiveType GetInitialArchiveType(bool ArchivingOn, SyncOptions SyncOptions, SyncPair SyncPair, string DirPath, SyncTree Item)
        {
            if (Item.Value.Item.Directory == true)
            {
                return SyncArchiveType.None;
            }

            if (ArchivingOn == false)
            {
                return SyncArchiveType.Off;
            }

            if (MatchesPatterns(SyncOptions, FileTools.CombinePath(DirPath, Item.Value.Item.GetFileName(SyncPair.PrimaryFileNameSide))) == false)
            {
                return SyncArchiveType.NoPatternMatch;
            }

            return GetArchiveTypeByAction(Item.Value);
        }

        /// <summary>
        /// The Delete flag is checked before Action, so a deleted item is Yes whatever its action.
        /// Copy-like actions archive only when the file exists on both sides, because only then is
        /// there a target copy to overwrite; CopyLeftToRight of a file present only on the left
        /// gives No. Moves are always Yes, stamps always No, and any other action value throws.
        /// </summary>
        public static SyncArchiveType GetArchiveTypeByAction(SyncTreeNodeInfo Item)
        {
            if (Item.Delete == true)
            {
                return SyncArchiveType.Yes;
            }

            switch (Item.Action)
            {
                case SyncActionType.None:
                    return SyncArchiveType.None;

                case SyncActionType.Unknown:
                case SyncActionType.ModifiedOnBothSides:
                case SyncActionType.CopyLeftToRight:
                case SyncActionType.CopyRightToLeft:
                    if (Item.Item.HasBoth == true)
                    {
                        return SyncArchiveType.Yes;
                    }
                    else
                    {
                        return SyncArchiveType.No;
                    }

                case SyncActionType.MoveLeftToRight:
                case SyncActionType.MoveRightToLeft:
                case SyncActionType.MoveLeftToRightDeleteStage:
                case SyncActionType.MoveRightToLeftDeleteStage:
                    return SyncArchiveType.Yes;

                case SyncActionType.StampLeftToRight:
                case SyncActionType.StampRightToLeft:
                    return SyncArchiveType.No;

                default:
                    throw new Exception("Unknown SyncActionType");
            }
        }

        /// <summary>
        /// Skip is true here when the path passes the include stage. An empty include list lets
        /// every path through; otherwise a single matching include pattern is enough. Exclude
        /// patterns are checked afterwards and win over includes, so a path matching both an
        /// include and an exclude pattern returns false. With both lists empty every path returns
        /// true.
        /// </summary>
        public static bool MatchesPatterns(SyncOptions SyncOptions, string FilePath)
        {
            string[] FileIncludePatterns = SyncOptions.ArchiveIncludePatterns;
            string[] FileExcludePatterns = SyncOptions.ArchiveExcludePatterns;

            bool Skip = false;

            if (FileIncludePatterns.Length == 0)
            {
                Skip = true;
            }
            else
            {
                foreach (string Pattern in FileIncludePatterns)
                {
                    if (FileTools.PathPatternMatch(Pattern, FilePath, false, false) == true)
                    {
                        Skip = true;
                        break;
                    }
                }
            }

            if (Skip == false)
            {
                return false;
            }

            foreach (string Pattern in FileExcludePatterns)
            {
                if (FileTools.PathPatternMatch(Pattern, FilePath, false, false) == true)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the text from the Archive value already stored on the item and does not recompute
        /// it. For Yes, a set Delete flag picks the text by the item's side. Otherwise the action
        /// picks it, and a move whose target side already holds the file reports both the
        /// overwritten copy and the deleted one. Unknown archive types, sides or actions throw.
        /// </summary>
        public static string ArchiveNotes(SyncTreeNodeInfo Item)
        {
            switch (Item.Archive)
            {
                case SyncArchiveType.None:
                    return string.Empty;

                case SyncArchiveType.Off:
                    return "Archiving is turned off.  It can be turned on in the project and sync pair settings.";

                case SyncArchiveType.NoPatternMatch:
                    return "File does not match archiving file patterns";

                case SyncArchiveType.No:
                    return "No archiving is required";

                case SyncArchiveType.Yes:
                    {
                        if (Item.Delete == true)
                        {
                            switch (Item.Item.Side)
                            {
                                case Side.Both:
                                    return "Files to be deleted on both sides will be archived";

                                case Side.Left:
                                    return "File to be deleted on left side will be archived";

                                case Side.Right:
                                    return "File to be deleted on right side will be archived";

                                default:
                                    throw new Exception("Invalid side");
                            }
                        }

                        switch (Item.Action)
                        {
                            case SyncActionType.None:
                            case SyncActionType.StampLeftToRight:
                            case SyncActionType.StampRightToLeft:
                                return string.Empty;

                            case SyncActionType.Unknown:
                            case SyncActionType.ModifiedOnBothSides:
                                return "File to be overwritten will be archived";

                            case SyncActionType.CopyLeftToRight:
                                return "File to be overwritten on right will be archived";

                            case SyncActionType.CopyRightToLeft:
                                return "File to be overwritten on left will be archived";

                            case SyncActionType.MoveLeftToRight:
                            case SyncActionType.MoveLeftToRightDeleteStage:
                                // HasRight decides whether a left-to-right move also overwrites an
                                // existing file on the right, which adds the overwrite to the
                                // text.
                                if (Item.Item.HasRight == true)
                                {
                                    return "File to be overwritten on right will be archived and file to be deleted on left side will be archived";
                                }
                                else
                                {
                                    return "File to be deleted on left side will be archived";
                                }

                            case SyncActionType.MoveRightToLeft:
                            case SyncActionType.MoveRightToLeftDeleteStage:
                                if (Item.Item.HasLeft == true)
                                {
                                    return "File to be overwritten on left will be archived and file to be deleted on right side will be archived";
                                }
                                else
                                {
                                    return "File to be deleted on right side will be archived";
                                }

                            default:
                                throw new Exception("Invalid Action");
                        }
                    }

                default:
                    throw new Exception("Invalid archive type");
            }
        }

        /// <summary>
        /// Explains a finished run from the history item's Action and Archived flag. Action None
        /// yields empty text before Archived is read. When nothing was archived, every listed
        /// action gives the same sentence. Unknown and ModifiedOnBothSides are not listed in either
        /// switch, so they reach the default branch and throw. Delete is handled as an action here,
        /// with the item's side choosing the text.
        /// </summary>
        public static string ArchivedNotes(HistoryTreeNodeInfo Item)
        {
            if (Item.Action == SyncActionType.None)
            {
                return string.Empty;
            }

            if (Item.Archived == false)
            {
                switch (Item.Action)
                {
                    case SyncActionType.None:
                        return string.Empty;

                    case SyncActionType.CopyLeftToRight:
                    case SyncActionType.CopyRightToLeft:
                    case SyncActionType.StampLeftToRight:
                    case SyncActionType.StampRightToLeft:
                    case SyncActionType.MoveLeftToRight:
                    case SyncActionType.MoveRightToLeft:
                    case SyncActionType.MoveLeftToRightDeleteStage:
                    case SyncActionType.MoveRightToLeftDeleteStage:
                    case SyncActionType.Delete:
                        return "No archiving was done";

                    default:
                        throw new Exception("Invalid Action");
                }
            }

            switch (Item.Action)
            {
                case SyncActionType.None:
                case SyncActionType.StampLeftToRight:
                case SyncActionType.StampRightToLeft:
                    return string.Empty;

                case SyncActionType.CopyLeftToRight:
                    return "File overwritten on right was archived";

                case SyncActionType.CopyRightToLeft:
                    return "File overwritten on left was archived";

                case SyncActionType.MoveLeftToRight:
                case SyncActionType.MoveLeftToRightDeleteStage:
                    if (Item.Item.HasRight == true)
                    {
                        return "File overwritten on right was archived and file deleted on left side was archived";
                    }
                    else
                    {
                        return "File deleted on left side was archived";
                    }

                case SyncActionType.MoveRightToLeft:
                case SyncActionType.MoveRightToLeftDeleteStage:
                    if (Item.Item.HasLeft == true)
                    {
                        return "File overwritten on left was archived and file deleted on right side was archived";
                    }
                    else
                    {
                        return "File deleted on right side was archived";
                    }

                case SyncActionType.Delete:
                    switch (Item.Item.Side)
                    {
                        case Side.Both:
                            return "Files deleted on both sides were archived";

                        case Side.Left:
                            return "File deleted on left side was archived";

                        case Side.Right:
                            return "File deleted on right side was archived";

                        default:
                            throw new Exception("Invalid side");
                    }

                default:
                    throw new Exception("Invalid Action");
            }
        }

        /// <summary>
        /// Returns true without any check when project archiving is off, and also for an empty pair
        /// array. Stops at the first pair whose folder is missing and leaves that pair's message in
        /// ErrorMessage; later pairs are not checked.
        /// </summary>
        public static bool CheckArchiveBaseDirs(SyncProject Project, SyncPair[] SyncPairs, out string ErrorMessage)
        {
            ErrorMessage = string.Empty;

            if (Project.ArchivingOn == false)
            {
                return true;
            }

            foreach (SyncPair SyncPair in SyncPairs)
            {
                if (CheckArchiveBaseDir(SyncPair, out ErrorMessage) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The folder comes from the pair's GetArchiveBaseDirToUse, and only its existence is
        /// tested.
        /// </summary>
        public static bool CheckArchiveBaseDir(SyncPair SyncPair, out string ErrorMessage)
        {
            ErrorMessage = string.Empty;

            string ArchiveBaseDir = SyncPair.GetArchiveBaseDirToUse();

            if (FileTools.DirectoryExists(ArchiveBaseDir) == false)
            {
                ErrorMessage = "Archive base folder \"" + ArchiveBaseDir + "\" does not exist.  Please check your settings.";
                return false;
            }

            return true;
        }
    }
}
