/*
 * Keeps one shared instance holding the editor's UI controls and a single curve editor; selecting
 * a property object updates the grid, then EditorGlobal.
 */
using System.Windows.Forms;
using TimeBeam;

namespace Editor{
public class EditorUI{
	public static EditorUI Singleton= new EditorUI();

	
	public EditorForm mainForm;
	public EditorView mainView;
	public MultiSelectTreeview.MultiSelectTreeview tree;
	public ToolStrip toolStrip;
	public ToolStripStatusLabel statusLabel;
	public PropertyGrid propertyGrid;
	public ComboBox comboboxCurveType;
	public Timeline timeline;
	public AnimationEditor animationEditor;
	/// <summary>
	/// Set once here and never reassigned, so getCurveEditor always returns the same object.
	/// </summary>
	private CurveEditor curveEditor=new CurveEditor();

	/// <summary>
	/// Fails if propertyGrid has not been assigned yet.
	/// </summary>
	public void setSelectPropertyObject(object obj,dynamic luaObject){
		propertyGrid.SelectedObject = obj;
		EditorGlobal.Singleton.setSelectPropertyObject(obj, luaObject);
	}
	

	public CurveEditor getCurveEditor(){
		return curveEditor;
	}
	
	}
}
