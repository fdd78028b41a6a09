using System.Collections.Generic;
using LanlaNex;
using PPLforPortal;
using Tests.Elements;
using Xunit;

namespace Tests.Portal
{
    [Collection("WinForms")]
    public class PoleModelBuilderTests
    {
        // 011's builder makes the pole of a flat description from the class, species and top
        // circumference tables: 45 ft (540 in) set 10% + 24 in = 78 in deep, with a post insulator
        // 36 ft above ground at 510 in, above the 480 in that the pole stopped at while its length
        // (a height tracker) was read from the tables but not set.
        [Fact]
        public void PoleFromTheTablesHasTheAskedLengthAndHeights() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = BehindTheCheck.NewHeadlessMain();
            PoleModelBuilder lBuilder = new PoleModelBuilder { cDefaultPolesOnly = true, cUpdateCapacity = false };
            Dictionary<string, PPLElement> lTemplates = new Dictionary<string, PPLElement>();
            // Every key the builder asks for gets a template. Arm keys and Pole Extension are
            // cross arms, Guy Anchor is an anchor, Default LoadCase is an environment, and every
            // other key is an insulator.
            foreach (string lKey in lBuilder.InterstitialKeysList)
            {
                lTemplates.Add(lKey, lKey.EndsWith("Arm") || lKey == "Pole Extension" ? new PPLCrossArm(lMain.cSchema)
                    : lKey == "Guy Anchor" ? new PPLAnchor(lMain.cSchema)
                    : lKey == "Default LoadCase" ? new PPLEnvironment(lMain.cSchema) : (PPLElement)new PPLInsulator(lMain.cSchema));
            }
            // The attachment asks for POST_INSULATOR, so this template must be of type Post.
            lTemplates["Post Insulator"].SetValue("Type", "Post");
            PPLSpan lSpan = new PPLSpan(lMain.cSchema);
            lSpan.SetValue("SpanType", "Primary");
            PoleModelBuilder.PoleAttachment lAttachment = new PoleModelBuilder.PoleAttachment { cElementTemplate = lSpan, cHeightAboveGround = 36, cForeSpanLength = 150, cInsulatorType = PoleModelBuilder.PoleAttachment.INSULATOR.POST_INSULATOR };
            // 45 ft is 540 in. The setting depth is 10% of 540 plus 24, so 54 + 24 = 78 in.
            PoleModelBuilder.PoleDefinition lDefinition = new PoleModelBuilder.PoleDefinition { cPoleLength = 45, cGroundlineCircumference = 38 };

            lBuilder.BuildPoleModel(lMain, lDefinition, new List<PoleModelBuilder.PoleAttachment> { lAttachment }, lTemplates, 12, 12, 18, 12, false, false, false);

            PPLPole lPole = lMain.GetPole();
            Assert.Equal(540, lPole.LengthInInches);
            Assert.Equal(78, lPole.SettingDepth);
            // Heights run from the butt. 36 ft is 432 in above ground, and adding the 78 in
            // setting depth gives 510.
            Assert.Equal(510, lPole.Children.Find(c => c is PPLInsulator).CoordinateZ);
        });

        // A span attachment whose back span is slack and fore span normal: the back span is
        // built Slack after its own setting, the fore span Static.
        [Fact]
        public void BackSpanTakesTheBackSpanTension() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = BehindTheCheck.NewHeadlessMain();
            PoleModelBuilder lBuilder = new PoleModelBuilder { cDefaultPolesOnly = true, cUpdateCapacity = false };
            Dictionary<string, PPLElement> lTemplates = new Dictionary<string, PPLElement>();
            foreach (string lKey in lBuilder.InterstitialKeysList)
            {
                lTemplates.Add(lKey, lKey.EndsWith("Arm") || lKey == "Pole Extension" ? new PPLCrossArm(lMain.cSchema)
                    : lKey == "Guy Anchor" ? new PPLAnchor(lMain.cSchema)
                    : lKey == "Default LoadCase" ? new PPLEnvironment(lMain.cSchema) : (PPLElement)new PPLInsulator(lMain.cSchema));
            }
            lTemplates["Post Insulator"].SetValue("Type", "Post");
            PPLSpan lSpan = new PPLSpan(lMain.cSchema);
            lSpan.SetValue("SpanType", "Primary");
            // The fore span keeps the template's Static tension, and the back span's SLACK setting
            // overrides it.
            lSpan.SetValue("Tension Type", "Static");
            PoleModelBuilder.PoleAttachment lAttachment = new PoleModelBuilder.PoleAttachment { cElementTemplate = lSpan, cHeightAboveGround = 36,
                cForeSpanLength = 150, cForeSpanAngle = 0, cBackSpanLength = 120, cBackSpanAngle = 180,
                cBackSpanTension = PoleModelBuilder.PoleAttachment.TENSION_TYPE.SLACK, cInsulatorType = PoleModelBuilder.PoleAttachment.INSULATOR.POST_INSULATOR };
            PoleModelBuilder.PoleDefinition lDefinition = new PoleModelBuilder.PoleDefinition { cPoleLength = 45, cGroundlineCircumference = 38 };

            lBuilder.BuildPoleModel(lMain, lDefinition, new List<PoleModelBuilder.PoleAttachment> { lAttachment }, lTemplates, 12, 12, 18, 12, false, false, false);

            // Both spans hang from the one insulator. The 150 ft fore span is 1800 in and the 120
            // ft back span is 1440 in.
            List<PPLElement> lSpans = lMain.GetPole().Children.Find(c => c is PPLInsulator).Children.FindAll(c => c is PPLSpan);
            Assert.Equal(2, lSpans.Count);
            Assert.Equal("Static", lSpans.Find(s => s.GetValueDouble("SpanDistanceInInches") == 1800).GetValueString("Tension Type"));
            Assert.Equal("Slack", lSpans.Find(s => s.GetValueDouble("SpanDistanceInInches") == 1440).GetValueString("Tension Type"));
        });
    }
}
