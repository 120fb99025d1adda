using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace WindowsFormsApplication1.Tests
{
    public class RankingTests
    {
        /// <summary>Scores [region, year - 1990] as the issue defines them, from Ui.Pokaz.</summary>
        static double[,] Scores()
        {
            double[] max = new double[14];
            for (int j = 1; j <= 13; j++)
                for (int i = 1; i <= 88; i++)
                    for (int k = 0; k <= 17; k++)
                        if (Ui.Pokaz[i, j, k] > max[j]) max[j] = Ui.Pokaz[i, j, k];
            double[,] scores = new double[89, 18];
            for (int i = 1; i <= 88; i++)
                for (int k = 0; k <= 17; k++)
                {
                    for (int j = 1; j <= 13; j++)
                    {
                        double share = Ui.Pokaz[i, j, k] / max[j];
                        scores[i, k] += (j == 1 || j == 3 || j == 7) ? 1 - share : share;
                    }
                    scores[i, k] /= 13;
                }
            return scores;
        }

        /// <summary>Opens the ranking through Form1's button, as the program does.</summary>
        static FormShowRazvitie OpenRanking(Form1 main)
        {
            Ui.WorkDir("data.txt");
            Ui.WriteData("data.txt");
            main.Show();
            Ui.Find<Button>(main, "button2").PerformClick();
            return Application.OpenForms.OfType<FormShowRazvitie>().Single();
        }

        static IEnumerable<DataGridViewRow> Rows(FormShowRazvitie table)
        {
            return Ui.Find<DataGridView>(table, "dataGridView1").Rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow);
        }

        static List<int> Regions(FormShowRazvitie table)
        {
            return Rows(table).Select(row => (int)row.Cells[1].Value).ToList();
        }

        [Fact]
        public void RegionsAreRankedByScoreForOneYearAndForAllYears()
        {
            double[,] scores = Scores();
            IEnumerable<int> regions = Enumerable.Range(1, 88);
            using (Form1 main = new Form1())
            using (FormShowRazvitie table = OpenRanking(main))
            {
                ComboBox years = Ui.Find<ComboBox>(table, "comboBox1");
                years.SelectedItem = "1993";
                Assert.Equal(regions.OrderByDescending(i => scores[i, 3]), Regions(table));

                years.SelectedItem = "Все года";
                Assert.Equal(regions.OrderByDescending(i => Enumerable.Range(0, 18).Sum(k => scores[i, k])), Regions(table));
            }
        }

        [Fact]
        public void ReportIsSavedInTableOrder()
        {
            using (Form1 main = new Form1())
            using (FormShowRazvitie table = OpenRanking(main))
            {
                Button save = Ui.Find<Button>(table, "button1");
                foreach (string year in new[] { "Все года", "2000" })
                {
                    Ui.Find<ComboBox>(table, "comboBox1").SelectedItem = year;
                    string report = Path.Combine(Directory.GetCurrentDirectory(), year + ".txt");
                    Assert.Empty(Ui.Answer(save.PerformClick, report));

                    var rows = Rows(table).Select(row => string.Join("\t", row.Cells.Cast<DataGridViewCell>().Select(cell => cell.Value)));
                    Assert.Equal(new[] { "Место в рейтинге\tНомер региона\tНазвание региона\tОценка" }.Concat(rows),
                        File.ReadAllLines(report, Encoding.GetEncoding(1251)));
                }

                string missing = Path.Combine(Directory.GetCurrentDirectory(), "no such folder", "report.txt");
                Assert.Equal(new[] { "Невозможно создать файл" }, Ui.Answer(save.PerformClick, missing));
                Assert.False(File.Exists(missing));
            }
        }
    }
}
