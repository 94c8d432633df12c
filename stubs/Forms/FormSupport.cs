// Stand-in for the maker's shared library (Talrilia.CALLAREL_Forms.FormSupport): the message
// dialogs, the modal wait window that runs a method on another thread, and small tree view and
// text box helpers.
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Talrilia.CALLAREL_Forms.Bitmaps;
using Talrilia.CALLAREL_Operations.Support.Classes;

namespace Talrilia.CALLAREL_Forms
{
    public static class FormSupport
    {
        #region Dialogs

        public static void ShowInfoDialog(string text,string caption)
        {
            MessageBox.Show(text,caption,MessageBoxButtons.OK,MessageBoxIcon.Information);
        }
        public static void ShowWarningDialog(string text,string caption)
        {
            MessageBox.Show(text,caption,MessageBoxButtons.OK,MessageBoxIcon.Warning);
        }
        public static void ShowErrorDialog(string text,string caption)
        {
            MessageBox.Show(text,caption,MessageBoxButtons.OK,MessageBoxIcon.Error);
        }
        /// <summary>
        /// Shows an error with a detail line and the message of the exception behind it.
        /// </summary>
        public static void ShowErrorDetailDialog(string text,string detail,Exception e)
        {
            MessageBox.Show(String.Format("{0}\n{1}\n\n{2}",text,detail,e.Message),"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
        }
        public static DialogResult ShowYesNoWarningDialog(string text,string caption)
        {
            return MessageBox.Show(text,caption,MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
        }
        public static DialogResult ShowYesNoQuestionDialog(string text,string caption)
        {
            return MessageBox.Show(text,caption,MessageBoxButtons.YesNo,MessageBoxIcon.Question);
        }

        /// <summary>
        /// Runs the public method methodName of target on another thread, handing it the
        /// parameters, while a modal window shows the message. The method takes
        /// (params object[]) and returns a GenericMethodResult, which is handed back; an error
        /// that escapes the method comes back inside the result.
        /// </summary>
        public static GenericMethodResult ModalGenericMethodDelegateExecute(string message,string methodName,object target,params object[] parameters)
        {
            GenericMethodResult result = null;

            using(Form waitForm = new Form())
            {
                waitForm.Text = message;
                waitForm.FormBorderStyle = FormBorderStyle.FixedDialog;
                waitForm.ControlBox = false;
                waitForm.ShowInTaskbar = false;
                waitForm.StartPosition = FormStartPosition.CenterScreen;
                waitForm.ClientSize = new Size(320,60);
                waitForm.Controls.Add(new Label { Text = message,Dock = DockStyle.Fill,TextAlign = ContentAlignment.MiddleCenter });

                // The method starts once the window shows, and closes it when done
                waitForm.Shown += delegate
                {
                    Thread thread = new Thread(delegate()
                    {
                        try
                        {
                            result = (GenericMethodResult)target.GetType().GetMethod(methodName).Invoke(target,new object[] { parameters });
                        }
                        catch(TargetInvocationException e)
                        {
                            result = new GenericMethodResult(e.InnerException);
                        }
                        catch(Exception e)
                        {
                            result = new GenericMethodResult(e);
                        }

                        waitForm.BeginInvoke(new MethodInvoker(waitForm.Close));
                    });
                    thread.IsBackground = true;
                    thread.Start();
                };

                waitForm.ShowDialog();
            }

            return result;
        }
        #endregion

        #region Control helpers

        public static void LoadFileContentToTextBox(ref TextBox textBox,string filePath,bool replaceContent)
        {
            string content = File.ReadAllText(filePath);

            if(replaceContent)
            {
                textBox.Text = content;
            }
            else
            {
                textBox.AppendText(content);
            }
        }

        /// <summary>
        /// Selects the node under the mouse pointer, which a right-click does not do by itself.
        /// </summary>
        public static void SelectClickedNode(TreeView treeView)
        {
            treeView.SelectedNode = treeView.GetNodeAt(treeView.PointToClient(Control.MousePosition));
        }

        public static TreeNode CreateTreeNode(string text,BitmapImage image)
        {
            return new TreeNode(text,(int)image,(int)image);
        }
        #endregion
    }
}
