/*
 * Context-menu and clipboard actions for the editor's node tree. Copy serializes each selected
 * node to a binary string and puts the list on the clipboard. Paste rebuilds each string into a
 * new node and adds it under the selected node. Delete and paste go through editor commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Dynamic;
using Microsoft.CSharp.RuntimeBinder;

namespace Editor.Plugins
{
	partial class NodeEditorPlugin : IPlugin
	{
		private void CloneNodeMenu_Click(object sender, EventArgs e)
		{
			dynamic node = EditorUI.Singleton.tree.SelectedNode.Tag;
			// Cloning runs only when the selected node exposes a non-null clone member.
			if( node.clone!=null )
			{
				//Clone node based on copied data
				dynamic newNode = node.getCopied();
				node.getParent().addChild(newNode);
				// The new child is attached directly, so the property object is cleared and the
				// tree is rebuilt to show it.
				setPropertyObject(null);
				updateTree(null);
			}
		}

		private void DelNodeMenu_Click(object sender, EventArgs e)
		{
			dynamic node = EditorUI.Singleton.tree.SelectedNode.Tag;
			EditorGlobal.Singleton.app.editor.commandDeleteNode(node);
		}

		private void RenameNodeMenu_Click(object sender, EventArgs e)
		{
			EditorUI.Singleton.tree.SelectedNode.BeginEdit();
		}

		public void copy()
		{
			List<string> dataList=new List<string>();
			dynamic node;
			string data;
			foreach( TreeNode treeNode in EditorUI.Singleton.tree.SelectedNodes )
			{
				node=treeNode.Tag;
				
				// Recalculation, when the node offers it, runs before serializing.
				if( node.recalcAllPList!=null ) node.recalcAllPList();
				data = node.saveToBinaryString();
				dataList.Add(data);
			}
			// The clipboard holds a List<string>, the exact type that paste checks for.
			Clipboard.SetDataObject(dataList);
		}

		public void CopyNodeMenu_Click(object sender, EventArgs e)
		{
			copy();
		}

		public void paste()
		{
			// Any failure, such as no selected node or a bad string, is silently swallowed.
			try
			{
				IDataObject iData = Clipboard.GetDataObject();

				if(iData.GetDataPresent(typeof(List<string>)))
				{
					List<string> textList = (List<string>)iData.GetData(typeof(List<string>));
					dynamic node = EditorUI.Singleton.tree.SelectedNode.Tag;
					dynamic newNode;
					foreach(string text in textList)
					{
						newNode = EditorGlobal.Singleton.global.cc.StreamObject.createFromBinaryString(text);
						// Sprite frame file references are cleared on each rebuilt node before it
						// is copied in.
						newNode.SpriteFrameFiles = null;
						EditorGlobal.Singleton.app.editor.commandCopyNode(newNode, node);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		public void PasteNodeMenu_Click(object sender, EventArgs e)
		{
			paste();
		}
	}
}
