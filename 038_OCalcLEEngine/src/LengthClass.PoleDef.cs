/*
 * Nests a value record for one pole: whole-foot length, class text, and circumferences in inches
 * at the six-foot mark and at the tip.
 */
namespace OCalcLE_Engine
{
    public static partial class LengthClass
    {
        public struct PoleDef
        {
            public int cLengthFt;
            public string cClass;
            public double cCircumAt6FtMarkIn;
            public double cCircumAtTipIn;

            /// <summary>
            /// Copies each argument into its field as given, with no range or null checks, so a
            /// null class or negative length is kept.
            /// </summary>
            public PoleDef(int pLengthFt, string pClass, double pCircumAt6FtMarkIn, double pCircumAtTipIn)
            {
                cLengthFt = pLengthFt;
                cClass = pClass;
                cCircumAt6FtMarkIn = pCircumAt6FtMarkIn;
                cCircumAtTipIn = pCircumAtTipIn;
            }
        }
    }
}
