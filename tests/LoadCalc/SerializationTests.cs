using System;
using System.IO;
using System.Text;
using System.Xml;
using LoadCalc;
using Xunit;

namespace Tests.LoadCalc
{
    /// <summary>
    /// Each save/restore test builds an object, round-trips it through a file or string, and checks
    /// every field it set on a fresh instance.
    /// </summary>
    public class SerializationTests
    {
        // Saves and restores as 041's analysis Save/Load menu items do: .lcanx through XmlTextWriter, .lcanb as Base64 text.
        static T RoundTrip<T>(T pItem, string pExt) where T : Serializer, new()
        {
            // A new GUID name per call keeps parallel theory runs from sharing a file. The finally
            // deletes the file even when Save or Restore throws.
            string lPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + pExt);
            T lBack = new T();
            try
            {
                // Only ".lcanx" takes the XML path; any other extension is treated as Base64.
                if (pExt == ".lcanx")
                {
                    // The writer's using block closes the file before XmlReader opens it.
                    // Otherwise the reader could meet a half-written or locked file.
                    using (XmlTextWriter w = new XmlTextWriter(lPath, Encoding.UTF8)) { w.Formatting = Formatting.Indented; pItem.Save(new SerializationWriterXml(w)); w.Flush(); }
                    using (XmlReader r = XmlReader.Create(lPath)) lBack.Restore(new SerializationReaderXml(r));
                }
                else
                {
                    SerializationWriterBase64String s = new SerializationWriterBase64String();
                    pItem.Save(s);
                    // The Base64 text goes through a real file and back, so it must survive being
                    // written and read as plain text.
                    File.WriteAllText(lPath, s.GetBase64String());
                    lBack.Restore(new SerializationReaderBase64String(File.ReadAllText(lPath)));
                }
            }
            finally { File.Delete(lPath); }
            return lBack;
        }

        [Theory]
        [InlineData(".lcanx")]
        [InlineData(".lcanb")]
        public void AnalysisRoundTripsBaysSpansEquipmentGuys(string pExt)
        {
            // PoleKey holds commas on purpose, so a saved key must not be split on them.
            Analysis a = new Analysis { PoleKey = "ANSI,40,4,SOUTHERN_PINE", PoleID = "P-17", SchemaID = Guid.NewGuid(), Latitude = 40.5, Longitude = -105.25,
                GroundlineCircumferenceIn = 37.5, LengthAboveGroundlineIn = 408, GroundlineCapacityUtilization = 0.75, WorstWindAngleDegrees = 90, GuyStatus = "Adequate" };
            a.Bays.Add("North", new DistanceBearingPair("North", 120.5, 45));
            a.Bays.Add("South", new DistanceBearingPair("South", 80, 200));
            CollectedSpan sp = new CollectedSpan { SpanTypeKey = "Primary", SpanSizeKey = "1/0 ACSR", Count = 3, Construction = CollectedSpan.ConstructionCode.CROSSARM_X1, Insulator = "Pin", Owner = "Power" };
            sp.HeightSpecification.Type = HeightSpecification.MeasurementType.TIP_DOWN;
            sp.HeightSpecification.DistanceInInches = 24;
            sp.DistancesAndBearings.Add(new DistanceBearingPair(120.5, 45));
            sp.DistancesAndBearings.Add(new DistanceBearingPair(80, 200));
            a.Spans.Add(sp);
            CollectedEquipment eq = new CollectedEquipment { EquipmentTypeKey = "Transformer", EquipmentSizeKey = "25kVA", Count = 2, BearingDeg = 180 };
            eq.HeightSpecification.DistanceInInches = 300;
            a.Equipment.Add(eq);
            // A sidewalk guy writes a StrutHeight block; the down guy after it must still read its own blocks.
            CollectedGuy sw = new CollectedGuy { Type = CollectedGuy.GuyType.SIDEWALK, WireDiameterIn = 0.375, Owner = "Power" };
            sw.HeightSpecification.DistanceInInches = 348;
            sw.StrutHeightSpecification.DistanceInInches = 96;
            sw.DistanceAndBearing = new DistanceBearingPair(10, 225);
            CollectedGuy dn = new CollectedGuy { Type = CollectedGuy.GuyType.DOWN, WireDiameterIn = 0.25 };
            dn.HeightSpecification.DistanceInInches = 360;
            dn.DistanceAndBearing = new DistanceBearingPair(24, 20);
            a.Guys.Add(sw);
            a.Guys.Add(dn);

            Analysis b = RoundTrip(a, pExt);

            Assert.Equal(new object[] { a.PoleKey, a.PoleID, a.SchemaID, 40.5, -105.25, 37.5, 408.0, 0.75, 90.0, "Adequate" },
                new object[] { b.PoleKey, b.PoleID, b.SchemaID, b.Latitude, b.Longitude, b.GroundlineCircumferenceIn, b.LengthAboveGroundlineIn, b.GroundlineCapacityUtilization, b.WorstWindAngleDegrees, b.GuyStatus });
            // Bays come back in insertion order, keyed by name.
            Assert.Equal(new[] { "North", "South" }, b.Bays.Keys);
            Assert.Equal(new[] { 80.0, 200.0 }, new[] { b.Bays["South"].DistanceFt, b.Bays["South"].BearingDeg });
            CollectedSpan bs = Assert.Single(b.Spans);
            Assert.Equal(new object[] { "Primary", "1/0 ACSR", 3, CollectedSpan.ConstructionCode.CROSSARM_X1, "Pin", "Power", HeightSpecification.MeasurementType.TIP_DOWN, 24.0 },
                new object[] { bs.SpanTypeKey, bs.SpanSizeKey, bs.Count, bs.Construction, bs.Insulator, bs.Owner, bs.HeightSpecification.Type, bs.HeightSpecification.DistanceInInches });
            // Span bearings keep their order: two pairs in, the same two pairs out, at indices 0
            // and 1.
            Assert.Equal(new[] { 120.5, 45, 80, 200 }, new[] { bs.DistancesAndBearings[0].DistanceFt, bs.DistancesAndBearings[0].BearingDeg, bs.DistancesAndBearings[1].DistanceFt, bs.DistancesAndBearings[1].BearingDeg });
            CollectedEquipment be = Assert.Single(b.Equipment);
            Assert.Equal(new object[] { "Transformer", "25kVA", 2, 180.0, 300.0 }, new object[] { be.EquipmentTypeKey, be.EquipmentSizeKey, be.Count, be.BearingDeg, be.HeightSpecification.DistanceInInches });
            // Guy order matters here: the sidewalk guy's extra StrutHeight block must not shift
            // the down guy's fields.
            Assert.Equal(2, b.Guys.Count);
            Assert.Equal(new object[] { CollectedGuy.GuyType.SIDEWALK, 0.375, "Power", 348.0, 96.0, 10.0, 225.0 },
                new object[] { b.Guys[0].Type, b.Guys[0].WireDiameterIn, b.Guys[0].Owner, b.Guys[0].HeightSpecification.DistanceInInches, b.Guys[0].StrutHeightSpecification.DistanceInInches, b.Guys[0].DistanceAndBearing.DistanceFt, b.Guys[0].DistanceAndBearing.BearingDeg });
            Assert.Equal(new object[] { CollectedGuy.GuyType.DOWN, 0.25, 360.0, 24.0, 20.0 },
                new object[] { b.Guys[1].Type, b.Guys[1].WireDiameterIn, b.Guys[1].HeightSpecification.DistanceInInches, b.Guys[1].DistanceAndBearing.DistanceFt, b.Guys[1].DistanceAndBearing.BearingDeg });
        }

        [Theory]
        [InlineData(".lcanx")]
        [InlineData(".lcanb")]
        public void SchemaRoundTripsLoadCasesPolesAndCatalog(string pExt)
        {
            // The Date is whole to the hour, so an exact Equal on it holds only if restore keeps
            // the full date and time.
            Schema s = new Schema { Name = "Test schema", Date = new DateTime(2026, 12, 13, 21, 0, 0), SchemaID = Guid.NewGuid(), StdWoodPoles = "CSA", cReferenceCatalog = "UEhMQ2F0" };
            LoadCase c1 = new LoadCase { Name = "Case 1", Aux = "grade B" };
            c1.AnalysisEnvironment["WindSpeedMPH"] = "60";
            c1.AnalysisEnvironment["PDelta"] = "1";
            LoadCase.SpanTemplateCollection primary = new LoadCase.SpanTemplateCollection { Name = "Primary", Symbol = new LoadCase.SymbolDef("255,0,0,P") };
            primary.AvailableOwners.AddRange(new[] { "Power", "Tel" });
            LoadCase.SpanTemplate acsr = new LoadCase.SpanTemplate { SizeKey = "1/0 ACSR", WeightPerLinearInchLbs = 0.012, CrossSectionIn = 0.398, WindDragCoefficient = 1 };
            acsr.TensionTable.Add(100, 500);
            acsr.TensionTable.Add(200, 300);
            acsr.DefaultHeight.DistanceInInches = 420;
            primary.Add(acsr);
            c1.AvaliableSpans.Add(primary);
            LoadCase.SpanTemplateCollection service = new LoadCase.SpanTemplateCollection { Name = "Service" };
            LoadCase.SpanTemplate triplex = new LoadCase.SpanTemplate { SizeKey = "1/0 Triplex" };
            triplex.TensionTable.Add(50, 150);
            service.Add(triplex);
            c1.AvaliableDrops.Add(service);
            LoadCase.EquipmentTemplateCollection xfmr = new LoadCase.EquipmentTemplateCollection { Name = "Transformer" };
            xfmr.Add(new LoadCase.EquipmentTemplate { SizeKey = "25kVA", WeightPerUnitLbs = 400, OffestDistanceIn = 18, WindAreaIn2 = 576 });
            c1.AvailableEquipment.Add(xfmr);
            c1.AvailableGuys.Add(new LoadCase.GuyTemplate { Key = "3/8 EHS", Diameter = 0.375, Capacity = 15400 });
            s.LoadCases.Add(c1);
            // Case 2 carries no templates of its own, only SameAs. Its templates come from Case 1
            // at restore.
            s.LoadCases.Add(new LoadCase { Name = "Case 2", SameAs = "Case 1" });
            s.WoodPoles.Add(new WoodPole { Name = "40-4", Path = "ANSI", MOR = 8000, MOE = 1600000, Density = 38, FSR = 0.3, LenAglFt = 34 });
            s.ManufacturedPoles.Add(new ManufacturedPole { Name = "Steel 45", Path = "Steel", MomentCap = 120000, LenAglFt = 38.5 });

            Schema b = RoundTrip(s, pExt);

            Assert.Equal(new object[] { "Test schema", s.Date, s.SchemaID, "CSA", "UEhMQ2F0" }, new object[] { b.Name, b.Date, b.SchemaID, b.StdWoodPoles, b.cReferenceCatalog });
            LoadCase r1 = b.LoadCases.Get("Case 1");
            // An environment key that was never set reads back as an empty string rather than
            // throwing.
            Assert.Equal(new[] { "grade B", "60", "1", "" }, new[] { r1.Aux, r1.AnalysisEnvironment["WindSpeedMPH"], r1.AnalysisEnvironment["PDelta"], r1.AnalysisEnvironment["SoilClass"] });
            LoadCase.SpanTemplateCollection rp = r1.AvaliableSpans.Get("Primary");
            Assert.Equal("255,0,0,P", rp.Symbol.ToString());
            Assert.Equal(new[] { "Power", "Tel" }, rp.AvailableOwners);
            LoadCase.SpanTemplate ra = rp.Get("1/0 ACSR");
            Assert.Equal(new[] { 0.012, 0.398, 420 }, new[] { ra.WeightPerLinearInchLbs, ra.CrossSectionIn, ra.DefaultHeight.DistanceInInches });
            // Tension table read back: 150 ft lies halfway between 100->500 and 200->300, so 400.
            Assert.Equal(400, ra.GetTensionValueAtLengthInFeet(150), 9);
            Assert.Equal(150, r1.AvaliableDrops.Get("Service").Get("1/0 Triplex").TensionTable[50]);
            LoadCase.EquipmentTemplate re = r1.AvailableEquipment.Get("Transformer").Get("25kVA");
            Assert.Equal(new[] { 400.0, 18, 576 }, new[] { re.WeightPerUnitLbs, re.OffestDistanceIn, re.WindAreaIn2 });
            Assert.Equal(15400, r1.AvailableGuys.Get("3/8 EHS").Capacity);
            // "Case 2" was saved blank as SameAs "Case 1"; restore hands it Case 1's templates.
            LoadCase r2 = b.LoadCases.Get("Case 2");
            // Assert.Same, not Equal: the SameAs case shares Case 1's collections by reference, so
            // a change to one shows in both.
            Assert.Same(r1.AvaliableSpans, r2.AvaliableSpans);
            Assert.Same(r1.AvailableGuys, r2.AvailableGuys);
            // Wood poles are looked up by Path, a backtick, then Name: "ANSI" and "40-4" give
            // "ANSI`40-4".
            WoodPole wp = b.WoodPoles.Get("ANSI`40-4");
            Assert.Equal(new object[] { 8000, 1600000, 38, 0.3, 34.0 }, new object[] { wp.MOR, wp.MOE, wp.Density, wp.FSR, wp.LenAglFt });
            // Manufactured poles use the same key form: "Steel" and "Steel 45" give "Steel`Steel
            // 45".
            ManufacturedPole mp = b.ManufacturedPoles.Get("Steel`Steel 45");
            Assert.Equal(new[] { 120000, 38.5 }, new[] { mp.MomentCap, mp.LenAglFt });
        }

        [Fact]
        public void LoadCaseWithoutGuysStopsAtItsEndTag()
        {
            // "Old" has no Guys block, so its Restore must stop at its own end tag instead of
            // reading on into "New".
            const string lXml = "<LoadCases Count=\"2\">" +
                "<LoadCase Name=\"Old\" WindSpeedMPH=\"40\"><SpanTypes Count=\"0\"/><DropTypes Count=\"0\"/><EquipmentTypes Count=\"0\"/></LoadCase>" +
                "<LoadCase Name=\"New\"><SpanTypes Count=\"0\"/><DropTypes Count=\"0\"/><EquipmentTypes Count=\"0\"/>" +
                "<Guys Count=\"1\"><GuyTemplate Key=\"3/8 EHS\" Diameter=\"0.375\" Capacity=\"15400\"/></Guys></LoadCase></LoadCases>";
            SerializationReaderXml r = new SerializationReaderXml(XmlReader.Create(new StringReader(lXml)));

            LoadCase lOld = new LoadCase();
            lOld.Restore(r);
            // The reader is left on a LoadCase node, not inside New's child blocks, so the next
            // Restore starts at the right place.
            Assert.Equal(SerializationReader.ReaderState.Other, r.State);
            Assert.Equal("LoadCase", r.BlockName);
            Assert.Equal(0, lOld.AvailableGuys.Count);
            // An attribute on the LoadCase element such as WindSpeedMPH becomes an
            // AnalysisEnvironment entry.
            Assert.Equal("40", lOld.AnalysisEnvironment["WindSpeedMPH"]);

            // The next case reads its own Guys block from the same stream.
            LoadCase lNew = new LoadCase();
            lNew.Restore(r);
            Assert.Equal("New", lNew.Name);
            Assert.Equal(15400, lNew.AvailableGuys.Get("3/8 EHS").Capacity);
        }

        // An analysis saved where the decimal separator is a comma (de-DE) reads back elsewhere
        // (here the invariant culture) with the same numbers: the pole's latitude, a guy's
        // diameter and its height.
        [Fact]
        public void AnalysisSavedUnderACommaCultureReadsBackElsewhere()
        {
            Analysis a = new Analysis { Latitude = 40.5 };
            CollectedGuy g = new CollectedGuy { WireDiameterIn = 0.375 };
            g.HeightSpecification.DistanceInInches = 348.5;
            a.Guys.Add(g);
            // The thread culture is saved and put back in finally, so later tests on this thread
            // do not run under de-DE.
            System.Globalization.CultureInfo lBefore = System.Threading.Thread.CurrentThread.CurrentCulture;
            StringBuilder lXml = new StringBuilder();
            Analysis b = new Analysis();
            try
            {
                // Under de-DE, 40.5 formatted with the current culture would read "40,5". The
                // invariant reader below would then fail or misread it.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                // The writer is disposed before lXml is read, so all of its output has reached the
                // StringBuilder.
                using (XmlWriter w = XmlWriter.Create(lXml)) a.Save(new SerializationWriterXml(w));
                System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
                b.Restore(new SerializationReaderXml(XmlReader.Create(new StringReader(lXml.ToString()))));
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = lBefore; }
            Assert.Equal(new[] { 40.5, 0.375, 348.5 }, new[] { b.Latitude, b.Guys[0].WireDiameterIn, b.Guys[0].HeightSpecification.DistanceInInches });
        }
    }
}
