namespace LanlaNex
{
    public class PoleLoadInfo
    {
        public class BeamNode { }
        public class LoadComponent : OCalcLE_Engine.LoadComponent { }
        public class LoadCentroid { public LoadCentroid(object a, PoleLoadInfo b) { } }
        public class ChartHeight { }
        public class MCULoadSummary { }
        public class LoadSummary { }
        public enum STATUS_TYPE { SHORT }
    }
    public class PoleLoadInfoSteelPole : PoleLoadInfo { }
    public class CrossArmLoadInfo { public CrossArmLoadInfo(LoadAnalysisConstants a, PPLCrossArm b) { } public CrossArmLoadInfo(PoleLoadInfo a, PPLCrossArm b) { } public class CrossArmLoad { } }
    public class ForcesAtWindAngles { public class BasicForces { } }
    public class EulerBeam { public class Guy { public Guy(PPLPole p) { } } public class Node { } }
    public class RightCircularConicalFrustum { }
    public class PoleFactorOfSafetySummary : System.Windows.Forms.UserControl { }
}
