/*
 * Declares a delegate type that takes a Form and returns a string.
 */
using System;
using System.Windows.Forms;

namespace TagSourceLibrary.Comparison
{
    public delegate string TagBrowseHandler(Form frm);
}
