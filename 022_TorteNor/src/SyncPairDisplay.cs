using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using LorneTor;
using TORTALIX.General;

namespace TorteNor
{
    /// <summary>
    /// Control that paints one sync pair and treats the strips at its left and right edges, each
    /// one image wide, as clickable image areas.
    /// </summary>
    public class SyncPairDisplay : Control
    {
        private SyncPair _SyncPair;
        private SyncLogic _CustomSyncLogic;
        private bool _MultiplePairs;
        private SyncPairImageSize _ImageSize;
        private string _LeftFileName;
        private string _RightFileName;
        private bool _ShowDescription;
        private bool _ShowLogic;
        private bool _ShowStatus;
        private bool _AllowImageClick;
        private EventHandler LeftImageClickEvent;
        private EventHandler RightImageClickEvent;

        public SyncPairDisplay()
        {
            _ImageSize = SyncPairImageSize.Large;
            _LeftFileName = String.Empty;
            _RightFileName = String.Empty;
            _ShowDescription = true;
            _ShowLogic = true;
            DoubleBuffered = true;
        }

        [Browsable(false)]
        public SyncPair SyncPair
        {
            get
            {
                return _SyncPair;
            }
            set
            {
                // Unchanged assignments skip Invalidate, so setting the same pair again does not
                // force a repaint.
                if (_SyncPair == value)
                {
                    return;
                }
                _SyncPair = value;
                Invalidate();
            }
        }

        [Browsable(false)]
        public SyncLogic CustomSyncLogic
        {
            get
            {
                return _CustomSyncLogic;
            }
            set
            {
                if (_CustomSyncLogic == value)
                {
                    return;
                }
                _CustomSyncLogic = value;
                Invalidate();
            }
        }

        public bool MultiplePairs
        {
            get
            {
                return _MultiplePairs;
            }
            set
            {
                // Changing this does not call Invalidate, so the new value only shows on the next
                // repaint caused by something else.
                _MultiplePairs = value;
            }
        }

        public SyncPairImageSize ImageSize
        {
            get
            {
                return _ImageSize;
            }
            set
            {
                if (_ImageSize == value)
                {
                    return;
                }
                _ImageSize = value;
                Invalidate();
            }
        }

        public String LeftFileName
        {
            get
            {
                return _LeftFileName;
            }
            set
            {
                if (_LeftFileName == value)
                {
                    return;
                }
                _LeftFileName = value;
                Invalidate();
            }
        }

        public String RightFileName
        {
            get
            {
                return _RightFileName;
            }
            set
            {
                if (_RightFileName == value)
                {
                    return;
                }
                _RightFileName = value;
                Invalidate();
            }
        }

        public bool ShowDescription
        {
            get
            {
                return _ShowDescription;
            }
            set
            {
                // Like the other Show flags, this takes effect on the next paint, not at once.
                _ShowDescription = value;
            }
        }

        public bool ShowLogic
        {
            get
            {
                return _ShowLogic;
            }
            set
            {
                _ShowLogic = value;
            }
        }

        public bool ShowStatus
        {
            get
            {
                return _ShowStatus;
            }
            set
            {
                _ShowStatus = value;
            }
        }
        
        [DefaultValue(false)]
        public bool AllowImageClick
        {
            get
            {
                return _AllowImageClick;
            }
            set
            {
                _AllowImageClick = value;
            }            
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // The hand cursor is only shown while image clicks are allowed, so the pointer never
            // suggests a click that OnMouseUp would ignore.
            if (!AllowImageClick)
            {
                return;
            }

            // The hot zone width follows ImageSize, so changing the image size moves both click
            // areas with it.
            int imageWidth = SyncLocationImage.GetImageSize(ImageSize).Width;

            if (e.X < imageWidth)
            {
                Cursor = Cursors.Hand;
                return;
            }
            // The right zone is measured from the control's right edge. For example, with Width
            // 400 and a 48-pixel image, X above 352 counts as the right image.
            if (e.X > Width - imageWidth)
            {
                Cursor = Cursors.Hand;
                return;
            }
            Cursor = Cursors.Default;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Clicks are dropped while the app reports busy, so a click cannot start a second
            // operation during staging or comparing.
            if (AppStatus.Busy)
            {
                return;
            }

            if (!AllowImageClick)
            {
                return;
            }

            int imageWidth = SyncLocationImage.GetImageSize(ImageSize).Width;

            // The left zone is tested first. On a control narrower than two images the zones
            // overlap, and a click in the overlap fires only the left event.
            if (e.X < imageWidth)
            {
                OnLeftImageClick();
                return;
            }
            if (e.X > Width - imageWidth)
            {
                OnRightImageClick();
            }
        }

        protected virtual void OnLeftImageClick()
        {
            if (LeftImageClickEvent != null)
            {
                // Handlers receive a null sender, so they cannot use sender to find this control.
                LeftImageClickEvent(null, new EventArgs());
            }
        }

        public event EventHandler LeftImageClick
        {
            add
            {
                // Explicit accessors keep the delegate in a field so that OnLeftImageClick can
                // invoke it directly.
                LeftImageClickEvent = (EventHandler)Delegate.Combine(LeftImageClickEvent, value);
            }
            remove
            {
                LeftImageClickEvent = (EventHandler)Delegate.Remove(LeftImageClickEvent, value);
            }
        }

        protected virtual void OnRightImageClick()
        {
            if (RightImageClickEvent != null)
            {
                RightImageClickEvent(null, new EventArgs());
            }
        }

        public event EventHandler RightImageClick
        {
            add
            {
                RightImageClickEvent = (EventHandler)Delegate.Combine(RightImageClickEvent, value);
            }
            remove
            {
                RightImageClickEvent = (EventHandler)Delegate.Remove(RightImageClickEvent, value);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            SyncPair syncPair;
            // With several pairs selected, a placeholder pair with dotted paths is drawn in place
            // of any single assigned pair.
            if (MultiplePairs)
            {
                syncPair = new SyncPair();
                syncPair.LeftSyncLocation.Path = "........";
                syncPair.RightSyncLocation.Path = "........";
            }
            else
            {
                syncPair = SyncPair;
            }
            // In the designer, sample paths are drawn when no pair is set, so the control stays
            // visible on the form.
            if (DesignMode && (syncPair == null))
            {
                syncPair = new SyncPair();
                syncPair.LeftSyncLocation.Path = "C:\\Source1";
                syncPair.RightSyncLocation.Path = "C:\\Source2";
            }
            // At runtime, with no pair and a single-pair mode, nothing beyond the base paint is
            // drawn.
            if (syncPair == null)
            {
                return;
            }
            DrawSyncPair.Draw(syncPair, ImageSize, e.Graphics, ClientRectangle, Font, ShowDescription, ShowLogic, ShowStatus, true, 1, CustomSyncLogic, LeftFileName, RightFileName);
        }
    }
}
