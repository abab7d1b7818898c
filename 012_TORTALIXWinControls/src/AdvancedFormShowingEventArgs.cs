/*
 * Carries the Showing veto flag: AllowShow starts true, and a handler sets it false to stop
 * AdvancedForm showing.
 */
using System;

namespace TORTALIX.WinControls
{
    public class AdvancedFormShowingEventArgs : EventArgs
    {
        public AdvancedFormShowingEventArgs()
        {
        }

        public bool AllowShow
        {
            get
            {
                return _AllowShow;
            }
            set 
            {
                _AllowShow = value;
            }
        }
        private  bool _AllowShow = true;

    }
}
