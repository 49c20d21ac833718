/*
 * Routes the form's alignment, sizing and horizontal-spacing commands to the shared align tool
 * reached through EditorGlobal.Singleton. Each handler ignores its sender and event arguments,
 * keeps no state of its own and makes one call, so all of the work is done by that tool.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;


namespace Editor
{
  public partial class EditorForm : Form
  {
    private void AlignMiddle_Click(object sender, EventArgs e)
    {
      // The chain is read again on every click, so the handler uses whatever app and tool the
      // singleton holds at that moment; a null link along it throws NullReferenceException here.
      EditorGlobal.Singleton.@global.app.alignTool.AlignMiddle();
    }

    private void AlignBottom_Click(object sender, EventArgs e)
    {
      EditorGlobal.Singleton.@global.app.alignTool.AlignBottom();
    }

    private void SameWidth_Click(object sender, EventArgs e)
    {
      EditorGlobal.Singleton.@global.app.alignTool.SameWidth();
    }

    private void SameHeight_Click(object sender, EventArgs e)
    {
      EditorGlobal.Singleton.@global.app.alignTool.SameHeight();
    }

    private void SameSize_Click(object sender, EventArgs e)
    {
      EditorGlobal.Singleton.@global.app.alignTool.SameSize();
    }

    private void SameHorzSpace_Click(object sender, EventArgs e)
    {
      // None of the spacing handlers passes an argument, so how much spacing changes is decided
      // inside the tool.
      EditorGlobal.Singleton.@global.app.alignTool.SameHorzSpace();
    }

    private void AddHorzSpace_Click(object sender, EventArgs e)
    {
      EditorGlobal.Singleton.@global.app.alignTool.AddHorzSpace();
    }

    private void SubHorzSpace_Click(object sender, EventArgs e)
    {
      EditorGlobal.Singleton.@global.app.alignTool.SubHorzSpace();
    }

    private void NoHorzSpace_Click(object sender, EventArgs e)
    {
      EditorGlobal.Singleton.@global.app.alignTool.NoHorzSpace();
    }
  }
}
