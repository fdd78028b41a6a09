using System.Linq;
namespace PoleCalc
{
    /// <summary>
    /// Declares no members, so an instance carries no state or behavior.
    /// </summary>
    public class LoadCalcBridge
    {
        // This class can house functions that need to talk to the calc DLL and also the Winforms dlls.  This is find as long as the calc DLL does not try to call functionality from the Winforms dlls.
    }
}
