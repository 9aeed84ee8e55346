using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace MibeVoTests
{
    /// <summary>
    /// Answers the modal dialogs MibeVo opens (mono's own file dialogs and message boxes) from a
    /// Forms timer that runs inside their modal loop: a file dialog takes the next queued path
    /// (null cancels it), an OK/Cancel box the next queued button text, a plain box is confirmed; with no answer
    /// left, a dialog is cancelled.
    /// The text of every message box is kept in Messages.
    /// </summary>
    internal class DialogDriver : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        private readonly Queue<string> answers;
        private readonly ArrayList answered = new ArrayList();
        private readonly Timer timer = new Timer();

        public DialogDriver(params string[] answers)
        {
            this.answers = new Queue<string>(answers);
            timer.Interval = 50;
            timer.Tick += delegate { Answer(); };
            timer.Start();
        }

        private void Answer()
        {
            foreach (Form form in new ArrayList(Application.OpenForms))
            {
                if (!form.Modal || !form.Visible || answered.Contains(form))
                    continue;
                answered.Add(form);
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                {
                    Messages.Add((string)text.GetValue(form));
                    Press(form, Buttons(form).Count > 1 ? Next() ?? "Cancel" : "OK");
                }
                else
                {
                    string path = Next();
                    if (path == null)
                    {
                        Press(form, "Cancel");
                        continue;
                    }
                    foreach (Control control in form.Controls)
                        if (control.GetType() == typeof(ComboBox) && ((ComboBox)control).DropDownStyle == ComboBoxStyle.DropDown)
                            control.Text = path;
                    Press(form, form.Text == "Save As" ? "Save" : "Open");
                }
            }
        }

        /// <summary>A modal form the test answers itself.</summary>
        public void Leave(Form form)
        {
            answered.Add(form);
        }

        private string Next()
        {
            return answers.Count > 0 ? answers.Dequeue() : null;
        }

        private static List<Button> Buttons(Form form)
        {
            List<Button> buttons = new List<Button>();
            foreach (Control control in form.Controls)
                if (control is Button)
                    buttons.Add((Button)control);
            return buttons;
        }

        private static void Press(Form form, string buttonText)
        {
            foreach (Button button in Buttons(form))
                if (button.Text == buttonText)
                {
                    button.PerformClick();
                    return;
                }
            throw new InvalidOperationException("no button " + buttonText + " on " + form.Text);
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
