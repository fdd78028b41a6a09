using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace SolroNix
{
    /// <summary>
    /// Hands data between instances of the program with WM_COPYDATA. A window joins a named
    /// channel by carrying a window property of that name; Send finds every other top-level
    /// window carrying it and sends the data to it, and the receiving CopyData raises
    /// DataReceived. Window properties and WM_COPYDATA are Win32 only: elsewhere (Mono on Linux)
    /// a channel is only recorded and Send reaches no window.
    /// </summary>
    public class CopyData : NativeWindow
    {
        private const int WM_COPYDATA = 0x004A;
        internal static readonly bool cWin32 = Environment.OSVersion.Platform == PlatformID.Win32NT;

        private readonly CopyDataChannels cChannels;

        public event DataReceivedEventHandler DataReceived;

        public CopyData()
        {
            cChannels = new CopyDataChannels(this);
        }

        public CopyDataChannels Channels
        {
            get { return cChannels; }
        }

        protected override void OnHandleChange()
        {
            // Channel properties move to the new handle before the base class handles the change.
            cChannels.OnHandleChange();
            base.OnHandleChange();
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_COPYDATA)
            {
                COPYDATASTRUCT lCds = (COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(COPYDATASTRUCT));
                // An empty message is skipped and gets no 1 in its result.
                if (lCds.cbData > 0)
                {
                    byte[] lBytes = new byte[lCds.cbData];
                    Marshal.Copy(lCds.lpData, lBytes, 0, lCds.cbData);
                    CopyDataObjectData lData;
                    using (MemoryStream lStream = new MemoryStream(lBytes))
                    {
                        lData = (CopyDataObjectData)new BinaryFormatter().Deserialize(lStream);
                    }
                    // Data for a channel this instance has not joined is dropped, but the message
                    // is still acknowledged below.
                    if (cChannels.Contains(lData.Channel) && (DataReceived != null))
                    {
                        DataReceived(this, new DataReceivedEventArgs(lData.Channel, lData.Data, lData.Sent));
                    }
                    // This marks the message as handled for the sender, whether or not
                    // DataReceived was raised.
                    m.Result = (IntPtr)1;
                }
            }
            base.WndProc(ref m);
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [Serializable]
        internal class CopyDataObjectData
        {
            public object Data;
            public DateTime Sent;
            public string Channel;
        }

        internal delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32", CharSet = CharSet.Auto)]
        internal static extern int SetProp(IntPtr hWnd, string lpString, IntPtr hData);
        [DllImport("user32", CharSet = CharSet.Auto)]
        internal static extern IntPtr GetProp(IntPtr hWnd, string lpString);
        [DllImport("user32", CharSet = CharSet.Auto)]
        internal static extern IntPtr RemoveProp(IntPtr hWnd, string lpString);
        [DllImport("user32")]
        internal static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);
        [DllImport("user32", CharSet = CharSet.Auto)]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, ref COPYDATASTRUCT lParam);

        /// <summary>
        /// Sends pData to every other window on the channel; returns how many got it.
        /// </summary>
        internal int Send(string pChannel, object pData)
        {
            // Off Win32 nothing is serialized and no window is reached.
            if (!cWin32) return 0;
            CopyDataObjectData lData = new CopyDataObjectData();
            lData.Data = pData;
            lData.Sent = DateTime.Now;
            lData.Channel = pChannel;
            byte[] lBytes;
            using (MemoryStream lStream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(lStream, lData);
                lBytes = lStream.ToArray();
            }
            int lRecipients = 0;
            // SendMessage returns only after the receiver has handled the message, so the buffer
            // can be freed once enumeration ends.
            IntPtr lBuffer = Marshal.AllocCoTaskMem(lBytes.Length);
            try
            {
                Marshal.Copy(lBytes, 0, lBuffer, lBytes.Length);
                COPYDATASTRUCT lCds = new COPYDATASTRUCT();
                lCds.cbData = lBytes.Length;
                lCds.lpData = lBuffer;
                EnumWindows(delegate (IntPtr hWnd, IntPtr lParam)
                {
                    // Mark stores the window's own handle, which is nonzero, so a nonzero property
                    // means the window joined the channel.
                    if ((hWnd != Handle) && (GetProp(hWnd, pChannel) != IntPtr.Zero))
                    {
                        // The reply is ignored, so the count is of windows sent to, not of windows
                        // that accepted.
                        SendMessage(hWnd, WM_COPYDATA, Handle, ref lCds);
                        lRecipients++;
                    }
                    // Returning true lets EnumWindows visit every top-level window.
                    return true;
                }, IntPtr.Zero);
            }
            finally
            {
                Marshal.FreeCoTaskMem(lBuffer);
            }
            return lRecipients;
        }
    }

    /// <summary>
    /// The channels a CopyData listens and sends on, by name.
    /// </summary>
    public class CopyDataChannels : DictionaryBase
    {
        private readonly CopyData cOwner;

        internal CopyDataChannels(CopyData pOwner)
        {
            cOwner = pOwner;
        }

        public CopyDataChannel this[string pChannelName]
        {
            get { return (CopyDataChannel)Dictionary[pChannelName]; }
        }

        public void Add(string pChannelName)
        {
            // A name that is already present throws from the underlying Hashtable, so a channel
            // cannot be joined twice.
            Dictionary.Add(pChannelName, new CopyDataChannel(cOwner, pChannelName));
        }

        public bool Contains(string pChannelName)
        {
            return Dictionary.Contains(pChannelName);
        }

        /// <summary>
        /// A new window handle carries the channel properties again.
        /// </summary>
        internal void OnHandleChange()
        {
            foreach (CopyDataChannel lChannel in Dictionary.Values)
            {
                lChannel.OnHandleChange();
            }
        }
    }

    public class CopyDataChannel
    {
        private readonly CopyData cOwner;
        private readonly string cChannelName;
        private IntPtr cMarkedHandle = IntPtr.Zero;

        internal CopyDataChannel(CopyData pOwner, string pChannelName)
        {
            cOwner = pOwner;
            cChannelName = pChannelName;
            // With no handle yet nothing is marked; OnHandleChange marks the channel once a handle
            // exists.
            Mark();
        }

        public string ChannelName
        {
            get { return cChannelName; }
        }

        public int Send(object pData)
        {
            return cOwner.Send(cChannelName, pData);
        }

        internal void OnHandleChange()
        {
            Unmark();
            Mark();
        }

        private void Mark()
        {
            if (!CopyData.cWin32 || (cOwner.Handle == IntPtr.Zero)) return;
            CopyData.SetProp(cOwner.Handle, cChannelName, cOwner.Handle);
            cMarkedHandle = cOwner.Handle;
        }

        private void Unmark()
        {
            // The property is removed from the handle that was marked, which may no longer be the
            // owner's current handle.
            if (cMarkedHandle == IntPtr.Zero) return;
            CopyData.RemoveProp(cMarkedHandle, cChannelName);
            cMarkedHandle = IntPtr.Zero;
        }
    }

    /// <summary>
    /// What arrived on a channel, and when it was sent.
    /// </summary>
    public class DataReceivedEventArgs : EventArgs
    {
        private readonly string cChannelName;
        private readonly object cData;
        private readonly DateTime cSent;

        public DataReceivedEventArgs(string pChannelName, object pData, DateTime pSent)
        {
            cChannelName = pChannelName;
            cData = pData;
            cSent = pSent;
        }

        public string ChannelName
        {
            get { return cChannelName; }
        }

        public object Data
        {
            get { return cData; }
        }

        public DateTime Sent
        {
            get { return cSent; }
        }
    }
}
