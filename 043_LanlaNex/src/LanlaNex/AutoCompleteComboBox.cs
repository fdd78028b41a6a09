using System;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Completes the typed text with the first list entry that begins with it, and selects the
    /// added tail so that the next keystroke replaces it.
    /// </summary>
    public class AutoCompleteComboBox : ComboBox
    {
        bool _controlKey = false;
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            // if escape key pressed, reset text
            if (e.KeyChar == (char)Keys.Escape)
            {
                SelectedIndex = -1;
                Text = string.Empty;
                _controlKey = true;
                return;
            }

            // if backspace pressed, let that happen, 
            // but don't activate autocompleti
            if (char.IsControl(e.KeyChar))
            {
                _controlKey = true;
                return;
            }

            // _controlKey is set in the key handler before TextChanged, and it suppresses
            // completion for the text change caused by that key.
            _controlKey = false;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            // dont do anything, leave control
            if (Text == string.Empty || _controlKey)
                return;



            // find index in the list that starts
            // with what we typed
            string txt = Text;



            // FindString matches prefixes case-insensitively, so the text may take the item's
            // casing.
            int index = this.FindString(txt);
            if (index != -1)
            {
                // Setting SelectedIndex replaces Text with the full item. The selection then
                // covers only the part past what was typed, for example typing "po" against "Pole"
                // selects "le".
                SelectedIndex = index;

                // move cursor to the end of text
                SelectionStart = txt.Length;

                // select the autocompleted portion
                SelectionLength = Text.Length - SelectionStart;
            }
        }
    }
}
