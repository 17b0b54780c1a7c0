/*
 * Test helper that hosts a Form1 and reaches its private controls and handlers by reflection. A
 * test queues dialog answers with Click, which then invokes a handler. While the handler's modal
 * dialog runs its own message loop, the 50 ms timer fires AnswerDialog on the UI thread, and it
 * uses up the queue in order. Messages collects the text of each message box. Dispose stops the
 * timer before it disposes the form and deletes the scratch folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WixInstaller.Tests
{
    /// <summary>
    /// Drives a real Form1 through its own handlers. A WinForms timer answers each dialog they
    /// open with the next queued path, or cancels it on a null one, and accepts each message
    /// box, keeping its text.
    /// </summary>
    class Driver : IDisposable
    {
        /// <summary>
        /// Lookup flags for Form1's private instance members; an unknown name gives a null member,
        /// and Field or Call then throws a NullReferenceException.
        /// </summary>
        private const BindingFlags PRIVATE = BindingFlags.Instance | BindingFlags.NonPublic;
        public readonly Form1 Form = new Form1();
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// A separate scratch folder for each driver: the "N" GUID format is 32 hex digits with no
        /// hyphens, and Dispose deletes the folder with everything in it.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "wix_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Answers in the order the dialogs will open; a null entry means cancel.
        /// </summary>
        private readonly Queue<string> answers = new Queue<string>();
        /// <summary>
        /// A WinForms timer, so its ticks run on the UI thread, even inside a modal dialog's
        /// message loop.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        public Driver()
        {
            Directory.CreateDirectory(Root);
            // Mono's file dialogs fall back to the desktop folder, and stop on a message box
            // where it is missing.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            // Each tick answers at most one dialog, so dialogs opened one after another are
            // answered about 50 ms apart.
            timer.Interval = 50;
            timer.Tick += AnswerDialog;
            timer.Start();
        }

        public static T Field<T>(Form1 form, string name)
        {
            return (T)typeof(Form1).GetField(name, PRIVATE).GetValue(form);
        }

        public DataGridView Grid
        {
            get { return Field<DataGridView>(Form, "dgvComponents"); }
        }

        public string RootVar
        {
            get { return Field<TextBox>(Form, "tbRootVar").Text; }
        }

        /// <summary>
        /// Makes the folder "delivery" under Root with the given files, each a path below it.
        /// </summary>
        public string Tree(params string[] files)
        {
            // Every call uses the same delivery folder, so a second call adds files to a tree that
            // is already listed.
            string delivery = Path.Combine(Root, "delivery");
            foreach (string file in files)
            {
                string path = Path.Combine(delivery, file);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // Each file holds its own relative path as text, so every file is non-empty and
                // differs from the others.
                File.WriteAllText(path, file);
            }
            return delivery;
        }

        public void Click(string handler, params string[] paths)
        {
            foreach (string path in paths)
            {
                // Answers are queued before the handler runs, because the handler blocks in its
                // dialog until the timer answers it.
                answers.Enqueue(path);
            }
            // Handlers receive a null sender and empty event args.
            Call(handler, null, EventArgs.Empty);
        }

        public void Call(string method, params object[] args)
        {
            typeof(Form1).GetMethod(method, PRIVATE).Invoke(Form, args);
        }

        public string Cell(int row, int col)
        {
            // Convert.ToString turns a null cell into an empty string and a bool into "True" or
            // "False", which are the strings the assertions compare.
            return Convert.ToString(Grid.Rows[row].Cells[col].Value);
        }

        public int Row(string name)
        {
            // Index of the first row whose column 1 holds the name, or -1 if no row does.
            return Column(1).ToList().IndexOf(name);
        }

        public string[] Column(int col)
        {
            return Enumerable.Range(0, Grid.Rows.Count).Select(row => Cell(row, col)).ToArray();
        }

        /// <summary>
        /// Lets the form's own timer tick.
        /// </summary>
        public void Pump()
        {
            // About half a second in all: ten rounds of processing queued messages, 50 ms apart.
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        private void AnswerDialog(object sender, EventArgs e)
        {
            // Any visible form other than the driven one is taken to be the dialog that its
            // handler opened.
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Form && f.Visible);
            if (dialog == null)
            {
                return;
            }
            // The dialog's private fields show what kind it is: msgbox_text marks a message box,
            // whose text is kept and which is then accepted.
            FieldInfo message = dialog.GetType().GetField("msgbox_text", PRIVATE);
            FieldInfo owner = dialog.GetType().GetField("owner", PRIVATE);
            if (message != null)
            {
                Messages.Add((string)message.GetValue(dialog));
            }
            else if (answers.Peek() == null)
            {
                // A queued null is used up and cancels the dialog; if no answer was queued for a
                // dialog, Peek throws.
                answers.Dequeue();
                ((Button)dialog.CancelButton).PerformClick();
                return;
            }
            else if (owner.GetValue(dialog) is FolderBrowserDialog)
            {
                ((FolderBrowserDialog)owner.GetValue(dialog)).SelectedPath = answers.Dequeue();
            }
            else
            {
                // Otherwise a folder dialog, detected through its owner field, gets the answer as
                // SelectedPath, and a file dialog gets it typed into its first drop-down combo
                // box; both are then accepted.
                dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = answers.Dequeue();
            }
            ((Button)dialog.AcceptButton).PerformClick();
        }

        public void Dispose()
        {
            // The timer is disposed first so that no tick can reach a disposed form.
            timer.Dispose();
            Form.Dispose();
            Directory.Delete(Root, true);
        }
    }
}
