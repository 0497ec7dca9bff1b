using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LannoNix.Tests
{
    /// <summary>
    /// Opens a MainForm on the test's thread and drives it: pumps messages until a condition holds,
    /// reads and calls the form's private members, clicks grid cells and answers message boxes.
    /// </summary>
    public abstract class Ui : IDisposable
    {
        protected readonly StubFixture Stub;
        protected readonly MainForm Form;

        protected Ui(StubFixture stub)
        {
            Stub = stub;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Form = new MainForm();
            Form.Show();
            Pump(200);
        }

        public void Dispose()
        {
            Api.AutoReconnectEnabled = false;
            Form.Close();
            Form.Dispose();
        }

        protected KiwoomApiAdapter Api => Get<KiwoomApiAdapter>("openApi");

        protected T Get<T>(string name)
        {
            var flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            var field = typeof(MainForm).GetField(name, flags);
            return (T)(field != null ? field.GetValue(Form) : typeof(MainForm).GetProperty(name, flags).GetValue(Form));
        }

        protected object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
        }

        protected void Pump(int ms)
        {
            var until = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < until) { Application.DoEvents(); Thread.Sleep(10); }
        }

        protected void WaitFor(Func<bool> condition, string what, int seconds = 20)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > until) Assert.Fail("timed out waiting for " + what + "\n" + Text("messagTextBox"));
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        protected string Text(string control) => Get<Control>(control).Text;

        protected DataGridView Grid(string name) => Get<DataGridView>(name);

        /// <summary>The row of the grid whose code column holds code, or null.</summary>
        protected DataGridViewRow Row(string grid, string codeColumn, string code)
        {
            return Grid(grid).Rows.Cast<DataGridViewRow>().FirstOrDefault(r => code.Equals(r.Cells[codeColumn].Value?.ToString()));
        }

        /// <summary>Clicks the content of a cell, as a user's click on a grid button does.</summary>
        protected void ClickCell(string grid, DataGridViewRow row, string column)
        {
            var view = Grid(grid);
            Call(view, "OnCellContentClick", new DataGridViewCellEventArgs(view.Columns[column].Index, row.Index));
        }

        /// <summary>Logs in with the keys and waits for the first account query and the conditions.</summary>
        protected void Login(string appKey, string secretKey)
        {
            Get<TextBox>("appKeyTextBox").Text = appKey;
            Get<TextBox>("secretKeyTextBox").Text = secretKey;
            Get<Button>("loginButton").PerformClick();
            WaitFor(() => !Get<bool>("isAccountFirst") && Get<ComboBox>("buyConditionComboBox").Items.Count > 0, "login");
        }

        protected void Select(string combo, string text)
        {
            var box = Get<ComboBox>(combo);
            box.SelectedItem = box.Items.Cast<string>().First(i => i.StartsWith(text));
        }

        /// <summary>
        /// Runs action, which opens a message box, and closes the box from the form's queue.
        /// Returns the box's text.
        /// </summary>
        protected string AnswerMessageBox(Action action)
        {
            string text = null;
            bool done = false;
            Action close = null;
            close = () =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Form && f.Modal);
                if (box == null) { if (!done) Form.BeginInvoke(close); return; }
                text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(box) as string ?? box.Text;
                box.Close();
            };
            Form.BeginInvoke(close);
            action();
            done = true;
            Assert.NotNull(text);
            return text;
        }
    }
}
