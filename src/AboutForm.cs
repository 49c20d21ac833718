/*
 * About dialog; its OK button closes it with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace Editor
{
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
        }
    }
}
