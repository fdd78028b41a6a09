using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using LanlaNex;
using Xunit;

namespace Tests.Main
{
    // WinForms and GDI+ (libgdiplus) under Mono are not thread-safe: one collection, run in turn.
    [Collection("WinForms")]
    public class DialogsTests
    {
        [Fact]
        public void ExpressionEvaluatorComputesLikeTheGrid()
        {
            // 56/32 + 64/32 + 1 + 3.75/12 = 1.75 + 2 + 1 + 0.3125; the leading "=" of a grid entry is allowed
            Assert.Equal(5.0625, ExpressionEvaluationForm.Evaluate("=(56/32)+(64/32)+1+(3.75/12)"), 10);
            Assert.ThrowsAny<Exception>(() => ExpressionEvaluationForm.Evaluate("2+"));
        }

        [Fact]
        public void UnitsConverterUsesFactorsAndTemperatureOffsets()
        {
            // 10 ft = 120 in = 120 * 0.0254 m
            Assert.Equal(3.048, UnitsConverter.UnitsConverterForm.Convert("Length", 10, "ft", "m"), 10);
            // 100 °C * 1.8 + 32
            Assert.Equal(212, UnitsConverter.UnitsConverterForm.Convert("Temperature", 100, "°C", "°F"), 10);
        }

        [Fact]
        public void StlImportMergesCornersCentresAndTurnsZUp()
        {
            // Two triangles of a 10 mm square in the XZ plane share two corners: 4 vertices, 6 indices.
            string lPath = Path.GetTempFileName();
            File.WriteAllText(lPath, "solid s\nvertex 0 0 0\nvertex 10 0 0\nvertex 10 0 10\nvertex 0 0 0\nvertex 10 0 10\nvertex 0 0 10\nendsolid s\n");
            using (BinaryReader lReader = new BinaryReader(new MemoryStream(Convert.FromBase64String(ImportSTL.ReadSTL(lPath, 1 / 25.4, true)))))
            {
                Assert.Equal(4, lReader.ReadInt32());
                // First corner (0,0,0) centred to (-5,0,-5) mm, turned (x,z,-y) to (-5,-5,0) mm, in inches.
                Assert.Equal(-5 / 25.4, lReader.ReadDouble(), 10);
                Assert.Equal(-5 / 25.4, lReader.ReadDouble(), 10);
                Assert.Equal(0, lReader.ReadDouble(), 10);
                lReader.BaseStream.Position = 4 + 4 * 24;
                Assert.Equal(6, lReader.ReadInt32());
                Assert.Equal(new[] { 0, 1, 2, 0, 2, 3 }, new[] { lReader.ReadInt32(), lReader.ReadInt32(), lReader.ReadInt32(), lReader.ReadInt32(), lReader.ReadInt32(), lReader.ReadInt32() });
            }
            File.Delete(lPath);
        }

        [Fact]
        public void ArchiveListReadsRecordsAsSaveRevisionHistoryWritesThem()
        {
            // Two records, each: uncompressed length, compressed length, gzip of the saved file.
            string lPath = Path.Combine(Path.GetTempPath(), "dialogs_test.History");
            File.Delete(lPath);
            foreach (string lUser in new[] { "first", "second" })
            {
                byte[] lPole = Encoding.UTF8.GetBytes("<PPL DATE=\"d\" USER=\"" + lUser + "\" WORKSTATION=\"w\"><PPLScene/></PPL>");
                MemoryStream lZipped = new MemoryStream();
                using (GZipStream lZip = new GZipStream(lZipped, CompressionMode.Compress, true)) lZip.Write(lPole, 0, lPole.Length);
                using (FileStream lFile = new FileStream(lPath, FileMode.Append))
                {
                    lFile.Write(BitConverter.GetBytes(lPole.Length), 0, 4);
                    lFile.Write(BitConverter.GetBytes((int)lZipped.Length), 0, 4);
                    lFile.Write(lZipped.GetBuffer(), 0, (int)lZipped.Length);
                }
            }
            using (ArchivedPoleSelect lSelect = new ArchivedPoleSelect())
            {
                lSelect.BuildList(lPath);
                // Newest first: the top row is record 1 (the second written), saved by "second".
                var lList = (System.Windows.Forms.ListView)lSelect.Controls.Find("listViewRevisions", true)[0];
                Assert.Equal(2, lList.Items.Count);
                Assert.Equal(1, (int)lList.Items[0].Tag);
                Assert.Equal("second", lList.Items[0].SubItems[2].Text);
                Assert.Equal(Path.ChangeExtension(lPath, ".pplx"), lSelect.cArchivePath);
            }
            File.Delete(lPath);
        }
    }
}
