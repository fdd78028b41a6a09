using System.Linq;
using Accord.Math.Decompositions;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using OBRAVO_RTF_Support;
using Xunit;

namespace Tests.Libraries
{
    public class LibraryStubTests
    {
        // A note as a RichTextBox saves it: font and colour tables, a skipped \* destination, bold switched
        // on and off, a colour, an ANSI escape (\'b0 = °) and a Unicode escape whose '?' fallback is skipped.
        const string Note = @"{\rtf1\ansi\deff0{\fonttbl{\f0\fnil\fcharset0 Arial;}}{\colortbl ;\red255\green0\blue0;}" +
            @"{\*\generator Riched20;}\pard\f0\fs20 Guy \b slack\b0  at \cf1 12\'b0\cf0\par" + "\r\n" + @"Line \u8212? two\par" + "\r\n}";

        static string TextOf(DocumentObject pElement) { return ((Text)((FormattedText)pElement).Elements[0]).Content; }

        [Fact]
        public void NoteBecomesFormattedRunsOfOneParagraph()
        {
            Paragraph lParagraph = new Document().AddSection().AddParagraph();
            new RTF_to_MigraDoc().Convert(Note, lParagraph);

            // Runs break at each format change; the space after a control word is its delimiter; \par becomes
            // a line break and the empty paragraph after the last \par is dropped.
            var e = lParagraph.Elements.Cast<DocumentObject>().ToList();
            Assert.Equal(6, e.Count);
            Assert.Equal(new[] { "Guy ", "slack", " at ", "12\u00B0" }, e.Take(4).Select(TextOf));
            Assert.True(((FormattedText)e[1]).Font.Bold);
            Assert.False(((FormattedText)e[2]).Font.Bold);
            Assert.Equal(Colors.Red.RGB, ((FormattedText)e[3]).Font.Color.RGB);
            Assert.Equal("Arial", ((FormattedText)e[0]).Font.Name);
            Assert.Equal(10, ((FormattedText)e[0]).Font.Size.Point); // \fs20 is in half points
            Assert.IsType<Character>(e[4]);
            Assert.Equal("Line \u2014 two", TextOf(e[5]));
        }

        [Fact]
        public void NoteInATableTakesOneRowPerParagraph()
        {
            Table lTable = new Document().AddSection().AddTable();
            lTable.AddColumn();
            new RTF_to_MigraDoc().Convert(Note, lTable);

            Assert.Equal(2, lTable.Rows.Count);
            Assert.Equal("Line \u2014 two", TextOf(((Paragraph)lTable.Rows[1].Cells[0].Elements[0]).Elements[0]));
        }

        [Fact]
        public void GeneralizedEigenvaluesOfStiffnessAndMass()
        {
            // det(K - λM) = (2000 - 2λ)(1000 - λ) - 1000² = 2λ² - 4000λ + 10⁶ = 0, so λ = 1000 ± 500√2.
            var lDecomposition = new GeneralizedEigenvalueDecomposition(new double[,] { { 2000, -1000 }, { -1000, 1000 } }, new double[,] { { 2, 0 }, { 0, 1 } });
            var lValues = lDecomposition.RealEigenvalues.OrderBy(v => v).ToArray();
            Assert.Equal(1000 - 500 * System.Math.Sqrt(2), lValues[0], 6);
            Assert.Equal(1000 + 500 * System.Math.Sqrt(2), lValues[1], 6);

            // A singular mass matrix leaves one mode with no mass: 2/1 = 2 and 6/0 = infinity.
            var lSingular = new GeneralizedEigenvalueDecomposition(new double[,] { { 2, 0 }, { 0, 6 } }, new double[,] { { 1, 0 }, { 0, 0 } }).RealEigenvalues.OrderBy(v => v).ToArray();
            Assert.Equal(2, lSingular[0], 9);
            Assert.True(double.IsPositiveInfinity(lSingular[1]));
        }
    }
}
