/*
 * Pairs one pole with one load case and the load sources and guy groups to evaluate against them;
 * ToString labels the pairing from whichever of the two are set, else returns a fixed name.
 */
using System.Collections.Generic;

namespace OCalcLE_Engine
{
    public class Analysis
    {
        public Pole cPole;
        public LoadCase cLoadCase;

        public override string ToString()
        {
            if (cPole != null && cLoadCase != null)
                return $"{cPole.Name} - {cLoadCase.Name}";
            if (cPole != null)
                return cPole.Name;
            if (cLoadCase != null)
                return cLoadCase.Name;
            return "PoleCapacityUtilization";
        }

        public List<LoadSource> cLoadSources = new List<LoadSource>();
        public List<GuyGroup> cGuyGroups = new List<GuyGroup>();
    }
}
