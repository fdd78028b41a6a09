using System;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Asks for the alias of a grid row's attribute. The caller reads textBox1 after OK; an empty
    /// text clears the alias.
    /// </summary>
    public partial class AliasForm : Form
    {
        public AliasForm()
        {
            InitializeComponent();
        }
    }
}
