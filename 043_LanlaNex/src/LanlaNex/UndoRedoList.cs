using System.Collections.Generic;
using System.IO;

namespace LanlaNex
{
    /// <summary>
    /// One of the main window's undo and redo stacks: each entry is a saved copy of the structure
    /// and the name of the edit it was taken for. The last one pushed comes back first.
    /// </summary>
    public class UndoRedoList : Stack<KeyValuePair<string, MemoryStream>>
    {
        public void Push(string pDescription, MemoryStream pSnapshot)
        {
            Push(new KeyValuePair<string, MemoryStream>(pDescription, pSnapshot));
        }

        public MemoryStream Pop(out string pDescription)
        {
            KeyValuePair<string, MemoryStream> lEntry = Pop();
            pDescription = lEntry.Key;
            return lEntry.Value;
        }
    }
}
