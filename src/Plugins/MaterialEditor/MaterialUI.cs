/*
 * Opens the material editing dialog for the model node selected in the editor, keeping at most one
 * dialog tracked through the shared Singleton instance.
 */
using Editor.Plugins.NodeEditor.Nodes;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Editor.Plugins.MaterialEditor
{
	public class MaterialUI
	{
		public static MaterialUI Singleton = new MaterialUI();
		protected MaterialDialog mMaterialDialog;
		
		public void notifyDialogClosed()
		{
			mMaterialDialog = null;
		}
		
		public void showMaterialDialog()
		{
			object selNode = EditorGlobal.Singleton.getSelectPropertyObject();
			if (selNode==null || !(selNode is ModelNode))
			{
				MessageBox.Show("没有选中模型节点，不能编辑材质", "错误");
				return;
			}
			
			// An open dialog is closed before the new one is created, so only the newest dialog is
			// kept.
			if (mMaterialDialog!=null)
				mMaterialDialog.Close();
			
			ModelNode modelNode = selNode as ModelNode;
			
			// The core gets the model's Lua object first, since the later getModelMaterials call
			// takes no node argument.
			MaterialCore.Singleton.setModelNode(modelNode.mLuaObject);
			mMaterialDialog = new MaterialDialog(); 
			mMaterialDialog.setMaterials(MaterialCore.Singleton.getModelMaterials());
			mMaterialDialog.Show();
		}
	}
}
