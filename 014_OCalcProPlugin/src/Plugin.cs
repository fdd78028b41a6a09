/*
 * Turns spoken phrases into edits in the host application by way of a System.Speech recognizer
 * that listens for undo/redo, tab names, dimensions, angles and dictated text. The menu click
 * builds the recognizer from five grammar builders and starts it; each recognized phrase then
 * reaches the SpeechRecognized handler. That handler routes on which semantic keys the phrase
 * carries and on which tool form is open, as tracked by the SetToolFormPositionEvent and
 * FormClosed handlers. Numbers arrive as space-separated word tokens, which the GetNumericValue
 * and GetDimensionValue overloads add up. Dimensions are in inches and angles in degrees.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Generic;
using WeifenLuo.WinFormsUI.Docking;
using LanlaNex;
using System.Speech;
using System.Speech.Recognition;
using OCalcNotesEditor;


namespace OCalcProPlugin
{
    public class Plugin : PPLPluginInterface
    {
        /// <summary>
        /// Host instance captured in AddToMenu; every grammar and command below reads its docked
        /// panels, inventory and undo stack.
        /// </summary>
        PPLMain cPPLMain;
        ToolStripMenuItem cSpeechButton;
        /// <summary>
        /// Created on the first menu click and kept for the life of the plugin; later clicks never
        /// stop or rebuild it.
        /// </summary>
        SpeechRecognitionEngine cSpeechRecognizer;
        /// <summary>
        /// Gates the recognition handler, so turning speech off only makes recognized phrases be
        /// ignored while the engine keeps listening.
        /// </summary>
        bool cEnabled;
        /// <summary>
        /// Tool form the host last positioned, or null once it closes; when set, the handler sends
        /// voice input to this form instead of to the selected inventory elements.
        /// </summary>
        Form cToolForm;

        /// <summary>
        /// Both "undo" and "redo" go into the single Choices that choice and undo share, so the
        /// "basic" key's value is whichever word was spoken.
        /// </summary>
        GrammarBuilder BasicGrammar()
        {
            GrammarBuilder mSimple = new GrammarBuilder();
            Choices choice = new Choices();
            Choices undo = choice;
            undo.Add(new string[] { "undo" });
            undo = choice;
            undo.Add(new string[] { "redo" });

            mSimple.Append(new SemanticResultKey("basic", choice));

            return mSimple;
        }

        /// <summary>
        /// Offers one choice per docked panel title, read once when the grammar is built, so panels
        /// added later cannot be named by voice.
        /// </summary>
        GrammarBuilder ShowTabGrammar()
        {
            GrammarBuilder mSimple = new GrammarBuilder();
            // The leading word "show" is optional, so saying just a panel title also matches.
            mSimple.Append("show", 0, 1);
            Choices choice = new Choices();
            foreach (KeyValuePair<string, IDockContent> pair in cPPLMain.cDockedPanels)
            {
                if (pair.Value is DockContent)
                {
                    DockContent c = pair.Value as DockContent;
                    // Lowercased and trimmed so it equals the form the handler recomputes when it
                    // looks up the panel to show.
                    string vText = c.Text.ToString().ToLower().Trim();
                    choice.Add(new string[] { vText });
                }
            }
            mSimple.Append(new SemanticResultKey("show_tab", choice));
            return mSimple;
        }
        /// <summary>
        /// An optional lead word ("free text", "text" or "string") under "free_text", followed by
        /// open dictation under "text_value"; the handler checks the first key and reads the
        /// second.
        /// </summary>
        GrammarBuilder FreeTextGrammar()
        {
            GrammarBuilder mSimple = new GrammarBuilder();
            string[] lPhrases = new string[] { "free text", "text", "string" };
            Choices choice = new Choices(lPhrases);

            GrammarBuilder gb1 = new GrammarBuilder(choice, 0, 1);
            mSimple.Append(new SemanticResultKey("free_text", gb1));

            GrammarBuilder gb2 = new GrammarBuilder();
            // Dictation accepts arbitrary words, and the handler trims this value before putting
            // it in a notes or grid text box.
            gb2.AppendDictation();
            mSimple.Append(new SemanticResultKey("text_value", gb2));

            return mSimple;
        }
        /// <summary>
        /// An optional lead word under "measure_rotation", followed by up to six number tokens
        /// under "number1"; the handler treats a phrase that has "measure_rotation" as degrees.
        /// </summary>
        GrammarBuilder AngleGrammar()
        {
            GrammarBuilder mSimple = new GrammarBuilder();
            string[] lPhrases = new string[] { "angle", "bearing", "rotation" };
            Choices choice = new Choices(lPhrases);

            GrammarBuilder gb1 = new GrammarBuilder(choice, 0, 1);
            mSimple.Append(new SemanticResultKey("measure_rotation", gb1));

            List<String> cList = new List<string>();
            // Together with the loops below, this gives 1 to 19, tens from 20 to 90, and 100, 200
            // and 300; GetNumericValue adds the tokens, so "300 40 5" reads as 345.
            for (int i = 1; i < 20; i++)
            {
                cList.Add(i.ToString());
            }
            for (int i = 20; i < 100; i += 10)
            {
                cList.Add(i.ToString());
            }
            for (int i = 100; i < 400; i += 100)
            {
                cList.Add(i.ToString());
            }
            // "point" and "decimal" mark where the fraction digits start, and "minus" or
            // "negative" flip the sign in GetNumericValue(string, SpeechRecognizedEventArgs).
            cList.Add("point");
            cList.Add("decimal");
            cList.Add("degrees");
            cList.Add("negative");
            cList.Add("minus");
            Choices numberChoice = new Choices(cList.ToArray());
            GrammarBuilder gbNumber = new GrammarBuilder(numberChoice, 0, 6);

            mSimple.Append(new SemanticResultKey("number1", gbNumber));

            return mSimple;
        }

        /// <summary>
        /// An optional measure word under "measure_dimension", followed by up to six number and
        /// unit tokens under "number1"; the handler uses the measure word to choose which attribute
        /// or text box gets the value.
        /// </summary>
        GrammarBuilder DimensionGrammar()
        {
            GrammarBuilder mSimple = new GrammarBuilder();
            string[] lPhrases = new string[] { "height", "length", "width", "depth", "number" };
            Choices choice = new Choices(lPhrases);

            GrammarBuilder gb1 = new GrammarBuilder(choice, 0, 1);
            mSimple.Append(new SemanticResultKey("measure_dimension", gb1));

            List<String> cList = new List<string>();
            for (int i = 1; i < 20; i++)
                cList.Add(i.ToString());
            for (int i = 20; i < 100; i += 10)
                cList.Add(i.ToString());
            for (int i = 100; i < 1000; i += 100)
                cList.Add(i.ToString());
            // Thousands from 1000 to 9000 extend the range beyond the angle grammar, so "5000 300
            // 20" reads as 5320.
            for (int i = 1000; i < 10000; i += 1000)
                cList.Add(i.ToString());
            cList.Add("point");
            cList.Add("decimal");
            // Yard and foot words scale the preceding number in GetDimensionValue; inch words are
            // skipped when parsing, so bare numbers already count as inches.
            cList.Add("yards");
            cList.Add("yard");
            cList.Add("feet");
            cList.Add("foot");
            cList.Add("inches");
            cList.Add("inch");

            Choices numberChoice = new Choices(cList.ToArray());
            GrammarBuilder gbNumber = new GrammarBuilder(numberChoice, 0, 6);

            mSimple.Append(new SemanticResultKey("number1", gbNumber));

            return mSimple;
        }
        // -- The plugin support is below.  The class instance and theses methods help facilitate use as a plugin.

        public PLUGIN_TYPE Type { get { return PLUGIN_TYPE.Tools; } }
        public string Name { get { return "Speech Recognition"; } }
        public string Description { get { return "Speech Recognition"; } }

        /// <summary>
        /// Throws because this plugin registers as a Tools plugin that adds a menu item, not a
        /// docked form.
        /// </summary>
        public void AddForm(PPLMain pPPLMain)
        {
            throw new NotImplementedException("Speech Recognition is not a docked plugin.");
        }

        public PPLClearance.ClearanceSagProvider GetClearanceSagProvider(PPLMain pMain)
        {
            return null;
        }

        /// <summary>
        /// Stores the host and adds the "Speech Enable" item to the drop-down of the tool strip's
        /// first item, if that item is a drop-down button.
        /// </summary>
        public void AddToMenu(PPLMain pPPLMain, ToolStrip pToolStrip)
        {
            cPPLMain = pPPLMain;

            cSpeechButton = new ToolStripMenuItem("Speech Enable");

            int vIndex = 0;
            {
                ToolStripItem cItem = pToolStrip.Items[vIndex];
                if (cItem is ToolStripDropDownButton)
                {
                    ToolStripDropDownButton vMenuButton = cItem as ToolStripDropDownButton;
                    // Both inserts go at Count - 1, so the drop-down ends with the speech item,
                    // then the separator, then the item that was last before.
                    vMenuButton.DropDownItems.Insert(vMenuButton.DropDownItems.Count - 1, cSpeechButton);
                    vMenuButton.DropDownItems.Insert(vMenuButton.DropDownItems.Count - 1, new ToolStripSeparator());
                }
            }
            cSpeechButton.Click += new EventHandler(cSpeechButton_Click);
        }
        /// <summary>
        /// The first click builds and starts the recognizer and enables speech; each later click
        /// only flips cEnabled, and the check mark mirrors it.
        /// </summary>
        private void cSpeechButton_Click(object sender, EventArgs e)
        {
            if (cSpeechRecognizer == null)
            {
                cSpeechRecognizer = new SpeechRecognitionEngine();


                // The five grammar builders become alternatives of one grammar, so each recognized
                // phrase matches exactly one of them and carries only that one's semantic keys.
                Choices cChoices = new Choices();
                cChoices.Add(new GrammarBuilder[] { BasicGrammar() });
                cChoices.Add(new GrammarBuilder[] { ShowTabGrammar() });
                cChoices.Add(new GrammarBuilder[] { DimensionGrammar() });
                cChoices.Add(new GrammarBuilder[] { AngleGrammar() });
                cChoices.Add(new GrammarBuilder[] { FreeTextGrammar() });

                Grammar grammar = new Grammar(cChoices);

                cSpeechRecognizer.LoadGrammar(grammar);
                cSpeechRecognizer.SpeechRecognized += new EventHandler<SpeechRecognizedEventArgs>(cSpeechRecognizer_SpeechRecognized);
                cSpeechRecognizer.SetInputToDefaultAudioDevice();
                // Multiple mode keeps recognizing after each phrase, so commands can follow one
                // another until the process ends.
                cSpeechRecognizer.RecognizeAsync(RecognizeMode.Multiple);
                cEnabled = true;

                // Subscribed only inside the first-click branch, so toggling does not attach the
                // handler again.
                cPPLMain.SetToolFormPositionEvent += new PPLMain.SetToolFormPositionEventHandler(cPPLMain_SetToolFormPositionEvent);
            }
            else
            {
                cEnabled = !cEnabled;
            }

            cSpeechButton.Checked = cEnabled;
        }

        /// <summary>
        /// Remembers the form the host is placing and hooks its close event so cToolForm goes back
        /// to null when the form goes away.
        /// </summary>
        void cPPLMain_SetToolFormPositionEvent(Form pToolForm, bool pPersistSize)
        {
            cToolForm = pToolForm;
            cToolForm.FormClosed += new FormClosedEventHandler(cToolForm_FormClosed);
        }

        void cToolForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            cToolForm = null;
        }

        /// <summary>
        /// Routes each phrase by the open tool form: notes take dictation; the grid text editor
        /// takes a "number" dimension or dictation; the pole reposition form takes an angle or a
        /// length. With no tool form open, the phrase drives panel display, undo/redo or a change
        /// to the selected elements. Any exception is swallowed, so a bad parse simply drops the
        /// phrase.
        /// </summary>
        private void cSpeechRecognizer_SpeechRecognized(object sender, SpeechRecognizedEventArgs e)
        {
            try
            {
                if (!cEnabled)
                    return;

                if (e.Result.Semantics.Count < 1)
                    return;

                if (cToolForm != null)
                {
                    if (cToolForm is NotesForm)
                    {
                        // The dictated words sit under "text_value" and not under "free_text",
                        // which only marks the phrase as dictation.
                        if (e.Result.Semantics.ContainsKey("free_text"))
                        {
                            SemanticValue sV = e.Result.Semantics["text_value"];
                            if (sV == null)
                                return;
                            if (sV.Value == null)
                                return;
                            if (sV.Value.ToString().Trim() != string.Empty)
                            {
                                NotesForm nf = cToolForm as NotesForm;
                                nf.AddText(sV.Value.ToString().Trim());
                            }
                        }

                    }
                    else if (cToolForm is PPLGridTextEdit)
                    {
                        if (e.Result.Semantics.ContainsKey("measure_dimension"))
                        {
                            SemanticValue sV = e.Result.Semantics["measure_dimension"];
                            if (sV == null)
                                return;
                            if (sV.Value == null)
                                return;
                            // Only the measure word "number" fills the grid editor; the other
                            // measure words are ignored on this form.
                            if (sV.Value.ToString() == "number")
                            {
                                double vDimension = GetDimensionValue("number1", e);
                                PPLGridTextEdit hPCatalog = cToolForm as PPLGridTextEdit;
                                hPCatalog.textBoxString.Text = vDimension.ToString();
                                hPCatalog.SetCaretToEnd();
                            }
                        }
                        else if (e.Result.Semantics.ContainsKey("free_text"))
                        {
                            SemanticValue sV = e.Result.Semantics["text_value"];
                            if (sV == null)
                                return;
                            if (sV.Value == null)
                                return;
                            if (sV.Value.ToString().Trim() != string.Empty)
                            {
                                PPLGridTextEdit hPCatalog = cToolForm as PPLGridTextEdit;
                                hPCatalog.textBoxString.Text = sV.Value.ToString().Trim();
                                hPCatalog.SetCaretToEnd();
                            }
                        }
                    }
                    else if (cToolForm is PoleRepositionForm)
                    {
                        // An angle or length phrase needs its measure key plus "number1", so fewer
                        // than two keys cannot carry a value.
                        if (e.Result.Semantics.Count < 2)
                            return;
                        if (e.Result.Semantics.ContainsKey("measure_rotation"))
                        {
                            double v = GetNumericValue("number1", e);
                            (cToolForm as PoleRepositionForm).textBoxAngle.Text = v.ToString();
                        }
                        else if (e.Result.Semantics.ContainsKey("measure_dimension"))
                        {
                            SemanticValue sV = e.Result.Semantics["measure_dimension"];
                            if (sV == null)
                                return;
                            if (sV.Value == null)
                                return;
                            if (sV.Value.ToString() == "length")
                            {
                                double v = GetDimensionValue("number1", e);
                                (cToolForm as PoleRepositionForm).textBoxLength.Text = (v / 12).ToString("0.###");
                            }
                        }
                    }
                }
                else
                {
                    // With no tool form open, only these keys are handled; "free_text" phrases
                    // fall through to the last branch and are dropped there.
                    if (e.Result.Semantics.ContainsKey("show_tab"))
                    {
                        SemanticValue tSV = e.Result.Semantics["show_tab"];
                        if (tSV == null)
                            return;
                        string vText = tSV.Value.ToString().Trim();
                        foreach (KeyValuePair<string, IDockContent> pair in cPPLMain.cDockedPanels)
                        {
                            if (pair.Value is DockContent)
                            {
                                DockContent c = pair.Value as DockContent;
                                string vText2 = c.Text.ToString().ToLower().Trim();
                                // The spoken value matches because ShowTabGrammar built its
                                // choices from these same lowercased, trimmed titles; only the
                                // first matching panel is shown.
                                if (vText2 == vText)
                                {
                                    c.Show();
                                    break;
                                }
                            }
                        }
                    }
                    else if (e.Result.Semantics.ContainsKey("basic"))
                    {
                        SemanticValue tSV = e.Result.Semantics["basic"];
                        if (tSV == null)
                            return;
                        if (tSV.Value.ToString() == "undo")
                            cPPLMain.Undo();
                        else if (tSV.Value.ToString() == "redo")
                            cPPLMain.Redo();

                    }
                    else
                    {
                        // The same two-key rule as on the reposition form applies here, before
                        // degrees or inches are written to the selection.
                        if (e.Result.Semantics.Count < 2)
                            return;

                        if (e.Result.Semantics.ContainsKey("measure_rotation"))
                        {
                            double v = GetNumericValue("number1", e);
                            // Degrees are stored as radians, so 90 becomes about 1.5708.
                            TrySetValue("CoordinateA", v * Math.PI / 180.0);    // a.k.a direction
                        }
                        else if (e.Result.Semantics.ContainsKey("measure_dimension"))
                        {
                            double vDim = GetDimensionValue("number1", e);
                            SemanticValue tSV = e.Result.Semantics["measure_dimension"];
                            if (tSV == null)
                                return;
                            if (tSV.Value == null)
                                return;
                            // Width and depth are recognized but change nothing; only height and
                            // length have setters.
                            switch (tSV.Value.ToString())
                            {
                                case "width":
                                    break;
                                case "depth":
                                    break;
                                case "height":
                                    TrySetHeightAGL(vDim);
                                    break;
                                case "length":
                                    TrySetLength(vDim);
                                    break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Writes a spoken length in inches to each selected element by its kind: span distance for
        /// spans, the anchor's X coordinate for anchors or for guy braces under an anchor, and
        /// otherwise LengthInInches when that key exists.
        /// </summary>
        private void TrySetLength(double pValue)
        {
            List<PPLElement> cElements = cPPLMain.cInventory.GetSelectedElements();
            if (cElements.Count > 0)
            {
                // One undo snapshot, taken against the first selected element, is recorded before
                // any of the selection changes.
                cPPLMain.SnapForUndo("Voice set value length", cElements[0]);
                foreach (PPLElement cElement in cElements)
                {
                    if (cElement is PPLSpan)
                        cElement.SetValue("SpanDistanceInInches", pValue);
                    else if (cElement is PPLGuyBrace && cElement.Parent is PPLAnchor || cElement is PPLAnchor)
                    {
                        PPLAnchor anchor;
                        if (cElement is PPLGuyBrace && cElement.Parent is PPLAnchor)
                            anchor = cElement.Parent as PPLAnchor;
                        else
                            anchor = cElement as PPLAnchor;

                        anchor.SetValue("CoordinateX", pValue);
                    }
                    else if (cElement.Data.ContainsKey("LengthInInches"))
                        cElement.Data["LengthInInches"] = pValue;
                }
                // Displays are rebuilt once, after all the elements have changed, and only when
                // something was selected.
                cPPLMain.RebuildAllDisplays();
            }
        }
        /// <summary>
        /// Treats the spoken value as height above ground and stores it as CoordinateZ measured
        /// from the pole bottom, so it adds the parent pole's setting depth: 240 inches with a
        /// depth of 72 becomes 312.
        /// </summary>
        private void TrySetHeightAGL(double pValue)
        {
            string noHeightAGL = "CoordinateZ";
            List<PPLElement> cElements = cPPLMain.cInventory.GetSelectedElements();
            if (cElements.Count > 0)
            {
                cPPLMain.SnapForUndo("Voice set height AGL", cElements[0]);
                foreach (PPLElement cElement in cElements)
                {
                    // Only elements that already have CoordinateZ and whose parent is a pole
                    // change; other selected elements are left as they are.
                    if (cElement.Data.ContainsKey(noHeightAGL) && cElement.Parent is PPLPole)
                    {
                        cElement.Data[noHeightAGL] = (pValue + (cElement.Parent as PPLPole).SettingDepth);
                    }
                }
                cPPLMain.RebuildAllDisplays();
            }
        }
        /// <summary>
        /// Overwrites the named attribute on each selected element that already has it; elements
        /// without the key are skipped, not given a new one.
        /// </summary>
        private void TrySetValue(string pAttributeName, double pValue)
        {
            List<PPLElement> cElements = cPPLMain.cInventory.GetSelectedElements();
            if (cElements.Count > 0)
            {
                cPPLMain.SnapForUndo("Voice set value " + pAttributeName, cElements[0]);
                foreach (PPLElement cElement in cElements)
                {
                    if (cElement.Data.ContainsKey(pAttributeName))
                        cElement.Data[pAttributeName] = pValue;
                }
                cPPLMain.RebuildAllDisplays();
            }
        }
        /// <summary>
        /// Takes unit words off the front of the token string in turn and adds each scaled part: "2
        /// yards 1 foot 3" gives 72 + 12 + 3 = 87 inches.
        /// </summary>
        private double GetDimensionValue(string pKey, SpeechRecognizedEventArgs e)
        {
            double vDimension = 0;
            string tokens = e.Result.Semantics[pKey].Value.ToString();
            while (tokens.Length > 0)
            {
                // The plural is checked before the singular so the whole word "yards" is removed
                // and no stray "s" is left in the remaining tokens.
                if (tokens.Contains("yards"))
                    vDimension += GetNumericValue("yards", 36.0, ref tokens);
                else if (tokens.Contains("yard"))
                    vDimension += GetNumericValue("yard", 36.0, ref tokens);
                else if (tokens.Contains("feet"))
                    vDimension += GetNumericValue("feet", 12.0, ref tokens);
                else if (tokens.Contains("foot"))
                    vDimension += GetNumericValue("foot", 12.0, ref tokens);
                else
                {
                    // Whatever is left after the last unit word counts as inches, so the loop
                    // stops after this step.
                    vDimension += GetNumericValue(tokens);
                    tokens = string.Empty;
                }
            }
            return vDimension;
        }
        /// <summary>
        /// Parses the text before the first pDelim, multiplies it by pMult, and leaves pTokens
        /// holding the trimmed text after the unit word for the caller's next pass.
        /// </summary>
        private double GetNumericValue(string pDelim, double pMult, ref string pTokens)
        {
            int vIndex = pTokens.IndexOf(pDelim);
            string v = pTokens.Substring(0, vIndex).Trim();
            pTokens = pTokens.Substring(vIndex + pDelim.Length).Trim();   // skip the unit word
            return GetNumericValue(v) * pMult;
        }
        /// <summary>
        /// Applies the sign to the parsed number when a minus word appears anywhere in the tokens;
        /// GetDimensionValue does not use this overload, so dimensions are never negative.
        /// </summary>
        private double GetNumericValue(string pKey, SpeechRecognizedEventArgs e)
        {
            string tokens = e.Result.Semantics[pKey].Value.ToString();
            double vValue = GetNumericValue(tokens);
            if (tokens.Contains("minus") || tokens.Contains("negative"))
                vValue = -vValue;
            return vValue;
        }
        /// <summary>
        /// Adds the whole-number tokens, then the tokens after "point" (or after "decimal" when
        /// there is no "point") as successive decimal digits: "3 point 2 5" gives 3 + 0.2 + 0.05 =
        /// 3.25. Non-numeric tokens are ignored.
        /// </summary>
        private double GetNumericValue(string pTokens)
        {
            double vValue = 0.0;

            for (int i = 0; i < 2; i++)
            {
                string delim = "point";
                if (i > 0)
                    delim = "decimal";
                if (pTokens.Contains(delim))
                {
                    string v = pTokens.Substring(pTokens.IndexOf(delim) + delim.Length).Trim();
                    if (v.Length > 0)
                    {
                        string[] vSplit = v.Split(' ');
                        double vMult = 10.0;
                        foreach (string str in vSplit)
                        {
                            double vChk;
                            if (Double.TryParse(str, out vChk))
                            {
                                // Each fraction token is divided by a power of ten that grows by
                                // one place for each parsed token, so a token of 20 after "point"
                                // adds 2.0, not 0.2.
                                vValue += vChk / vMult;
                                vMult *= 10.0;
                            }
                        }
                    }
                    // Cuts the string back to the integer part, and the break means that only the
                    // first marker found is used.
                    pTokens = pTokens.Substring(0, pTokens.IndexOf(delim)).Trim();
                    break;
                }
            }

            if (pTokens.Length > 0)
            {
                string[] vSplit = pTokens.Split(' ');
                foreach (string str in vSplit)
                {
                    double vChk;
                    if (double.TryParse(str, out vChk))
                    {
                        vValue += vChk;
                    }
                }
            }
            return vValue;
        }
    }
}
