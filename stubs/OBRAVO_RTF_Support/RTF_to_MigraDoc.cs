// Stand-in for RTF_to_MigraDoc of the RTF support library (not served): reads the RTF of a note (as a
// RichTextBox writes it) and adds its text to a MigraDoc paragraph or table, keeping bold, italic,
// underline, font, size and colour; destinations (font table, stylesheet, pictures ...) are skipped.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;

namespace OBRAVO_RTF_Support
{
    public class RTF_to_MigraDoc
    {
        class Format
        {
            public bool Bold, Italic, Underline, Skip;
            public string Destination;
            public int HalfPoints, ColorIndex, FontIndex = -1, UnicodeSkip = 1;
            public Format Clone() { return (Format)MemberwiseClone(); }
        }

        class Run
        {
            public string Text;
            public Format Format;
        }

        readonly List<Color> cColors = new List<Color>();
        readonly Dictionary<int, string> cFonts = new Dictionary<int, string>();

        /// <summary>Adds the text to the paragraph, one line break between RTF paragraphs.</summary>
        public void Convert(string pRtf, Paragraph pParagraph)
        {
            List<List<Run>> lParagraphs = Parse(pRtf);
            for (int i = 0; i < lParagraphs.Count; i++)
            {
                if (i > 0) pParagraph.AddLineBreak();
                AddRuns(pParagraph, lParagraphs[i]);
            }
        }

        /// <summary>Adds one row to the table for each RTF paragraph, the text in its first cell.</summary>
        public void Convert(string pRtf, Table pTable)
        {
            foreach (List<Run> lRuns in Parse(pRtf))
                AddRuns(pTable.AddRow().Cells[0].AddParagraph(), lRuns);
        }

        void AddRuns(Paragraph pParagraph, List<Run> pRuns)
        {
            foreach (Run lRun in pRuns)
            {
                FormattedText lText = pParagraph.AddFormattedText(lRun.Text);
                Format f = lRun.Format;
                if (f.Bold) lText.Font.Bold = true;
                if (f.Italic) lText.Font.Italic = true;
                if (f.Underline) lText.Font.Underline = Underline.Single;
                if (f.HalfPoints > 0) lText.Font.Size = Unit.FromPoint(f.HalfPoints / 2.0);
                if (f.ColorIndex > 0 && f.ColorIndex < cColors.Count) lText.Font.Color = cColors[f.ColorIndex];
                if (cFonts.TryGetValue(f.FontIndex, out string lName)) lText.Font.Name = lName;
            }
        }

        List<List<Run>> Parse(string pRtf)
        {
            var lParagraphs = new List<List<Run>> { new List<Run>() };
            var lStack = new Stack<Format>();
            var f = new Format();
            var lText = new StringBuilder();
            var lBytes = new List<byte>();
            int lColorR = 0, lColorG = 0, lColorB = 0, lFontIndex = 0, lToSkip = 0;
            Encoding lAnsi = Encoding.GetEncoding(1252);

            void FlushBytes()
            {
                if (lBytes.Count > 0) { lText.Append(lAnsi.GetString(lBytes.ToArray())); lBytes.Clear(); }
            }
            void Flush()
            {
                FlushBytes();
                if (lText.Length == 0) return;
                string s = lText.ToString();
                lText.Clear();
                if (f.Destination == "fonttbl") cFonts[lFontIndex] = s.TrimEnd(';', ' ');
                else if (f.Destination == null && !f.Skip) lParagraphs[lParagraphs.Count - 1].Add(new Run { Text = s, Format = f.Clone() });
            }
            void AddChar(char c)
            {
                if (lToSkip > 0) { lToSkip--; return; }
                if (f.Destination == "colortbl" && c == ';') { cColors.Add(new Color((byte)lColorR, (byte)lColorG, (byte)lColorB)); lColorR = lColorG = lColorB = 0; return; }
                FlushBytes();
                lText.Append(c);
            }

            int i = 0;
            while (i < pRtf.Length)
            {
                char c = pRtf[i++];
                if (c == '{') { Flush(); lStack.Push(f.Clone()); continue; }
                if (c == '}') { Flush(); if (lStack.Count > 0) f = lStack.Pop(); continue; }
                if (c == '\r' || c == '\n') continue;
                if (c != '\\') { AddChar(c); continue; }
                if (i >= pRtf.Length) break;
                c = pRtf[i];
                if (c == '\'')
                {
                    if (lToSkip > 0) lToSkip--;
                    else lBytes.Add(byte.Parse(pRtf.Substring(i + 1, 2), NumberStyles.HexNumber));
                    i += 3;
                    continue;
                }
                if (!char.IsLetter(c))
                {
                    i++;
                    if (c == '*') f.Skip = true;
                    else if (c == '~') AddChar('\u00A0');
                    else if (c == '\\' || c == '{' || c == '}') AddChar(c);
                    else if (c == '\r' || c == '\n') { Flush(); lParagraphs.Add(new List<Run>()); }
                    continue;
                }
                int lStart = i;
                while (i < pRtf.Length && char.IsLetter(pRtf[i])) i++;
                string lWord = pRtf.Substring(lStart, i - lStart);
                int lNumStart = i;
                if (i < pRtf.Length && pRtf[i] == '-') i++;
                while (i < pRtf.Length && char.IsDigit(pRtf[i])) i++;
                bool lHasParam = i > lNumStart;
                int lParam = lHasParam ? int.Parse(pRtf.Substring(lNumStart, i - lNumStart), CultureInfo.InvariantCulture) : 1;
                if (i < pRtf.Length && pRtf[i] == ' ') i++;

                if (lWord != "u") Flush();
                switch (lWord)
                {
                    case "fonttbl": case "colortbl": f.Destination = lWord; break;
                    case "stylesheet": case "info": case "pict": case "header": case "footer": case "object": case "generator": f.Skip = true; break;
                    case "f": if (f.Destination == "fonttbl") lFontIndex = lParam; else f.FontIndex = lParam; break;
                    case "red": lColorR = lParam; break;
                    case "green": lColorG = lParam; break;
                    case "blue": lColorB = lParam; break;
                    case "b": f.Bold = lParam != 0; break;
                    case "i": f.Italic = lParam != 0; break;
                    case "ul": f.Underline = lParam != 0; break;
                    case "ulnone": f.Underline = false; break;
                    case "fs": f.HalfPoints = lParam; break;
                    case "cf": f.ColorIndex = lParam; break;
                    case "plain": f.Bold = f.Italic = f.Underline = false; f.HalfPoints = 0; f.ColorIndex = 0; break;
                    case "uc": f.UnicodeSkip = lParam; break;
                    case "u": AddChar((char)(lParam < 0 ? lParam + 65536 : lParam)); lToSkip = f.UnicodeSkip; break;
                    case "par": case "line": case "row": if (f.Destination == null && !f.Skip) lParagraphs.Add(new List<Run>()); break;
                    case "tab": case "cell": AddChar('\t'); break;
                    case "emdash": AddChar('\u2014'); break;
                    case "endash": AddChar('\u2013'); break;
                    case "bullet": AddChar('\u2022'); break;
                    case "lquote": AddChar('\u2018'); break;
                    case "rquote": AddChar('\u2019'); break;
                    case "ldblquote": AddChar('\u201C'); break;
                    case "rdblquote": AddChar('\u201D'); break;
                }
            }
            Flush();
            // A RichTextBox ends its text with \par, which leaves an empty last paragraph.
            if (lParagraphs.Count > 1 && lParagraphs[lParagraphs.Count - 1].Count == 0) lParagraphs.RemoveAt(lParagraphs.Count - 1);
            return lParagraphs;
        }
    }
}
