/*
 * Gives each test a fresh Form1 that uses the test's own temporary data folder, and reaches
 * Form1's private members through reflection. Call invokes a method by name and argument count,
 * Click raises a handler, Get reads a field, and WhenShown answers the next dialog of a type.
 * SwitchOn reads a system switch through SystemParametersInfoW. Every launched form is kept so
 * that Dispose can stop docking, dispose the forms and delete the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WinDockCLR;

namespace WinDockCLR.Tests
{
    /// <summary>
    /// Launches Form1 as Program does, each test with its own settings folder, and reaches its
    /// handlers and methods by name. Dispose stops docking, so each test starts without it.
    /// </summary>
    public abstract class Driver : IDisposable
    {
        /// <summary>
        /// Includes Static so that Get with a null form can read static fields.
        /// </summary>
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        protected readonly string dataHome = Path.Combine(Path.GetTempPath(), "windock-test-" + Guid.NewGuid().ToString("N"));
        readonly List<Form1> forms = new List<Form1>();

        [DllImport("user32.dll")]
        protected static extern int SystemParametersInfoW(uint uiAction, uint uiParam, ref int pvParam, uint fWinIni);

        protected Form1 Launch()
        {
            // Set before each construction, so every Form1 in one test, relaunches included, uses
            // the same folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", this.dataHome);
            Form1 form = new Form1();
            this.forms.Add(form);
            return form;
        }

        protected static object Call(Form1 form, string name, params object[] args)
        {
            // Single throws when no method, or more than one overload, has this name and argument
            // count.
            MethodInfo method = typeof(Form1).GetMethods(Members).Single(m => m.Name == name && m.GetParameters().Length == args.Length);
            return method.Invoke(form, args);
        }

        /// <summary>Raises a handler as its control would.</summary>
        protected static void Click(Form1 form, string handler)
        {
            Call(form, handler, form, EventArgs.Empty);
        }

        protected static T Get<T>(Form1 form, string name)
        {
            return (T)typeof(Form1).GetField(name, Members).GetValue(form);
        }

        protected static string[] Items(ListBox listBox)
        {
            return listBox.Items.Cast<object>().Select(item => item.ToString()).ToArray();
        }

        protected static bool SwitchOn(uint getAction)
        {
            // Starts at -1, so the result is true unless the call writes zero into it.
            int value = -1;
            SystemParametersInfoW(getAction, 0, ref value, 0);
            return value != 0;
        }

        /// <summary>When the next dialog of type T shows, acts on it and presses its OK button.</summary>
        protected static void WhenShown<T>(Action<T> act) where T : Form
        {
            // A Windows Forms timer ticks only while a message loop runs, such as the loop of the
            // dialog that the following Click opens. WhenShown must therefore be called before
            // that click.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(form => form.Visible);
                if (dialog != null)
                {
                    // The timer is stopped before acting, so each dialog is handled once.
                    timer.Stop();
                    act(dialog);
                    dialog.AcceptButton.PerformClick();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            if (this.forms.Count > 0)
            {
                // StopDaemons is called once, through the first form, and only if some form was
                // launched.
                Call(this.forms[0], "StopDaemons", false);
            }
            this.forms.ForEach(form => form.Dispose());
            if (Directory.Exists(this.dataHome))
            {
                Directory.Delete(this.dataHome, true);
            }
        }
    }
}
