using System;

namespace LanlaNex
{
    /// <summary>
    /// The main window's commands that raise BeforeEvent first, so a handler can stop them.
    /// </summary>
    public enum EVENT_TYPE { LOAD_POLE_MENU, CLOSE_POLE_MENU, CLOSE, SAVE_POLE_MENU, SAVE_POLE_AS_MENU, SAVE_AS }

    /// <summary>
    /// Raised before a command runs; setting pAbortEvent stops it.
    /// </summary>
    public delegate void BeforeEventHandler(object sender, EVENT_TYPE pEventType, ref bool pAbortEvent);

    /// <summary>
    /// Raised when a QR code or link holds a URI of a known kind; setting pAbortEvent keeps the
    /// program from handling it itself.
    /// </summary>
    public delegate void ParseUriHandler(URI_TYPE pEventType, string pURI, ref bool pAbortEvent);

    public delegate void SavePoleEventHandler(object sender, SavePoleEventArgs e);

    /// <summary>
    /// The file a pole was saved to and how it was written.
    /// </summary>
    public class SavePoleEventArgs : EventArgs
    {
        public readonly string cFileName;
        public readonly int cVersionNumber;
        public readonly bool cEmbedImages;
        public readonly bool cTempFile;

        public SavePoleEventArgs(string pFileName, int pVersionNumber, bool pEmbedImages, bool pTempFile)
        {
            cFileName = pFileName;
            cVersionNumber = pVersionNumber;
            cEmbedImages = pEmbedImages;
            cTempFile = pTempFile;
        }
    }
}
