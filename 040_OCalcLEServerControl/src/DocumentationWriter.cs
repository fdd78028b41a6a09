/*
 * Renders a block-and-attribute tree as indented plain text for reading. Each block opens with a
 * framed title and indents its attributes and nested blocks by six more columns until EndBlock.
 * All output collects in one buffer that GetString returns.
 */
namespace OCalcLE_ServerControl
{
    using LoadCalc;
    using System.Text;

    public class DocumentationWriter : SerializationWriter
    {
        private StringBuilder cStringBuilder = new StringBuilder();
        private int cIndent = 2;
        private const int cTabSize = 6;

        private string Repeat(char pChar, int pCount)
        {
            StringBuilder builder1 = new StringBuilder();
            for (int num1 = 0; num1 < pCount; num1++)
            {
                builder1.Append(pChar);
            }
            return builder1.ToString();
        }

        /// <summary>
        /// At indent 2 each rule is 2 spaces plus 78 dashes, 80 columns in all. Once the indent
        /// exceeds 80 the dash count goes negative and Repeat returns an empty string.
        /// </summary>
        public override void StartBlock(string pKey)
        {
            this.cStringBuilder.Append(this.Repeat(' ', this.cIndent));
            this.cStringBuilder.AppendLine(this.Repeat('-', 80 - this.cIndent));
            this.cStringBuilder.Append(this.Repeat(' ', this.cIndent));
            this.cStringBuilder.Append("|  ");
            this.cStringBuilder.AppendLine(pKey);
            this.cStringBuilder.Append(this.Repeat(' ', this.cIndent));
            this.cStringBuilder.AppendLine(this.Repeat('-', 80 - this.cIndent));
            this.cIndent += 6;
        }

        public override void SetAttr(string pAttrName, string pValue)
        {
            this.cStringBuilder.Append(this.Repeat(' ', this.cIndent));
            this.cStringBuilder.Append(pAttrName);
            this.cStringBuilder.Append(" : ");
            this.cStringBuilder.AppendLine(pValue);
        }

        public override void EndBlock()
        {
            // Writes no closing line and only restores the indent, so each call must pair with an
            // earlier StartBlock.
            this.cIndent -= 6;
        }

        public string GetString()
        {
            return this.cStringBuilder.ToString();
        }
    }
}
