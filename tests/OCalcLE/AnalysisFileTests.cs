using System.IO;
using System.Text;
using System.Xml;
using LoadCalc;
using OCalcLE_Test;
using Xunit;

namespace Tests.OCalcLE
{
    public class AnalysisFileTests
    {
        // The editor's Save Analysis writes .lcanx as XML and .lcanb as Base64; Load Analysis picks
        // the reader by the extension.
        [Theory]
        [InlineData(".lcanx")]
        [InlineData(".lcanb")]
        public void EditedAnalysisLoadsBackIntoTheEditor(string pExt)
        {
            Schema s = LoadCalcEngineTests.MakeSchema("");
            Analysis a = LoadCalcEngineTests.MakeAnalysis(s);
            // Edits: a sidewalk guy (its strut height is stored only for that type), the line of
            // lead turned by 15°, then Recalculate's results.
            CollectedGuy g = new CollectedGuy { Type = CollectedGuy.GuyType.SIDEWALK };
            g.StrutHeightSpecification.DistanceInFeet = 8;
            g.DistanceAndBearing = new DistanceBearingPair(10, 350);
            a.Guys.Add(g);
            a.SetLOL(15);
            new LoadCalcEngine.LoadCalcEngine.Calculator(a, s.LoadCases.Get("Calm")).Calculate(s, true, true);

            string path = Path.GetTempFileName() + pExt;
            if (pExt == ".lcanx")
            {
                using (XmlTextWriter w = new XmlTextWriter(path, Encoding.UTF8))
                    a.Save(new SerializationWriterXml(w));
            }
            else
            {
                SerializationWriterBase64String w = new SerializationWriterBase64String();
                a.Save(w);
                File.WriteAllText(path, w.GetBase64String());
            }

            OCalcLE_Control c = new OCalcLE_Control();
            c.LoadAnalysis(path);
            Analysis b = c.cAnalysis;

            // Bearings 90 + 15 = 105 and 350 + 15 = 365 → 5.
            Assert.Equal(105, b.Bays["East"].BearingDeg);
            Assert.Equal(105, b.Spans[0].DistancesAndBearings[0].BearingDeg);
            Assert.Equal(CollectedGuy.GuyType.SIDEWALK, b.Guys[0].Type);
            Assert.Equal(5, b.Guys[0].DistanceAndBearing.BearingDeg);
            Assert.Equal(96, b.Guys[0].StrutHeightSpecification.DistanceInInches);
            Assert.Equal("ANSI,40,4,DOUGLAS FIR", b.PoleKey);
            // The guy at 5° is 100° off the span's 60000 ft-lbs pull at 105° and takes the part
            // pointing away from it (cos 100° < 0), leaving 60000 · sin 100° over 36000π.
            Assert.Equal(60000 * System.Math.Sin(100 * System.Math.PI / 180) / (36000 * System.Math.PI), b.GroundlineCapacityUtilization, 6);
            Assert.Equal("Guys Adequate", b.GuyStatus);
        }
    }
}
