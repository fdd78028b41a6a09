using LanlaNex;

namespace PPL_Plugin_Helper
{
    /// <summary>
    /// Thin wrapper; Element returns the same insulator instance passed in.
    /// </summary>
    public class PPLInsulatorHelper
    {
        PPLInsulator cElement;
        public PPLInsulatorHelper(PPLInsulator pElement) { cElement = pElement; }

        public PPLInsulator Element { get { return cElement; } }
    }
}
