using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace TORTALIX.General
{
    /// <summary>
    /// Sends an e-mail through the default mail program via Simple MAPI (mapi32.dll).
    /// </summary>
    public class Mapi
    {
        private const int MAPI_ORIG = 0;
        private const int MAPI_TO = 1;
        private const int MAPI_CC = 2;
        private const int MAPI_BCC = 3;
        private const int MAPI_LOGON_UI = 0x00000001;
        private const int MAPI_DIALOG = 0x00000008;
        private const int SUCCESS_SUCCESS = 0;

        /// <summary>
        /// Field order and types must match the native MapiMessage layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int Reserved;
            public string Subject;
            public string NoteText;
            public string MessageType;
            public string DateReceived;
            public string ConversationID;
            public int Flags;
            public IntPtr Originator;
            public int RecipCount;
            public IntPtr Recips;
            public int FileCount;
            public IntPtr Files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiRecipDesc
        {
            public int Reserved;
            public int RecipClass;
            public string Name;
            public string Address;
            public int EIDSize;
            public IntPtr EntryID;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiFileDesc
        {
            public int Reserved;
            public int Flags;
            public int Position;
            public string PathName;
            public string FileName;
            public IntPtr FileType;
        }

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr Session, IntPtr UIParam, MapiMessage Message, int Flags, int Reserved);

        private List<MapiRecipDesc> _Recipients = new List<MapiRecipDesc>();
        private List<string> _AttachedFiles = new List<string>();
        private int _LastError;

        public int LastError
        {
            get { return _LastError; }
        }

        private void AddRecipient(string Name, string Address, int RecipClass)
        {
            MapiRecipDesc Recip = new MapiRecipDesc();
            Recip.RecipClass = RecipClass;
            Recip.Name = Name;
            Recip.Address = "SMTP:" + Address;
            _Recipients.Add(Recip);
        }

        public void AddRecip(string Name, string Address)
        {
            AddRecipient(Name, Address, MAPI_TO);
        }

        public void AddRecipCC(string Name, string Address)
        {
            AddRecipient(Name, Address, MAPI_CC);
        }

        public void AddRecipBCC(string Name, string Address)
        {
            AddRecipient(Name, Address, MAPI_BCC);
        }

        public void Attach(string FileName)
        {
            _AttachedFiles.Add(FileName);
        }

        /// <summary>
        /// Interactive shows the message in the mail program for the user to send; otherwise it is
        /// sent directly. Returns false if MAPI reports a failure (see LastError).
        /// </summary>
        public bool Send(string Subject, string Body, bool Interactive)
        {
            MapiMessage Message = new MapiMessage();
            Message.Subject = Subject;
            Message.NoteText = Body;
            List<IntPtr> Allocated = new List<IntPtr>();
            try
            {
                Message.RecipCount = _Recipients.Count;
                Message.Recips = MakeArray(_Recipients, Allocated);
                List<MapiFileDesc> Files = new List<MapiFileDesc>();
                foreach (string FileName in _AttachedFiles)
                {
                    MapiFileDesc File = new MapiFileDesc();
                    File.Position = -1;
                    File.PathName = FileName;
                    File.FileName = Path.GetFileName(FileName);
                    Files.Add(File);
                }
                Message.FileCount = Files.Count;
                Message.Files = MakeArray(Files, Allocated);
                int Flags = Interactive ? MAPI_LOGON_UI | MAPI_DIALOG : 0;
                _LastError = MAPISendMail(IntPtr.Zero, IntPtr.Zero, Message, Flags, 0);
                return _LastError == SUCCESS_SUCCESS;
            }
            finally
            {
                foreach (IntPtr Block in Allocated)
                    Marshal.FreeHGlobal(Block);
            }
        }

        /// <summary>
        /// Lays the items out one after the other in unmanaged memory, as MAPI expects arrays.
        /// </summary>
        private static IntPtr MakeArray<T>(List<T> Items, List<IntPtr> Allocated)
        {
            if (Items.Count == 0)
                return IntPtr.Zero;
            int Size = Marshal.SizeOf(typeof(T));
            IntPtr Block = Marshal.AllocHGlobal(Size * Items.Count);
            Allocated.Add(Block);
            for (int i = 0; i < Items.Count; i++)
                Marshal.StructureToPtr(Items[i], new IntPtr(Block.ToInt64() + i * Size), false);
            return Block;
        }
    }
}
