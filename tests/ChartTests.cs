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
    }
}
