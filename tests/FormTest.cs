/*
 * Each test builds a fresh Form1 on a settings file it writes to the startup folder, then clicks
 * the form's buttons and records any dialogs they open. Tests run one at a time because they all
 * share that one file path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JoinDomain.Tests
{
    // Starts Form1 as the program does, on a Settings.xml in Application.StartupPath,
    // and answers the message boxes that its buttons open.
    public abstract class FormTest : IDisposable
    {
        protected static readonly string SettingsPath = Path.Combine(Application.StartupPath, "Settings.xml");
        /// <summary>
        /// Read once, when the class is first used, so later deletions of SettingsPath do not
        /// change it.
        /// </summary>
        protected static readonly string StandInSettings = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.xml"));
        protected Form1 form;

        protected void Start(string settings)
        {
            // Passing null starts the form with no settings file at all.
            File.Delete(SettingsPath);
            if (settings != null)
            {
                File.WriteAllText(SettingsPath, settings);
            }
            form = new Form1();
            form.Show();
        }

        protected Control Field(string name)
        {
            // Only the form's direct children are searched by name, and an unknown name gives
            // null.
            return form.Controls[name];
        }

        // Clicks the button and returns the texts of the message boxes it showed, closing each.
        protected List<string> Click(string button)
        {
            List<string> texts = new List<string>();
            Timer timer = new Timer();
            timer.Interval = 50;
            // This Windows Forms timer ticks on the UI thread, so it fires only while a dialog
            // opened by the click runs its message loop; a click that opens no dialog returns an
            // empty list.
            timer.Tick += delegate
            {
                // The forms are copied to a list first because closing one changes OpenForms
                // during the loop.
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        texts.Add((string)text.GetValue(open));
                        open.Close();
                    }
                }
            };
            timer.Start();
            ((Button)Field(button)).PerformClick();
            timer.Dispose();
            return texts;
        }

        public void Dispose()
        {
            form.Dispose();
            File.Delete(SettingsPath);
        }
    }
}
