/*
 * Ranks regions by their development score in a grid, either for one chosen year or as an average
 * over all years, and can save the same ranking as a tab-separated text file. On load the year
 * list is filled from the parent form's period count, and every change of year rebuilds the grid
 * through ShowRazvitie. ShowRazvitie copies the parent's score matrix into this form, resets the
 * region number and name arrays, and bubble-sorts them together so that score, number and name
 * stay aligned by slot. The save handler reuses these arrays in the state ShowRazvitie left them,
 * so it depends on the grid having been built for the year currently selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;


namespace WindowsFormsApplication1
{
    public class FormShowRazvitie : Form
    {
        private Form1 parentForm;
        /// <summary>
        /// Local copy of the parent's scores: the first index is the region number, the second the
        /// year offset from 1990. It is refreshed on each ShowRazvitie because the per-year sort
        /// swaps values inside it.
        /// </summary>
        private double[,] ocenka = new double[90, 150];
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn N;
        private System.Windows.Forms.DataGridViewTextBoxColumn Регион;
        private System.Windows.Forms.DataGridViewTextBoxColumn Название_Региона;
        private System.Windows.Forms.DataGridViewTextBoxColumn Уровень_Развития;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Region number held in each ranking slot; it starts as identity (slot i holds region i)
        /// and is permuted by the sorts.
        /// </summary>
        private int[] NumberOfRegion = new int[90];
        /// <summary>
        /// Region name for each slot, kept aligned with NumberOfRegion; only slots 1 to 88 are ever
        /// assigned.
        /// </summary>
        private string[] NameOfRegion = new string[90];
        /// <summary>
        /// Created once with the form; button1_Click sets its file name, folder and filter before
        /// each showing.
        /// </summary>
        SaveFileDialog SaveFileDialog1 = new SaveFileDialog();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Needs a non-null Form1, since the Load handler and every ranking read chisloperiodov,
        /// chisloregionov and ocenka from it.
        /// </summary>
        public FormShowRazvitie(Form1 link)
        {
            InitializeComponent();
            parentForm = link;
        }

        private void FormShowRazvitie_Load(object sender, EventArgs e)
        {
            // Adds one entry per period starting at 1990: with chisloperiodov = 3 the list is
            // 1990, 1991, 1992, 1993, and the all-years entry is appended last.
            for (int i = 0; i <= parentForm.chisloperiodov; i++) comboBox1.Items.Add((i + 1990).ToString());
            comboBox1.Items.Add("Все года");
            // Selecting the first year raises SelectedIndexChanged, which already builds the grid;
            // the explicit call below builds it again, which is harmless because ShowRazvitie
            // clears the rows first.
            comboBox1.SelectedIndex = 0;
            ShowRazvitie();
            // Freezes the current size as the maximum so the window cannot be enlarged.
            MaximumSize = Size;
        }
        private void ShowRazvitie()
        {
            // Clearing first keeps repeated calls from appending a second copy of the table.
            dataGridView1.Rows.Clear();
            for (int i = 0; i < 90; i++ )
                for (int j = 0; j < 150; j++)
                    ocenka[i, j] = parentForm.ocenka[i, j];
            // Resetting the numbers to identity and reassigning the names undoes the order left by
            // a previous sort, so each call ranks from scratch.
            for (int i = 0; i < 90; i++) NumberOfRegion[i] = i;
            NameOfRegion[1] = "Республика Адыгея";
            NameOfRegion[2] = "Республика Башкирия";
            NameOfRegion[3] = "Бурятская республика ";
            NameOfRegion[4] = "Республика Алтай";
            NameOfRegion[5] = "Республика Дагестан";
            NameOfRegion[6] = "Ингушская республика";
            NameOfRegion[7] = "Кабардино-Балкарская республика";
            NameOfRegion[8] = "Республика Калмыкия";
            NameOfRegion[9] = "Карачаево-Черкесская республика";
            NameOfRegion[10] = "Республика Карелия";
            NameOfRegion[11] = "Республика Коми";
            NameOfRegion[12] = "Республика Марий-Эл";
            NameOfRegion[13] = "Мордовская республика";
            NameOfRegion[14] = "Республика Саха (Якутия)";
            NameOfRegion[15] = "Республика Северная Осетия";
            NameOfRegion[16] = "Республика Татарстан";
            NameOfRegion[17] = "Республика Тыва";
            NameOfRegion[18] = "Удмуртская республика";
            NameOfRegion[19] = "Республика Хакасия";
            NameOfRegion[20] = "Чеченская Республика";
            NameOfRegion[21] = "Чувашская республика";
            NameOfRegion[22] = "Алтайский край";
            NameOfRegion[23] = "Краснодарский край";
            NameOfRegion[24] = "Красноярский край";
            NameOfRegion[25] = "Приморский край";
            NameOfRegion[26] = "Ставропольский край";
            NameOfRegion[27] = "Хабаровский край";
            NameOfRegion[28] = "Амурская область";
            NameOfRegion[29] = "Архангельская область";
            NameOfRegion[30] = "Астраханская область";
            NameOfRegion[31] = "Белгородская область";
            NameOfRegion[32] = "Брянская область";
            NameOfRegion[33] = "Владимирская область";
            NameOfRegion[34] = "Волгоградская область";
            NameOfRegion[35] = "Вологодская область";
            NameOfRegion[36] = "Воронежская область";
            NameOfRegion[37] = "Ивановская область";
            NameOfRegion[38] = "Иркутская область";
            NameOfRegion[39] = "Калининградская область";
            NameOfRegion[40] = "Калужская область";
            NameOfRegion[41] = "Камчатская область";
            NameOfRegion[42] = "Кемеровская область";
            NameOfRegion[43] = "Кировская область";
            NameOfRegion[44] = "Костромская область";
            NameOfRegion[45] = "Курганская область";
            NameOfRegion[46] = "Курская область";
            NameOfRegion[47] = "Ленинградская область";
            NameOfRegion[48] = "Липецкая область";
            NameOfRegion[49] = "Магаданская область";
            NameOfRegion[50] = "Московская область";
            NameOfRegion[51] = "Мурманская область";
            NameOfRegion[52] = "Нижегородская область";
            NameOfRegion[53] = "Новгородская область";
            NameOfRegion[54] = "Новосибирская область";
            NameOfRegion[55] = "Омская область";
            NameOfRegion[56] = "Оренбургская область";
            NameOfRegion[57] = "Орловская область";
            NameOfRegion[58] = "Пензенская область";
            NameOfRegion[59] = "Пермская область";
            NameOfRegion[60] = "Псковская область";
            NameOfRegion[61] = "Ростовская область";
            NameOfRegion[62] = "Рязанская область";
            NameOfRegion[63] = "Самарская область";
            NameOfRegion[64] = "Саратовская область";
            NameOfRegion[65] = "Сахалинская область";
            NameOfRegion[66] = "Свердловская область";
            NameOfRegion[67] = "Смоленская область";
            NameOfRegion[68] = "Тамбовская область";
            NameOfRegion[69] = "Тверская область";
            NameOfRegion[70] = "Томская область";
            NameOfRegion[71] = "Тульская область";
            NameOfRegion[72] = "Тюменская область";
            NameOfRegion[73] = "Ульяновская область";
            NameOfRegion[74] = "Челябинская область";
            NameOfRegion[75] = "Забайкальский край";
            NameOfRegion[76] = "Ярославская область";
            NameOfRegion[77] = "МОСКВА";
            NameOfRegion[78] = "Санкт-Петербург";
            NameOfRegion[79] = "Еврейский автономный округ";
            NameOfRegion[80] = "Агинский Бурятский автономный округ";
            NameOfRegion[81] = "Коми-Пермяцкий автономный округ";
            NameOfRegion[82] = "Корякский автономный округ";
            NameOfRegion[83] = "Ненецкий автономный округ";
            NameOfRegion[84] = "Таймырский автономный округ";
            NameOfRegion[85] = "Усть-ордынский автономный округ";
            NameOfRegion[86] = "Ханты-Мансийскйи автономный округ";
            NameOfRegion[87] = "Чукотский автономный округ";
            NameOfRegion[88] = "Ямало-Ненецкий автономный округ";
            
            if (comboBox1.Text == "Все года")
            {
                // Averages each region's scores over all periods: a region scoring 3, 4 and 5 with
                // chisloperiodov = 2 sums to 12, which is divided by 3 to give 4. Slots beyond
                // chisloregionov stay 0.
                double[] rankaverage = new double[150];
                for (int i = 1; i <= parentForm.chisloregionov; i++)
                    for (int j = 0; j <= parentForm.chisloperiodov; j++)
                        rankaverage[i] = rankaverage[i] + ocenka[i, j];
                for (int i = 1; i <= parentForm.chisloregionov; i++) 
                    rankaverage[i] = rankaverage[i] / (parentForm.chisloperiodov + 1);
                // Bubble sort in descending order over slots 1 to 89; each swap moves the score,
                // region number and name together so every slot stays consistent. Equal scores are
                // never swapped, so ties keep ascending region order.
                for (int p = 1; p < 90; p++)
                    for (int t = 1; t < 90 - p; t++)
                        if (rankaverage[t] < rankaverage[t + 1])
                        {
                            double tempsort = rankaverage[t];
                            rankaverage[t] = rankaverage[t + 1];
                            rankaverage[t + 1] = tempsort;
                            int tempregion = NumberOfRegion[t];
                            NumberOfRegion[t] = NumberOfRegion[t + 1];
                            NumberOfRegion[t + 1] = tempregion;
                            string tempname = NameOfRegion[t];
                            NameOfRegion[t] = NameOfRegion[t + 1];
                            NameOfRegion[t + 1] = tempname;
                        }
                // The rank shown is the slot index, so the highest score appears as 1; rows cover
                // ranks 1 to 88.
                for (int i = 1; i < 89; i++)
                    dataGridView1.Rows.Add(i,NumberOfRegion[i], NameOfRegion[i], rankaverage[i]);
            }
            else
            {
                // Turns the chosen year into a column of ocenka, e.g. "1995" gives column 5.
                int time = Convert.ToInt32(comboBox1.Text) - 1990;
                // Sorts only the chosen column of the local copy in place, with the same
                // descending bubble sort and aligned swaps as the all-years branch; other columns
                // keep their values.
                for (int p = 1; p < 90; p++)
                    for (int t = 1; t < 90 - p; t++)
                        if (ocenka[t, time] < ocenka[t + 1, time])
                        {
                            double tempsort = ocenka[t, time];
                            ocenka[t, time] = ocenka[t + 1, time];
                            ocenka[t + 1, time] = tempsort;
                            int tempregion = NumberOfRegion[t];
                            NumberOfRegion[t] = NumberOfRegion[t + 1];
                            NumberOfRegion[t + 1] = tempregion;
                            string tempname = NameOfRegion[t];
                            NameOfRegion[t] = NameOfRegion[t + 1];
                            NameOfRegion[t + 1] = tempname;
                        }
                for (int i = 1; i < 89; i++)
                    dataGridView1.Rows.Add(i, NumberOfRegion[i], NameOfRegion[i], ocenka[i, time]);
            }
        }

        /// <summary>
        /// Every change of year rebuilds the table from the parent's data.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowRazvitie();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Suggests a file name from the selected year; only the all-years name carries the
            // .txt extension.
            if (comboBox1.Text == "Все года")
                SaveFileDialog1.FileName = "Отчёт по развитию регионов за все года.txt";
            else SaveFileDialog1.FileName = "Отчёт по развитию регионов за " + comboBox1.Text + " год";
            SaveFileDialog1.InitialDirectory = "c:/";
            // Whichever filter is chosen, the same tab-separated text is written.
            SaveFileDialog1.Filter = "Excel file (*.xls)|*.xls|txt files (*.txt)|*.txt";
            if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Creating and then truncating the chosen path leaves an empty file before the
                    // writer opens it; a failure in any of these steps goes to the catch below.
                    File.Create(SaveFileDialog1.FileName).Close();
                    File.Open(SaveFileDialog1.FileName, FileMode.Truncate).Close();
                    // Code page 1251 writes the Cyrillic heading and region names as Windows
                    // Cyrillic bytes.
                    StreamWriter sw = new StreamWriter(SaveFileDialog1.FileName, false, Encoding.GetEncoding(1251));
                    sw.WriteLine("Место в рейтинге" + "\t" + "Номер региона" + "\t" + "Название региона" + "\t" + "Оценка");
                    if (comboBox1.Text == "Все года")
                    {
                        // The arrays still hold the order left by the last ShowRazvitie for this
                        // selection, so each average is read through NumberOfRegion[i] to follow
                        // the region now in slot i before sorting again.
                        double[] rankaverage = new double[150];
                        for (int i = 1; i <= parentForm.chisloregionov; i++)
                            for (int j = 0; j <= parentForm.chisloperiodov; j++)
                                rankaverage[i] = rankaverage[i] + ocenka[NumberOfRegion[i], j];
                        for (int i = 1; i <= parentForm.chisloregionov; i++)
                            rankaverage[i] = rankaverage[i] / (parentForm.chisloperiodov + 1);
                        for (int p = 1; p < 90; p++)
                            for (int t = 1; t < 90 - p; t++)
                                if (rankaverage[t] < rankaverage[t + 1])
                                {
                                    double tempsort = rankaverage[t];
                                    rankaverage[t] = rankaverage[t + 1];
                                    rankaverage[t + 1] = tempsort;
                                    int tempregion = NumberOfRegion[t];
                                    NumberOfRegion[t] = NumberOfRegion[t + 1];
                                    NumberOfRegion[t + 1] = tempregion;
                                    string tempname = NameOfRegion[t];
                                    NameOfRegion[t] = NameOfRegion[t + 1];
                                    NameOfRegion[t + 1] = tempname;
                                }
                        for (int i = 1; i < 89; i++)
                            sw.WriteLine(i + "\t" + NumberOfRegion[i] + "\t" + NameOfRegion[i] + "\t" + rankaverage[i]);
                    }
                    else
                    {
                        // ShowRazvitie already sorted this year's column and the aligned arrays
                        // for the same selection, so this pass keeps that order and the file
                        // matches the grid.
                        int time = Convert.ToInt32(comboBox1.Text) - 1990;
                        for (int p = 1; p < 90; p++)
                            for (int t = 1; t < 90 - p; t++)
                                if (ocenka[t, time] < ocenka[t + 1, time])
                                {
                                    double tempsort = ocenka[t, time];
                                    ocenka[t, time] = ocenka[t + 1, time];
                                    ocenka[t + 1, time] = tempsort;
                                    int tempregion = NumberOfRegion[t];
                                    NumberOfRegion[t] = NumberOfRegion[t + 1];
                                    NumberOfRegion[t + 1] = tempregion;
                                    string tempname = NameOfRegion[t];
                                    NameOfRegion[t] = NameOfRegion[t + 1];
                                    NameOfRegion[t + 1] = tempname;
                                }
                        // Writes one tab-separated line per rank 1 to 88, in the same four columns
                        // as the header.
                        for (int i = 1; i < 89; i++)
                            sw.WriteLine(i + "\t" + NumberOfRegion[i] + "\t" + NameOfRegion[i] + "\t" + ocenka[i, time]);
                    }
                    sw.Close();
                }
                catch (Exception)
                {
                    // Any exception from creating, opening or writing the file ends in this single
                    // message.
                    System.Windows.Forms.MessageBox.Show("Невозможно создать файл");
                }
            }
        }
        /// <summary>
        /// Disposes the designer container together with the form when called with disposing set to
        /// true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the grid with its four text columns, the year list, the label and the save
        /// button, and hooks the Load, SelectedIndexChanged and Click handlers used above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormShowRazvitie));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.N = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Регион = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Название_Региона = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Уровень_Развития = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.N,
            this.Регион,
            this.Название_Региона,
            this.Уровень_Развития});
            this.dataGridView1.Location = new System.Drawing.Point(12, 33);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(490, 354);
            this.dataGridView1.TabIndex = 0;
            // 
            // N
            // 
            this.N.HeaderText = "N";
            this.N.Name = "N";
            this.N.Width = 20;
            // 
            // Регион
            // 
            this.Регион.FillWeight = 50F;
            this.Регион.HeaderText = "Регион";
            this.Регион.MaxInputLength = 10;
            this.Регион.Name = "Регион";
            this.Регион.Width = 50;
            // 
            // Название_Региона
            // 
            this.Название_Региона.FillWeight = 80F;
            this.Название_Региона.HeaderText = "Название_Региона";
            this.Название_Региона.Name = "Название_Региона";
            this.Название_Региона.Width = 250;
            // 
            // Уровень_Развития
            // 
            this.Уровень_Развития.HeaderText = "Уровень_Развития";
            this.Уровень_Развития.Name = "Уровень_Развития";
            this.Уровень_Развития.Width = 110;
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(149, 6);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(113, 21);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(138, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Таблица развития за год:";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(403, 5);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(101, 21);
            this.button1.TabIndex = 3;
            this.button1.Text = "Сохранить отчёт";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FormShowRazvitie
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(516, 399);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.dataGridView1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(500, 200);
            this.Name = "FormShowRazvitie";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Развитие регионов по годам";
            this.Load += new System.EventHandler(this.FormShowRazvitie_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
