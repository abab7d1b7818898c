using System;

namespace TORTALIX.WinControls
{
    #region Task bar functionality

    /// <summary>
    /// Represents the state of the progress indicator displayed on a taskbar button.
    /// </summary>
    public enum ThumbnailProgressState
    {
        /// <summary>
        /// Values are single bits, not consecutive numbers, so don't renumber them.
        /// </summary>
        NoProgress = 0,
        Indeterminate = 1,
        Normal = 2,
        Error = 4,
        Paused = 8
    }

    #endregion


    #region Enums

    public enum FormSaveType
    {
        None = 0,
        Size = 1,
        Position = 2,
        /// <summary>
        /// Equals Size | Position (1 | 2 = 3), so it can be tested with bit masks.
        /// </summary>
        SizeAndPosition = 3
    }

    public enum RowDragOperation
    {
        /// <summary>
        /// First member, so default(RowDragOperation) is Move.
        /// </summary>
        Move,
        Link
    }


    /// <summary>
    /// Abfrage, ob Sehcritt anlässlich InitPage (Bewegungsrichtung Forward) ausgeführt werden soll
    /// </summary>
    public enum CheckInitPageType
    {
        Never, //Nie
        Always, //Immer
        MovingForwards //Nur bei Vorwärtsbewegung
    }

    /// <summary>
    /// Abfrage, ob Sehcritt anlässlich LeavePage (Bewegungsrichtung Forward) ausgeführt werden soll
    /// </summary>
    public enum CheckLeavePageType
    {
        Never, //Nie
        Always, //Immer
        MovingForwards //Nur bei Vorwärtsbewegung
    }

    /// <summary>
    /// Öffentlicher Enumerator für Dateibearbeitung (für InitFile).
    /// </summary>
    public enum FileEditActionType
    {
        /// <summary>
        /// First member, so default(FileEditActionType) is Open.
        /// </summary>
        Open,
        Save
    }

    #endregion


    #region Interfaces

    public interface IControlStateStorer
    {
        /// <summary>
        /// Grid is typed as Control, so any grid control type can be passed.
        /// </summary>
        bool GridSaveInfoExists(System.Windows.Forms.Control Grid);
        GridInfo GetGridSaveInfo(System.Windows.Forms.Control Grid);
    }

    public interface IAdvancedButtonCommon
    {
        string Text { get; set; }
        bool Visible { get; set; }
        bool Enabled { get; set; }
        bool Checked { get; set; }

        event EventHandler Click;
    }

    public interface IAdvancedToolTip
    {
        string ToolTipText { get; set; }
    }

    #endregion
}
