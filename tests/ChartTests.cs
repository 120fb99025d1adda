using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace WindowsFormsApplication1.Tests
{
    public class ChartTests
    {
        [Fact]
        public void ChoosingIndicatorAndRegionDrawsOnRoundedScale()
        {
            Ui.WorkDir("data.txt");
            Ui.WriteData("data.txt");
            using (FormGraf form = new FormGraf(new FormLoad()))
            {
                form.Show();
                Ui.Find<ComboBox>(form, "comboBox1").SelectedIndex = 1;
                Ui.Find<ComboBox>(form, "comboBox2").SelectedIndex = 4;

                Assert.Equal(4.5.ToString(), Ui.Find<Label>(form, "label16").Text);
                Assert.Equal(2.25.ToString(), Ui.Find<Label>(form, "label17").Text);
                Assert.Equal("Описание:  Число рождённых на 100 человек за год", Ui.Find<Label>(form, "label1").Text);

                Ui.Find<CheckBox>(form, "checkBox1").Checked = true;
                Assert.Equal("130", Ui.Find<Label>(form, "label16").Text);
            }
        }

        [Fact]
        public void BadDataFileAsksForAnotherAndRemembersIt()
        {
            string dir = Ui.WorkDir("short.txt");
            Ui.WriteData("short.txt", 10);
            Ui.WriteData("good.txt");
            string good = Path.Combine(dir, "good.txt");
            FormGraf form = null;
            var messages = Ui.Answer(() => form = new FormGraf(new FormLoad()), good);
            using (form)
            {
                Assert.EndsWith("ОТКРЫТЬ ДРУГОЙ ФАЙЛ?", Assert.Single(messages));
                Assert.Equal(new[] { good, dir }, File.ReadAllLines("info.ini", Encoding.GetEncoding(1251)));
                form.Show();
                Ui.Find<ComboBox>(form, "comboBox1").SelectedIndex = 1;
                Ui.Find<ComboBox>(form, "comboBox2").SelectedIndex = 4;
                Assert.Equal(4.5.ToString(), Ui.Find<Label>(form, "label16").Text);
            }

            Ui.WorkDir("data.csv");
            messages = Ui.Answer(() => new FormGraf(new FormLoad()).Dispose());
            Assert.Equal(new[] { "Формат файла не известен" }, messages);
        }

        [Fact]
        public void UpdateWithoutChoiceAsksForIt()
        {
            Ui.WorkDir("data.txt");
            Ui.WriteData("data.txt");
            using (FormGraf form = new FormGraf(new FormLoad()))
            {
                form.Show();
                Button update = Ui.Find<Button>(form, "button1");
                var messages = Ui.Answer(update.PerformClick);
                Ui.Find<ComboBox>(form, "comboBox1").SelectedIndex = 1;
                messages.AddRange(Ui.Answer(update.PerformClick));

                Assert.Equal(new[] { "Выберите регион и показатель", "Выберите регион" }, messages);
                Assert.Equal("", Ui.Find<Label>(form, "label1").Text);
                Assert.Equal("1", Ui.Find<Label>(form, "label16").Text);
            }
        }
    }
}
