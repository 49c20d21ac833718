using Microsoft.CSharp.RuntimeBinder;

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
			mainView.MouseDown += new global::System.Windows.Forms.MouseEventHandler(this.view_MouseDown);
			mainView.MouseUp += new global::System.Windows.Forms.MouseEventHandler(this.view_MouseUp);
			mainView.MouseMove += new global::System.Windows.Forms.MouseEventHandler(this.view_MouseMove);
			mainView.DialogKey += new EditorView.KeyEventHandler(this.view_DialogKey);
		}

		public void deactivate()
		{
			EditorView mainView = EditorUI.Singleton.mainView;
			mainView.MouseDown -= new global::System.Windows.Forms.MouseEventHandler(this.view_MouseDown);
			mainView.MouseUp -= new global::System.Windows.Forms.MouseEventHandler(this.view_MouseUp);
			mainView.MouseMove -= new global::System.Windows.Forms.MouseEventHandler(this.view_MouseMove);
			mainView.DialogKey -= new EditorView.KeyEventHandler(this.view_DialogKey);
		}

		private void view_MouseDown(object sender, global::System.Windows.Forms.MouseEventArgs e)
		{
			this.mLuaTool.MouseDown((int)e.Button, e.X, e.Y);
		}

		private void view_MouseMove(object sender, global::System.Windows.Forms.MouseEventArgs e)
		{
			this.mLuaTool.MouseMove((int)e.Button, e.X, e.Y);
		}

		private void view_MouseUp(object sender, global::System.Windows.Forms.MouseEventArgs e)
		{
			this.mLuaTool.MouseUp((int)e.Button, e.X, e.Y);
		}

		private void view_DialogKey(object sender, global::System.Windows.Forms.KeyEventArgs e)
		{
			this.mLuaTool.DialogKey(e.Control, e.Alt, e.Shift, (int)e.KeyCode);
		}
	}
}
