using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// The 3D view's measuring cursor: a cross hair with the measured text beside it. The cursor
    /// for the last text is kept, so hovering at one height does not build a new cursor per move.
    /// </summary>
    public class MeasureCursor
    {
        private string cText = null;
        private Cursor cCursor = null;

        public Cursor GetCursor(string pText)
        {
            if (cCursor != null && pText == cText)
                return cCursor;
            using (Font lFont = new Font("Arial", 8f, FontStyle.Bold))
            using (Bitmap lBitmap = new Bitmap(128, 48))
            {
                using (Graphics g = Graphics.FromImage(lBitmap))
                {
                    g.Clear(Color.Transparent);
                    // An icon's hot spot is its centre, so the cross hair is drawn there.
                    g.DrawLine(Pens.Black, 56, 24, 72, 24);
                    g.DrawLine(Pens.Black, 64, 16, 64, 32);
                    SizeF lSize = g.MeasureString(pText, lFont);
                    g.FillRectangle(Brushes.LightYellow, 70, 27, lSize.Width, lSize.Height);
                    g.DrawRectangle(Pens.Gray, 70, 27, lSize.Width, lSize.Height);
                    g.DrawString(pText, lFont, Brushes.Black, 70, 27);
                }
                Cursor lCursor;
                try
                {
                    lCursor = new Cursor(lBitmap.GetHicon());
                }
                catch (Exception ex)
                {
                    OBRAVOMain.LogException(ex);
                    return Cursors.Cross;
                }
                if (cCursor != null) cCursor.Dispose();
                cCursor = lCursor;
                cText = pText;
            }
            return cCursor;
        }
    }
}
