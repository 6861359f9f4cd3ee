using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using QuabeNex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuabeNex.Tests
{
    /// <summary>
    /// Drives the program's windows from a test: private members by reflection, modal dialogs
    /// answered by a timer that runs inside their message loop, waits that keep messages flowing.
    /// </summary>
    internal static class Ui
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dxltest_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static T Get<T>(object target, string name)
        {
            Type type = target as Type ?? target.GetType();
            FieldInfo field = type.GetField(name, Any);
            object value = field != null ? field.GetValue(target is Type ? null : target) : type.GetProperty(name, Any).GetValue(target, null);
            return (T)value;
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, Any).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            MethodInfo method = type.GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length);
            try
            {
                return method.Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        /// <summary>Shows the main window as the program's start does and lets its Load run.</summary>
        public static Form1 StartMainWindow()
        {
            Form1 form = new Form1();
            form.Show();
            Wait(() => Get<string>(form, "tempPath") != null);
            return form;
        }

        /// <summary>Keeps the message loop running until the condition holds.</summary>
        public static void Wait(Func<bool> condition, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    string boxes = string.Join(" | ", Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").Select(f => Get<string>(f, "msgbox_text")));
                    throw new TimeoutException("The program did not get there in time. Message boxes: " + boxes);
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Runs the action once a window of type T is shown (a modal dialog included).</summary>
        public static void OnShown<T>(Action<T> action) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Stop();
                    action(form);
                }
            };
            timer.Start();
        }

        /// <summary>Runs the action once a window whose class has this name is shown.</summary>
        public static void OnShown(string typeName, Action<Form> action)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == typeName);
                if (form != null)
                {
                    timer.Stop();
                    action(form);
                }
            };
            timer.Start();
        }

        /// <summary>Answers the next message box with the button whose text contains answer; returns its text.</summary>
        public static Func<string> AnswerMessageBox(string answer)
        {
            string text = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    timer.Stop();
                    text = Get<string>(box, "msgbox_text");
                    Control(box, answer).PerformClick();
                }
            };
            timer.Start();
            return () => text;
        }

        /// <summary>The button of a form whose text contains the given text.</summary>
        public static Button Control(Form form, string text)
        {
            return All(form).OfType<Button>().First(b => b.Text.Replace("&", "").Contains(text));
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                {
                    yield return grandChild;
                }
            }
        }

        /// <summary>
        /// Writes a DXL document as DxlBodyExtractor.ReadDxlFile reads it: each field a table whose
        /// first attribute names it, each attachment a keyvalueview row.
        /// </summary>
        public static string WriteDxl(string path, string doctype, string[,] fields, params KeyValuePair<string, byte[]>[] attachments)
        {
            StringBuilder dxl = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<document" + (doctype == null ? "" : " doctype=\"" + doctype + "\"") + ">\n");
            for (int i = 0; i < fields.GetLength(0); i++)
            {
                dxl.Append("<table name=\"" + fields[i, 0] + "\"><keyword>" + System.Security.SecurityElement.Escape(fields[i, 1]) + "</keyword></table>\n");
            }
            if (attachments.Length > 0)
            {
                dxl.Append("<table kind=\"keyvalueview\"><tbody>\n");
                foreach (KeyValuePair<string, byte[]> attachment in attachments)
                {
                    dxl.Append("<tr id=\"" + attachment.Key + "\"><td>" + Convert.ToBase64String(attachment.Value) + "</td></tr>\n");
                }
                dxl.Append("</tbody></table>\n");
            }
            File.WriteAllText(path, dxl.Append("</document>\n").ToString());
            return path;
        }

        /// <summary>A mail as the message list and ConvertToEml read it.</summary>
        public static string WriteMail(string dir, string name, string subject, string attachmentName)
        {
            return WriteDxl(Path.Combine(dir, name + ".dxl"), "email", new string[,]
            {
                { "Subject", subject },
                { "From", "Erin Sender <erin@example.org>" },
                { "SendTo", "ann@example.org;bob@example.org" },
                { "cc", "Carol Copy <carol@example.org>" },
                { "PostedDate", "2024-03-05 10:20:00" },
            }, new KeyValuePair<string, byte[]>(attachmentName, Encoding.ASCII.GetBytes("attachment of " + subject)));
        }

        /// <summary>Opens a source folder through the program's browse dialog and waits for the scan.</summary>
        public static void OpenFolder(Form1 form, string root)
        {
            OnShown<BrowseLoadDialog>(dialog =>
            {
                dialog.SelectedPath = root;
                Control(dialog, "OK").PerformClick();
            });
            Call(form, "OnBrowseClick", form, EventArgs.Empty);
            Wait(() => Get<bool>(form, "isBusy") && !Get<System.ComponentModel.BackgroundWorker>(form, "folderWorker").IsBusy);
        }

        public static TreeNode Node(Form1 form, string name)
        {
            TreeView tree = Get<TreeView>(form, "folderTree");
            return Flatten(tree.Nodes).First(n => n.Text == name);
        }

        private static IEnumerable<TreeNode> Flatten(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Flatten(node.Nodes))
                {
                    yield return child;
                }
            }
        }
    }
}
