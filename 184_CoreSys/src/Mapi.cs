/*
 * Logon keeps the window handle and the session handle that MAPILogon writes out, and both are
 * passed to every later call. Attach and AddRecip only add to managed lists. Send copies those
 * lists into unmanaged arrays of structures, points the message at them and frees the arrays
 * before it returns. The lists are not cleared by Send, so a second Send on the same object
 * carries the same files and recipients again. Logoff sets the session back to zero, so Dispose
 * after an explicit Logoff does nothing more.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Core.Sys
{
    /// <summary>
    /// Sends mail through Simple MAPI (MAPI32.DLL), the mail program the system has: Logon opens a
    /// session, Attach and AddRecip collect the files and addresses, Send hands the message to the
    /// mail program and Logoff ends the session. Where no mail program is installed, Logon gives
    /// false. Disposing ends the session, as Logoff does (005's task mail uses the object in a using block).
    /// </summary>
    public class Mapi : IDisposable
    {
        private const int SUCCESS_SUCCESS = 0;
        /// <summary>
        /// Lets the mail program show its own logon dialog when it needs one.
        /// </summary>
        private const int MAPI_LOGON_UI = 0x00000001;
        /// <summary>
        /// Makes MAPISendMail open the message window for the user instead of sending silently.
        /// </summary>
        private const int MAPI_DIALOG = 0x00000008;
        /// <summary>
        /// Recipient classes written to MapiRecipDesc.RecipClass; AddRecip's cc flag chooses
        /// between them.
        /// </summary>
        private const int MAPI_TO = 1;
        private const int MAPI_CC = 2;

        /// <summary>
        /// IntPtr.Zero means no open session; Logoff tests for it.
        /// </summary>
        private IntPtr _session = IntPtr.Zero;
        private IntPtr _winHandle = IntPtr.Zero;
        private readonly List<string> _attachments = new List<string>();
        /// <summary>
        /// Each entry pairs an address with true when it goes as a copy.
        /// </summary>
        private readonly List<KeyValuePair<string, bool>> _recipients = new List<KeyValuePair<string, bool>>();

        public bool Logon(IntPtr winHandle)
        {
            _winHandle = winHandle;
            try
            {
                // Any return code other than zero counts as failure; the two catches turn a
                // missing MAPI32.DLL or a missing export into false.
                return MAPILogon(winHandle, null, null, MAPI_LOGON_UI, 0, out _session) == SUCCESS_SUCCESS;
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
        }

        public void Attach(string path)
        {
            _attachments.Add(path);
        }

        public void AddRecip(string address, bool cc)
        {
            _recipients.Add(new KeyValuePair<string, bool>(address, cc));
        }

        /// <summary>
        /// Opens the mail program's message window with the subject, text, recipients and files;
        /// true when the mail program took the message.
        /// </summary>
        public bool Send(string subject, string text)
        {
            var allocated = new List<IntPtr>();
            try
            {
                var message = new MapiMessage { Subject = subject, NoteText = text };

                int recipSize = Marshal.SizeOf(typeof(MapiRecipDesc));
                // Math.Max(1, ...) keeps the block at least one structure long, so with no
                // recipients a one-slot block is still allocated while RecipCount stays 0. With 3
                // recipients and a structure size of N, the block is 3N bytes and slot i starts at
                // offset i × N.
                message.Recips = Marshal.AllocHGlobal(recipSize * Math.Max(1, _recipients.Count));
                allocated.Add(message.Recips);
                for (int i = 0; i < _recipients.Count; i++)
                {
                    var recip = new MapiRecipDesc
                    {
                        RecipClass = _recipients[i].Value ? MAPI_CC : MAPI_TO,
                        Name = _recipients[i].Key,
                        Address = "SMTP:" + _recipients[i].Key
                    };
                    // The last argument is false because the block is fresh memory with no earlier
                    // structure in it to release.
                    Marshal.StructureToPtr(recip, new IntPtr(message.Recips.ToInt64() + i * recipSize), false);
                }
                message.RecipCount = _recipients.Count;

                int fileSize = Marshal.SizeOf(typeof(MapiFileDesc));
                message.Files = Marshal.AllocHGlobal(fileSize * Math.Max(1, _attachments.Count));
                allocated.Add(message.Files);
                for (int i = 0; i < _attachments.Count; i++)
                {
                    // A Position of -1 leaves the attachment's place in the message text unset.
                    var file = new MapiFileDesc { Position = -1, PathName = _attachments[i], FileName = System.IO.Path.GetFileName(_attachments[i]) };
                    Marshal.StructureToPtr(file, new IntPtr(message.Files.ToInt64() + i * fileSize), false);
                }
                message.FileCount = _attachments.Count;

                // MapiMessage is a class, so it is passed as a pointer to its fields, which is the
                // form MAPISendMail takes.
                return MAPISendMail(_session, _winHandle, message, MAPI_DIALOG, 0) == SUCCESS_SUCCESS;
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            finally
            {
                // Runs whether the send succeeded, failed or threw, so both allocated blocks are
                // always released.
                foreach (IntPtr block in allocated)
                {
                    Marshal.FreeHGlobal(block);
                }
            }
        }

        public void Logoff()
        {
            if (_session == IntPtr.Zero)
            {
                return;
            }
            try
            {
                MAPILogoff(_session, _winHandle, 0, 0);
            }
            catch (DllNotFoundException)
            {
            }
            // Cleared even when MAPILogoff failed or the DLL was missing, so later Logoff or
            // Dispose calls return at once.
            _session = IntPtr.Zero;
        }

        public void Dispose()
        {
            Logoff();
        }

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPILogon(IntPtr hwnd, string profileName, string password, int flags, int reserved, out IntPtr session);

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPILogoff(IntPtr session, IntPtr hwnd, int flags, int reserved);

        /// <summary>
        /// The layout is sequential, so the field order has to match the Simple MAPI message
        /// structure, and the strings are marshalled as ANSI pointers.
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

        /// <summary>
        /// Field order has to match the Simple MAPI recipient structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiRecipDesc
        {
            public int Reserved;
            public int RecipClass;
            public string Name;
            public string Address;
            public int EIDSize;
            public IntPtr EntryID;
        }

        /// <summary>
        /// Field order has to match the Simple MAPI attachment structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiFileDesc
        {
            public int Reserved;
            public int Flags;
            public int Position;
            public string PathName;
            public string FileName;
            public IntPtr FileType;
        }
    }
}
