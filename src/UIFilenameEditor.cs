/*
 * Lets a PropertyGrid property pick a file through a modal dialog and stores it as a path relative
 * to the application's base directory. Attributes on the property steer EditValue:
 * SaveFileAttribute selects a save dialog instead of an open one, and FileDialogFilterAttribute
 * supplies the filter string. GetRelativePath converts the chosen file with Uri.MakeRelativeUri,
 * and EditValue refuses any result outside the base directory and keeps the previous value.
 */
using System;
using System.Linq;
using System.Windows.Forms;
namespace Editor
{
    using DialogResult = System.Windows.Forms.DialogResult;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Security.Cryptography;
    using DynamicTypeDescriptor;

    public class UIFilenameEditor : UITypeEditor
    {

        public enum FileDialogType
        {
            LoadFileDialog,
            SaveFileDialog
        };
        [AttributeUsage(AttributeTargets.Property)] //该特性只能应用于属性
        public class FileDialogFilterAttribute : System.Attribute
        {
            private String _filter;                      //过滤字符串
            public FileDialogFilterAttribute(String filter)//构造函数，参数为过滤字符串
            {
                this._filter = filter;
            }
            public string Filter { get { return _filter; } }//过滤字符串只读属性访问器
        }
        /// <summary>
        /// Carries no data; EditValue only tests whether it is present.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        public class SaveFileAttribute : System.Attribute
        {
            public SaveFileAttribute()
            { }
        }

        /// <summary>
        /// Both paths must be absolute or the Uri constructor throws, and basePath must end with a
        /// separator, else its last segment is treated as a file name and reappears in the result;
        /// base C:\Ed\ with target C:\Ed\res\a b.png gives res/a b.png, with forward slashes and
        /// escapes undone.
        /// </summary>
        public static string GetRelativePath(string basePath, string targetPath)
        {
            Uri uri1 = new Uri(basePath);
            Uri uri2 = new Uri(targetPath);
            Uri relativeUri = uri1.MakeRelativeUri(uri2);
            return Uri.UnescapeDataString(relativeUri.ToString());
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            //判断context是否有效
            if (context != null && context.Instance != null)
            {
                if (!context.PropertyDescriptor.IsReadOnly)
                {
                    //选择相应的编辑器样式，这里是模式对话框样式
                    return UITypeEditorEditStyle.Modal;
                }
            }
            return UITypeEditorEditStyle.None;
        }
        [RefreshProperties(RefreshProperties.All)]//当属性值发生改变时，刷新整个PropertyGrid控件
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
           
            if (context == null || provider == null || context.Instance == null)
            {
                return base.EditValue(provider, value);
            }

            FileDialog dialog;//对话框类型
            if (context.PropertyDescriptor.Attributes[typeof(SaveFileAttribute)] == null)//如果特性不存在
                dialog = new OpenFileDialog();//选择文件对话框
            else
                dialog = new SaveFileDialog();//另存为对话框
            dialog.Title = "Select " + context.PropertyDescriptor.DisplayName;

            // The indexer returns null when the attribute is absent, which leaves the dialog's
            // default filter in place.
            FileDialogFilterAttribute filterAttribute = (FileDialogFilterAttribute)context.PropertyDescriptor.Attributes[typeof(FileDialogFilterAttribute)];//获取过滤器属性
            if (filterAttribute != null)
                dialog.Filter = filterAttribute.Filter;//设置过滤器

            // Cancelling skips the block, so the current value is returned unchanged.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string relPath = GetRelativePath(AppDomain.CurrentDomain.BaseDirectory, dialog.FileName);
                // A path starting with two dots lies outside the editor folder, and a file URI
                // comes back where no relative path exists (another drive); both are refused and
                // the old value is kept.
                if (relPath.StartsWith("..") || relPath.StartsWith("file:"))
                {
                    MessageBox.Show("不能使用编辑器目录之外的资源:\r\nfrom:" + AppDomain.CurrentDomain.BaseDirectory+ "to:" + dialog.FileName + "rel:" + relPath);
                    // This early return bypasses the Dispose below, so the dialog is released here
                    // as well.
                    dialog.Dispose();
                    return value;
                }
                // The stored path uses forward slashes, as MakeRelativeUri produced it.
                value = relPath;//返回选择的路径
            }
            dialog.Dispose();//释放打开对话框如果放在最后return value不会回收，如果放在if里面语法上在不显示对话框时会有问题
            return value;
        }
    }
}
