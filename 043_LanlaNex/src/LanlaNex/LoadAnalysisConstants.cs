global using ForceSummary = OCalcLE_Engine.ForceSummary;
global using LoadComponent = OCalcLE_Engine.LoadComponent;
global using BendingComponent = OCalcLE_Engine.BendingComponent;
namespace LanlaNex
{
    public class LoadAnalysisConstants
    {
        public LoadAnalysisConstants(PPLEnvironment pEnv) { }
        public enum SOLVER { OCP, FEM, DISABLED }
        public enum GUY_STATUS { NO_GUYS }
    }
}
