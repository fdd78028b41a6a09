/*
 * Removes every whitespace character from a string and keeps the rest in order, so "Ice Load 1"
 * becomes "IceLoad1". Letter case is kept, and a null input throws when enumerated.
 */
using System;
using System.Linq;
using System.Text;

namespace LoadCalc
{
    public static class Tokenizer
    {
        public static String Tokenize(String pInput)
        {
            StringBuilder sb = new StringBuilder();

            foreach (Char lChar in pInput)
            {
                if (!Char.IsWhiteSpace(lChar))
                {
                    sb.Append(lChar);
                }
            }

            return sb.ToString();
        }
    }
}
