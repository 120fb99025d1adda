using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsFormsApplication1.Tests
{
    /// <summary>
    /// What the tests share: a working directory with info.ini, a generated data file, and a
    /// timer that answers the program's own dialogs.
    /// </summary>
    static class Ui
    {
        /// <summary>Values [region, indicator, year - 1990]: random, with region 5 of indicator 2
        /// rising to 4.4 and the global maximum of indicator 2 (123.4) in region 7.</summary>
        public static readonly double[,,] Pokaz = MakePokaz();

        static double[,,] MakePokaz()
        {
            Random random = new Random(1);
            double[,,] pokaz = new double[89, 14, 18];
            for (int i = 1; i <= 88; i++)
                for (int j = 1; j <= 13; j++)
                    for (int k = 0; k <= 17; k++)
                        pokaz[i, j, k] = Math.Round(random.NextDouble() * 100, 2);
            for (int k = 0; k <= 17; k++) pokaz[5, 2, k] = k * 0.25 + 0.15;
            pokaz[7, 2, 3] = 123.4;
            return pokaz;
        }

        /// <summary>Makes a new working directory whose info.ini names dataFile.</summary>
        public static string WorkDir(string dataFile)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
            File.WriteAllLines("info.ini", new[] { dataFile, dir }, Encoding.GetEncoding(1251));
            return dir;
        }

        /// <summary>Writes a header and the first rows of Pokaz, decimal comma and point in turn.</summary>
        public static void WriteData(string path, int rows = 18 * 88)
        {
            List<string> lines = new List<string> { "region\tgod\tindicators" };
            for (int i = 1; i <= 88; i++)
                for (int k = 0; k <= 17; k++)
                {
                    string line = i + "\t" + (1990 + k);
                    for (int j = 1; j <= 13; j++)
                    {
                        string value = Pokaz[i, j, k].ToString(System.Globalization.CultureInfo.InvariantCulture);
                        line += "\t" + (j % 2 == 0 ? value.Replace('.', ',') : value);
                    }
                    lines.Add(line);
                }
            File.WriteAllLines(path, lines.Take(rows + 1));
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        public static T Private<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Runs action while a timer answers its dialogs: a MessageBox is recorded and answered
        /// Yes (No when no file is left) or OK, a file dialog gets the next of files. Returns the
        /// messages shown.
        /// </summary>
        public static List<string> Answer(Action action, params string[] files)
        {
            List<string> messages = new List<string>();
            HashSet<Form> answered = new HashSet<Form>();
            int next = 0;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    string type = form.GetType().Name;
                    if ((type != "MessageBoxForm" && type != "DialogForm") || !answered.Add(form)) continue;
                    List<Control> controls = form.Controls.Cast<Control>().ToList();
                    if (type == "MessageBoxForm") messages.Add(Private<string>(form, "msgbox_text"));
                    else controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = files[next++];
                    // With no file left for a dialog, No ends the program rather than asking forever.
                    string[] buttons = next < files.Length ? new[] { "Yes", "OK", "Open", "Save" } : new[] { "No", "OK", "Open", "Save" };
                    controls.OfType<Button>().First(b => buttons.Contains(b.Text)).PerformClick();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return messages;
        }
    }
}
