using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Cell that handles implementation of a numeric.
    /// <para/>
    /// This class can be built from a pole script too.
    /// </summary>
    public class CellNumeric : Cell
    {
        /// <summary>
        /// Public decleration of the Text mode that will be used to handle editing of the numbers.
        /// </summary>
        public OBRAVOGridTextEdit.MODE cMode  = OBRAVOGridTextEdit.MODE.FLOAT; 

        /// <summary>
        /// LOCAL: CellNumeric constructor - intializes a CellNumeric with pMode and pSimpleEdit.
        /// <para />
        /// pMode is useful for specifying the data mode of the numeric (integer, float, etc.)
        /// <para />
        /// pSimpleEdit is used to determin if cell is read-only
        /// </summary>
        /// <param name="pMode">Integer/Float mode selector</param>
        /// <param name="pSimpleEdit">Boolean indication whether or not the Cell is a simple edit mode</param>
        public CellNumeric(OBRAVOGridTextEdit.MODE pMode, bool pSimpleEdit) : base(pSimpleEdit) { cMode = pMode; }

        /// <summary>
        /// Returns if this Cell uses a button.
        /// </summary>
        /// <returns>This always returns false.</returns>
        public override bool UsesEditButton() { return false; }

        /// <summary>
        /// Edits the content of this attribute's value if a change is allowed.
        /// <br/>
        /// Currently suported editor is the ObraVoGridTextEdit dialog
        /// </summary>
        /// <param name="pGrid">Grid we are editing in</param>
        /// <param name="pRect">Grid Rectangle</param>
        /// <param name="e">Event that caused trigger of the edit</param>
        /// <returns>true if data was changed</returns>
        public override bool Edit(OBRAVOGridControl pGrid, Rectangle pRect, KeyEventArgs e)
        {
            // cMode selects integer or float input in the editor.
            using (OBRAVOGridTextEdit vEditor = new OBRAVOGridTextEdit(cMode, cOBRAVOMain))
            {
                vEditor.textBoxString.Text = CellValue;
                if (e != null)
                {
                    // A keystroke that started the edit replaces the current text so typing begins
                    // a new value.
                    vEditor.textBoxString.Text = KeyEventArgsToString(e);
                    vEditor.SetCaretToEnd();
                }
                Rectangle vRect = pGrid.RectangleToScreen(pRect);
                vEditor.Location = new Point(vRect.X - 4, vRect.Y - 4);
                DialogResult vR = vEditor.ShowDialog();
                if (vR == DialogResult.OK)
                {
                    CellValue = vEditor.textBoxString.Text;
                }
            }
            // Always reports an edit, including when the dialog was cancelled.
            return true;
        }

        /// <summary>
        /// Draw the cell value.
        /// </summary>
        /// <param name="pG">Graphics context to paint in</param>
        /// <param name="pRect">RectangleF enclosing the Cell</param>
        /// <param name="pFont">Font used to display the Cell's value as text</param>
        public override void Draw(Graphics pG, RectangleF pRect, Font pFont)
        {
            if (AttrIsReadOnly)
                pG.FillRectangle(Brushes.LightGray, pRect);
            else
                pG.FillRectangle(Brushes.White, pRect);

            if (cSelectedPrimary || cSelectedSlave)
                pG.DrawString(CellValue, pFont, Brushes.Blue, pRect, DefaultStringFormat());
            else
                pG.DrawString(CellValue, pFont, Brushes.Black, pRect, DefaultStringFormat());
        }
    }

    /// <summary>
    /// The Plus/Minus cell type that is used for editing elevations on some poles.
    /// </summary>
    public class CellPlusMinus : CellNumeric
    {
        /// <summary>
        /// Integer value for the minimum allowed value
        /// </summary>
        public int cMinimum = 0;
        
        /// <summary>
        /// Integer value for the maximum allowed value
        /// </summary>
        public int cMaximum = 100;

        /// <summary>
        /// Delegate to use for notifing the dialog when the plus/minus action has changd the value
        /// </summary>
        public delegate void PlusMinusValueChanged();

        /// <summary>
        /// Event for plus/minus changed
        /// </summary>
        public event PlusMinusValueChanged ValueChanged;

        /// <summary>
        /// CellPlusMinus constructor - intializes a CellPlusMinus with pMode, pMinimum, pMaximum as well as pSimpleEdit.
        /// <para />
        /// pMode is useful for specifying the data mode of the plus/minus (integer/float, etc.)
        /// <para />
        /// pMinimum is used to set the minimum allowed value.
        /// <para />
        /// pMaximum is used to set the maximum allowed value.
        /// <para />
        /// pSimpleEdit is used to determin if cell is read-only
        /// </summary>
        /// <param name="pMinimum">Integer minimum value that is allowed</param>
        /// <param name="pMaximum">Integer maximum value that is allowed</param>
        /// <param name="pSimpleEdit">Boolean indication whether or not the Cell is a simple edit mode</param>
        public CellPlusMinus(int pMinimum, int pMaximum, bool pSimpleEdit) : base(OBRAVOGridTextEdit.MODE.INTEGER, pSimpleEdit)
        {
            // The range is inclusive and the value is clamped to it on every step.
            cMinimum = pMinimum;
            cMaximum = pMaximum;
        }

        /// <summary>
        /// Increments the attribute value.
        /// </summary>
        public void IncrementValue()
        {
            try
            {
                // Step by one, then clamp: at cMaximum=100 the value 100 stays 100, and an
                // out-of-range 150 becomes 100.
                int v_val = Convert.ToInt32(CellValue);
                if(v_val < cMaximum) v_val++;
                if(v_val > cMaximum) v_val = cMaximum;
                if (v_val < cMinimum) v_val = cMinimum;
                CellValue = v_val.ToString();
                if (ValueChanged != null)
                    ValueChanged();
            }
            catch
            {
                // A non-integer or empty value resets to the maximum, and listeners are still
                // notified.
                CellValue = cMaximum.ToString();
                if (ValueChanged != null)
                    ValueChanged();
            }
        }

        /// <summary>
        /// Decrements the attribute value.
        /// </summary>
        public void DecrementValue()
        {
            try
            {
                int v_val = Convert.ToInt32(CellValue);
                // Mirror of IncrementValue: step down, then clamp to [cMinimum, cMaximum].
                if (v_val > cMinimum) v_val--;
                if (v_val > cMaximum) v_val = cMaximum;
                if (v_val < cMinimum) v_val = cMinimum;
                CellValue = v_val.ToString();
                if (ValueChanged != null)
                    ValueChanged();
            }
            catch
            {
                // A non-integer or empty value resets to the minimum.
                CellValue = cMinimum.ToString();
                if (ValueChanged != null)
                    ValueChanged();
            }
        }

        /// <summary>
        /// Draw the cell value with the CellPlusMinus edit button.
        /// </summary>
        /// <param name="pG">Graphics context to paint in</param>
        /// <param name="pRect">RectangleF enclosing the Cell</param>
        /// <param name="pFont">Font used to display the Cell's value as text</param>
        public override void Draw(Graphics pG, RectangleF pRect, Font pFont)
        {
            // Read-only cells show the value only, with no +/- buttons.
            if (AttrIsReadOnly)
            {
                pG.FillRectangle(Brushes.LightGray, pRect);
                if (cSelectedPrimary || cSelectedSlave)
                    pG.DrawString(CellValue, pFont, Brushes.Blue, pRect, DefaultStringFormat());
                else
                    pG.DrawString(CellValue, pFont, Brushes.Black, pRect, DefaultStringFormat());
                return;
            }

            // Call the base draw first...
            pG.FillRectangle(Brushes.White, pRect);

            // Draw the +/-
            for (int vI = 0; vI < 2; ++vI)
            {
                Rectangle vr = new Rectangle((int)pRect.X, (int)pRect.Y, (int)pRect.Width, (int)pRect.Height);
                vr.X = (int)pRect.Right;
                ++vr.Y;
                --vr.Height;
                vr.Width = vr.Height;
                ++vr.X;
                ++vr.Y;
                vr.Width -= 2;
                vr.Height -= 2;

                using (Pen vPen = new Pen(Brushes.Blue, 1))
                {
                    // Buttons are placed right to left from the cell's right edge: vI=0 gives the
                    // first button and vI=1 the second, each spaced one button width plus 2 px.
                    vr.X = vr.X - ((vI + 1) * (vr.Width + 2));
                    // The last argument chooses the second symbol for the second button (vI > 0).
                    Corvus3DButton.Draw3DPlusMinusButton(vr, pG, false, Color.White, Color.Gray, Color.Blue, 5, false, vI > 0);
                }
            }

            // Reserves two button widths plus the 2 px gap so the text does not run under the
            // buttons.
            pRect.Width -= ((pRect.Height * 2) + 2);

            if (cSelectedPrimary || cSelectedSlave)
                pG.DrawString(CellValue, pFont, Brushes.Blue, pRect, DefaultStringFormat());
            else
                pG.DrawString(CellValue, pFont, Brushes.Black, pRect, DefaultStringFormat());
        }
    }

    /// <summary>
    /// The Tracker cell type used for editing orientation and rotations of pole elements
    /// </summary>
    public class CellTracker : CellNumeric
    {
        /// <summary>
        /// Enum used to distinctly set what the mode of this tracker cell is.
        /// </summary>
        public enum TrackerMode
        {
            /// <summary>
            /// X edit mode.
            /// </summary>
            X, 
            /// <summary>
            /// Z edit mode.
            /// </summary>
            Z, 
            /// <summary>
            /// A edit mode.
            /// </summary>
            A
        };

        /// <summary>
        /// The TrackerMode that applies to this instance of CellTracker.
        /// </summary>
        private TrackerMode cTrackerMode;
        
        /// <summary>
        /// Indication if the user has triggered a tracking action through mouse control.
        /// </summary>
        private bool cTracking;
        
        /// <summary>
        /// The anchor point of the start of the tracking.
        /// </summary>
        private Point cAnchor;

        /// <summary>
        /// Is the mouse down.
        /// </summary>
        private bool cLeftDown;
        
        /// <summary>
        /// The starting value that the tracking is happening on top of (begins with 0).
        /// </summary>
        private double cStartingValue;


        /// <summary>
        /// Button rectangle that is used by mouse events to determine if it is in bounds of button.
        /// </summary>
        private RectangleF cButtonRectangle = new RectangleF(0, 0, 0, 0); 

        /// <summary>
        /// CellTracker constructor - intializes a CellTracker with pTrackerMode and pSimpleEdit.
        /// <para />
        /// pTrackerMode is used to select the orientation point where the tracker will be used.
        /// <para />
        /// pSimpleEdit is used to determin if cell is read-only
        /// </summary>
        /// <param name="pTrackerMode">The TrackerMode of this Cell that will be used during editing.</param>
        /// <param name="pSimpleEdit">Boolean indication whether or not the Cell is a simple edit mode</param>
        public CellTracker(TrackerMode pTrackerMode, bool pSimpleEdit) : base(OBRAVOGridTextEdit.MODE.FLOAT, pSimpleEdit)
        {
            cTrackerMode = pTrackerMode;
        }
        
        /// <summary>
        /// Handles the Cell mouse down activity for initializing the tracking action.
        /// </summary>
        /// <param name="sender">Caller of the method</param>
        /// <param name="e">Point click location</param>
        public void CellMouseDown(object sender, System.Drawing.Point e)
        {
            // Tracking starts only outside the catalog and only when the press lands on the button
            // last painted by Draw.
            if (!cElement.IsInCatalog() && cButtonRectangle.Contains(e))
            {
                try
                {
                    // A non-numeric value starts the drag from 0.
                    cStartingValue = Convert.ToDouble(CellValue);
                }
                catch
                {
                    cStartingValue = 0;
                }

                // Every move is measured from this anchor and added to cStartingValue, so the
                // change does not build up step by step.
                cAnchor = e; // anchor this.

                cLeftDown = true;
                cTracking = true;
            }
        }

        /// <summary>
        /// Handles the cell mouse up activty for ending a tracking action
        /// </summary>
        /// <param name="sender">Calling object</param>
        public void CellMouseUp(object sender)
        {
            cLeftDown = false;
            cTracking = false;
        }

        /// <summary>
        /// Hanles the cell mouse move action when in a tracking operation.
        /// </summary>
        /// <param name="sender">Calling object</param>
        /// <param name="e">Cell click point</param>
        public void CellMouseMove(object sender, System.Drawing.Point e)
        {
            if (cLeftDown)
            {
                int v_move = 0;
                // The larger axis of movement wins: dragging 30 px right and 5 px down moves by
                // +30.
                if (Math.Abs(e.X - cAnchor.X) > Math.Abs(e.Y - cAnchor.Y))
                    v_move = e.X - cAnchor.X;
                else
                    v_move = e.Y - cAnchor.Y;

                double v_newVal = 0;
            
                switch (cTrackerMode)
                {
                    case CellTracker.TrackerMode.X:
                        // With a rate of 0.1, a 30 px drag from 5 gives 8, clamped to the tracker
                        // range.
                        v_newVal = cStartingValue + (v_move * cAttributeDefintion.cTrackingRate);
                        v_newVal = Math.Max(v_newVal, cAttributeDefintion.cTrackerRangeMin);
                        v_newVal = Math.Min(v_newVal, cAttributeDefintion.cTrackerRangeMax);
                        CellValue = v_newVal.ToString();
                        break;

                    case CellTracker.TrackerMode.Z:
                        // Z is inverted so that dragging down (positive Y) lowers the value.
                        v_newVal = cStartingValue - (v_move * cAttributeDefintion.cTrackingRate);
                        v_newVal = Math.Max(v_newVal, cAttributeDefintion.cTrackerRangeMin);
                        v_newVal = Math.Min(v_newVal, cAttributeDefintion.cTrackerRangeMax);
                        CellValue = v_newVal.ToString();
                        break;

                    case CellTracker.TrackerMode.A:
                        // Rotation is not clamped to the tracker range.
                        v_newVal = cStartingValue + (v_move * cAttributeDefintion.cTrackingRate);
                        // With Ctrl held, the element is written directly and children keep their
                        // absolute rotations. The saved rotations must be restored after the
                        // constraint, and the displayed value is converted to stored units first.
                        if ((Control.ModifierKeys & Keys.Control) != 0)
                        {
                            cElement.SaveAbsoluteChildRotations();
                            v_newVal = OBRAVOGridModel.Attribute.DisplayedToStored(cAttributeDefintion.cDisplayUnits, cElement.GetPole(), v_newVal);
                            cElement.Data[cAttributeDefintion.cAttrName] = v_newVal;
                            cElement.ConstrainCoordinates(cAttributeDefintion.cAttrName);
                            cElement.RestoreAbsoluteChildRotations();
                            cOBRAVOMain.ValueHasChanged(cElement, false == cSimpleEdit);
                        }
                        else
                        {
                            CellValue = v_newVal.ToString();
                        }
                        break;
                }

                // Repaint the grid so the value updates while dragging.
                if (sender is OBRAVOGridControl)
                    ((OBRAVOGridControl)sender).Invalidate();
            }
        }
        
        /// <summary>
        /// Are we curretly inside of a tracking operation?
        /// </summary>
        /// <returns>If we are in tracking then return a boolean value to that effect (true)</returns>
        public bool IsTracking()
        {
            return cTracking;
        }

        /// <summary>
        /// Draw the cell value with the tracker button.
        /// </summary>
        /// <param name="pG">Graphics context to paint in</param>
        /// <param name="pRect">RectangleF enclosing the Cell</param>
        /// <param name="pFont">Font used to display the Cell's value as text</param>
        public override void Draw(Graphics pG, RectangleF pRect, Font pFont)
        {
            bool vReadOnly = this.AttrIsReadOnly;

            // Call the base draw first...
            if (vReadOnly)
                pG.FillRectangle(Brushes.LightGray, pRect);
            else
                pG.FillRectangle(Brushes.White, pRect);

            using (Pen v_Pen = new Pen(Brushes.Blue, 1))
            {
                // The tracker button is hidden for catalog elements, matching the check in
                // CellMouseDown.
                if (!vReadOnly && !cElement.IsInCatalog())
                {
                    // Draw a clickable button to use for expanded editing
                    Rectangle vr = new Rectangle((int)pRect.X, (int)pRect.Y, (int)pRect.Width, (int)pRect.Height);
                    pRect.Width -= pRect.Height;
                    vr.X = (int)pRect.Right;
                    ++vr.Y;
                    --vr.Height;
                    vr.Width = vr.Height;
                    ++vr.X;
                    ++vr.Y;
                    vr.Width -= 2;
                    vr.Height -= 2;

                    // Keep the button bounds for hit-testing in CellMouseDown; they stay as last
                    // drawn while the button is hidden.
                    cButtonRectangle.X = vr.X;
                    cButtonRectangle.Y = vr.Y;
                    cButtonRectangle.Width = vr.Width;
                    cButtonRectangle.Height = vr.Height;


                    Corvus3DButton.Draw3DButton(vr, string.Empty, pG, 
                        false, Color.White, Color.Gray, Color.Blue, 5, false, 
                        cTrackerMode == TrackerMode.X, 
                        cTrackerMode == TrackerMode.Z, 
                        cTrackerMode == TrackerMode.A);
                }

                // The text area is filled again after the button is drawn, clearing any button
                // drawing that spilled into it.
                if (vReadOnly)
                    pG.FillRectangle(Brushes.LightGray, pRect);
                else
                    pG.FillRectangle(Brushes.White, pRect);

                if (cSelectedPrimary || cSelectedSlave)
                    pG.DrawString(CellValue, pFont, Brushes.Blue, pRect, DefaultStringFormat());
                else
                    pG.DrawString(CellValue, pFont, Brushes.Black, pRect, DefaultStringFormat());
            }
        }
    }
}
