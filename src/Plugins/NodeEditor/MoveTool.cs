/*
 * Forwards input from the main editor view to a dynamic tool object created through the global
 * app. activate subscribes the four view handlers and deactivate removes them, so the calls must
 * be paired, or events reach the tool twice or after it is switched off. Each handler passes
 * buttons and keys as integers.
 */
using Microsoft.CSharp.RuntimeBinder;
using System.Windows.Forms;

namespace Editor.Plugins.NodeEditor
{
	internal class MoveTool : INodeEditorTool
	{
		private dynamic mLuaTool;

		public MoveTool()
		{
			this.mLuaTool = EditorGlobal.Singleton.@global.app.createObject("MoveTool");
		}

		public string getName()
		{
			return "移动";
		}

		public void activate()
		{
			EditorView mainView = EditorUI.Singleton.mainView;
			mainView.MouseDown += new MouseEventHandler(this.view_MouseDown);
			mainView.MouseUp += new MouseEventHandler(this.view_MouseUp);
			mainView.MouseMove += new MouseEventHandler(this.view_MouseMove);
			mainView.DialogKey += new EditorView.KeyEventHandler(this.view_DialogKey);
		}

		public void deactivate()
		{
			EditorView mainView = EditorUI.Singleton.mainView;
			// Fresh delegates still unsubscribe, since delegates to the same method and instance
			// compare equal.
			mainView.MouseDown -= new MouseEventHandler(this.view_MouseDown);
			mainView.MouseUp -= new MouseEventHandler(this.view_MouseUp);
			mainView.MouseMove -= new MouseEventHandler(this.view_MouseMove);
			mainView.DialogKey -= new EditorView.KeyEventHandler(this.view_DialogKey);
		}

		private void view_MouseDown(object sender, MouseEventArgs e)
		{
			// The button goes as its integer flags value, with view coordinates.
			mLuaTool.MouseDown((int)e.Button, e.X, e.Y);
		}

		private void view_MouseMove(object sender, MouseEventArgs e)
		{
			mLuaTool.MouseMove((int)e.Button, e.X, e.Y);
		}

		private void view_MouseUp(object sender, MouseEventArgs e)
		{
			mLuaTool.MouseUp((int)e.Button, e.X, e.Y);
		}

		private void view_DialogKey(object sender, KeyEventArgs e)
		{
			mLuaTool.DialogKey(e.Control, e.Alt, e.Shift, (int)e.KeyCode);
		}
	}
}
