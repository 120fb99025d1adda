/*
 * Loads yearly regional indicators from an .mdf database or a tab-separated .txt file into pokaz,
 * then plots one region's chosen indicator as a red polyline over a grid drawn straight onto the
 * form. The constructor reads the last used path from info.ini, calls ReadFile, computes MaxGlobal
 * and fills both combo boxes. The button, both combo boxes and the checkbox each call RisSetka
 * before RisGrafic, because the grid pass whites out the plot area and so erases the previous
 * line. Region and indicator numbers are combo index + 1, and years are stored as offsets from
 * 1990.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;



namespace WindowsFormsApplication1
{
    /// <summary>
    /// Класс формы "График".
    /// отображает показатели за прошлые годы начиная с 1990
    /// при помощи загрузки данных из MDF или TXT файла и 
    ///  нарисовки их в виде графика
    /// </summary>
    public class FormGraf : System.Windows.Forms.Form
    {

        /// <summary>
        /// Holds the chosen file name split on '.', so the last element is the extension ReadFile
        /// tests, e.g. "stat.mdf" gives {"stat", "mdf"}.
        /// </summary>
        private string[] NameOfFile;
        /// <summary>
        /// The dialog's FileName is the data path the whole form shares: the constructor sets it
        /// from info.ini, OpenFile replaces it, and ReadFile opens it.
        /// </summary>
        OpenFileDialog openFileDialog1 = new OpenFileDialog();

        /// <summary>
        /// pokaz - трёхмерный массив, в котором хранятся все исторические
        /// показатели. 
        /// формат хранения: [Регион, Показатель, год - 1990]
        /// Например, чтобы узнать смертность в регионе №22 
        /// в 1993 году нужно вызвать значение:
        /// pokaz[22,1,3];
        /// </summary>
        public double[,,] pokaz = new double[88 + 2, 13 + 2, 150]; //кол-во регионов=88, показателей=13, лет=150

        //цыфра указывает, данные какоо региона показывать на графике
        int PokazatRegion = 0;
        /// <summary>
        /// Indicator number 1..13, the second index of pokaz. 0 means no indicator is selected,
        /// because an empty combo box has SelectedIndex -1, which becomes 0 after the +1.
        /// </summary>
        int PokazatPriznak = 0;

        //вносят изменения в графике
        /// <summary>
        /// указывает ширину рисуемой линии на графике
        /// </summary>
        public int grafikboard = 2;


        /// <summary>
        /// шаг сетки графика по оси X
        /// </summary>
        public int prorisovkasetkiShagX = 2;

        /// <summary>
        /// шаг сетки графика по оси Y
        /// </summary>
        public int prorisovkasetkiShagY = 10;

        // переменные указывают сколько публикуеться показателей и периодов на графике
        int chislopriznakov = 13;
        /// <summary>
        /// Last year offset shown. Loops run from 0 to 17 inclusive, so 18 years (1990 to 2007) are
        /// covered, and period i is drawn at x = 50 + 20*i. The plot is therefore 340 px wide.
        /// </summary>
        int chisloperiodov = 17;
        /// <summary>
        /// Matches the 88 names added to comboBox2. Region n in the data is list item n - 1.
        /// </summary>
        int chisloregionov = 88;

        /// <summary>
        /// Per-indicator maximum over every region and period, filled for indexes 1..13 by the
        /// constructor. Each entry starts at 0, so it stays 0 if all of that indicator's values are
        /// 0 or less. RisGrafic uses it as the scale when checkBox1 is checked.
        /// </summary>
        public double[] MaxGlobal = new double[15];

        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Indicator list. Item k selects indicator k + 1.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        /// <summary>
        /// Label at the plot's midline (y = 300). RisGrafic sets it to half the scale maximum.
        /// </summary>
        private System.Windows.Forms.Label label17;
        /// <summary>
        /// Label at the top of the plot (y = 100). RisGrafic sets it to the scale maximum.
        /// </summary>
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Region list, in the same order as the region numbers in the data files.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox2;
        /// <summary>
        /// When checked, every region of an indicator is drawn against MaxGlobal instead of its own
        /// maximum, so graphs of different regions can be compared.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The order matters: info.ini must be read first, because ReadFile takes its path from
        /// openFileDialog1. ReadFile must run before the max loop. After it, regions 1..88,
        /// indicators 1..13 and periods 0..17 are scanned into MaxGlobal.
        /// </summary>
        public FormGraf(FormLoad link)
        {


            StreamReader MyReadStreamOpenFile = new StreamReader("info.ini", System.Text.Encoding.GetEncoding(1251));
            openFileDialog1.FileName = MyReadStreamOpenFile.ReadLine();           
            openFileDialog1.InitialDirectory = MyReadStreamOpenFile.ReadLine();
            MyReadStreamOpenFile.Close();

            InitializeComponent();
            // If loading fails, ReadFile itself asks for another file or ends the process, so by
            // the next line pokaz holds whatever was read.
            ReadFile();

            //ищем максимум показателей в глобальном масштабе
            for (int j = 1; j <= chislopriznakov; j++)
                for (int i = 1; i <= chisloregionov; i++)
                    for (int k = 0; k <= chisloperiodov; k++)
                        if (pokaz[i, j, k] > MaxGlobal[j]) MaxGlobal[j] = pokaz[i, j, k];

            //элементы списка для выбора показателей
            comboBox1.Items.Add("Смертность");
            // The item order must match indicator numbers: "Смертность" is item 0, which is
            // indicator 1 and column smertn. It also matches the descriptions in RisGrafic.
            comboBox1.Items.Add("Рождаемость");
            comboBox1.Items.Add("Безработность");
            comboBox1.Items.Add("Зарплата");
            comboBox1.Items.Add("ВУЗы");
            comboBox1.Items.Add("Врачи");
            comboBox1.Items.Add("Преступления");
            comboBox1.Items.Add("ВРП");
            comboBox1.Items.Add("СельХоз");
            comboBox1.Items.Add("Строительство");
            comboBox1.Items.Add("Автомобили");
            comboBox1.Items.Add("Торговля");
            comboBox1.Items.Add("Инвестиции");

            //элементы списка для выбора регионов
            comboBox2.Items.Add("Республика Адыгея");
            // Item order is region number minus one, e.g. item 0 is region 1.
            comboBox2.Items.Add("Республика Башкирия");
            comboBox2.Items.Add("Бурятская республика ");
            comboBox2.Items.Add("Республика Алтай");
            comboBox2.Items.Add("Республика Дагестан");
            comboBox2.Items.Add("Ингушская республика");
            comboBox2.Items.Add("Кабардино-Балкарская республика");
            comboBox2.Items.Add("Республика Калмыкия");
            comboBox2.Items.Add("Карачаево-Черкесская республика");
            comboBox2.Items.Add("Республика Карелия");
            comboBox2.Items.Add("Республика Коми");
            comboBox2.Items.Add("Республика Марий-Эл");
            comboBox2.Items.Add("Мордовская республика");
            comboBox2.Items.Add("Республика Саха (Якутия)");
            comboBox2.Items.Add("Республика Северная Осетия");
            comboBox2.Items.Add("Республика Татарстан");
            comboBox2.Items.Add("Республика Тыва");
            comboBox2.Items.Add("Удмуртская республика");
            comboBox2.Items.Add("Республика Хакасия");
            comboBox2.Items.Add("Чеченская Республика");
            comboBox2.Items.Add("Чувашская республика");
            comboBox2.Items.Add("Алтайский край");
            comboBox2.Items.Add("Краснодарский край");
            comboBox2.Items.Add("Красноярский край");
            comboBox2.Items.Add("Приморский край");
            comboBox2.Items.Add("Ставропольский край");
            comboBox2.Items.Add("Хабаровский край");
            comboBox2.Items.Add("Амурская область");
            comboBox2.Items.Add("Архангельская область");
            comboBox2.Items.Add("Астраханская область");
            comboBox2.Items.Add("Белгородская область");
            comboBox2.Items.Add("Брянская область");
            comboBox2.Items.Add("Владимирская область");
            comboBox2.Items.Add("Волгоградская область");
            comboBox2.Items.Add("Вологодская область");
            comboBox2.Items.Add("Воронежская область");
            comboBox2.Items.Add("Ивановская область");
            comboBox2.Items.Add("Иркутская область");
            comboBox2.Items.Add("Калининградская область");
            comboBox2.Items.Add("Калужская область");
            comboBox2.Items.Add("Камчатская область");
            comboBox2.Items.Add("Кемеровская область");
            comboBox2.Items.Add("Кировская область");
            comboBox2.Items.Add("Костромская область");
            comboBox2.Items.Add("Курганская область");
            comboBox2.Items.Add("Курская область");
            comboBox2.Items.Add("Ленинградская область");
            comboBox2.Items.Add("Липецкая область");
            comboBox2.Items.Add("Магаданская область");
            comboBox2.Items.Add("Московская область");
            comboBox2.Items.Add("Мурманская область");
            comboBox2.Items.Add("Нижегородская область");
            comboBox2.Items.Add("Новгородская область");
            comboBox2.Items.Add("Новосибирская область");
            comboBox2.Items.Add("Омская область");
            comboBox2.Items.Add("Оренбургская область");
            comboBox2.Items.Add("Орловская область");
            comboBox2.Items.Add("Пензенская область");
            comboBox2.Items.Add("Пермская область");
            comboBox2.Items.Add("Псковская область");
            comboBox2.Items.Add("Ростовская область");
            comboBox2.Items.Add("Рязанская область");
            comboBox2.Items.Add("Самарская область");
            comboBox2.Items.Add("Саратовская область");
            comboBox2.Items.Add("Сахалинская область");
            comboBox2.Items.Add("Свердловская область");
            comboBox2.Items.Add("Смоленская область");
            comboBox2.Items.Add("Тамбовская область");
            comboBox2.Items.Add("Тверская область");
            comboBox2.Items.Add("Томская область");
            comboBox2.Items.Add("Тульская область");
            comboBox2.Items.Add("Тюменская область");
            comboBox2.Items.Add("Ульяновская область");
            comboBox2.Items.Add("Челябинская область");
            comboBox2.Items.Add("Забайкальский край");
            comboBox2.Items.Add("Ярославская область");
            comboBox2.Items.Add("МОСКВА");
            comboBox2.Items.Add("Санкт-Петербург");
            comboBox2.Items.Add("Еврейский автономный округ");
            comboBox2.Items.Add("Агинский Бурятский автономный округ");
            comboBox2.Items.Add("Коми-Пермяцкий автономный округ");
            comboBox2.Items.Add("Корякский автономный округ");
            comboBox2.Items.Add("Ненецкий автономный округ");
            comboBox2.Items.Add("Таймырский автономный округ");
            comboBox2.Items.Add("Усть-ордынский автономный округ");
            comboBox2.Items.Add("Ханты-Мансийскйи автономный округ");
            comboBox2.Items.Add("Чукотский автономный округ");
            comboBox2.Items.Add("Ямало-Ненецкий автономный округ");


            // Cleared until the first graph is drawn. RisGrafic then writes the indicator's
            // description here.
            label1.Text = "";

            // Locks the form at its designer size. Drawing uses fixed pixel coordinates, so a
            // larger client area would show no more of the graph.
            this.MaximumSize = this.Size;

        }

        /// <summary>
        /// Reads both selections fresh, warns about whichever one is missing, and draws only when
        /// both are set.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {

            PokazatPriznak = comboBox1.SelectedIndex + 1;
            PokazatRegion = comboBox2.SelectedIndex + 1;


            // The three conditions exclude each other. For example, indicator 3 with no region
            // gives PokazatPriznak 3 and PokazatRegion 0, so only the "choose a region" message
            // appears.
            if ((PokazatPriznak < 1) && (PokazatRegion > 0)) System.Windows.Forms.MessageBox.Show("Выберите показатель");
            if ((PokazatRegion < 1) && (PokazatPriznak > 0)) System.Windows.Forms.MessageBox.Show("Выберите регион");
            if ((PokazatRegion < 1) && (PokazatPriznak < 1)) System.Windows.Forms.MessageBox.Show("Выберите регион и показатель");

            if ((PokazatPriznak > 0) && (PokazatRegion > 0))
            {
                // The grid must come first: its white fill clears the old polyline before the new
                // one is drawn.
                RisSetka();
                RisGrafic();
            }
        }

        /// <summary>
        /// Обновление графика
        /// </summary>
        public void RisSetka()
        {
            // The plot box spans x 50..390 and y 100..500. Y = 500 is value 0 and y = 100 is the
            // scale maximum, so 400 px equal 100 percent.
            Graphics g = this.CreateGraphics();
            Pen pen = new Pen(Color.Black, 1.0F);
            // Width 20*17 = 340 px, starting one pixel right of the y axis so the axis line
            // survives the fill.
            g.FillRectangle(Brushes.White,51, 100, 20*chisloperiodov, 400);

            Pen pen2 = new Pen(Color.Gray, 1.0F);

            for (int i=0; i<=100; i++)
            {
                // Here i is a percentage and y = 500 - 4*i. With step 10, lines fall at i = 0, 10,
                // ..., 100, i.e. 11 lines every 40 px.
                if (i % prorisovkasetkiShagY == 0) g.DrawLine(pen2, 51, 500 - 4 * i, 20 * chisloperiodov + 50, 500 - 4 * i);
            }
            for (int i = 1; i <= chisloperiodov; i++)
            {
                // With step 2, lines are drawn for even periods 2..16, at x = 90, 130, ..., 370.
                if (i % prorisovkasetkiShagX == 0) g.DrawLine(pen2, 50 + i * 20, 499, 50 + i * 20, 100);
            }

            // Axis lengths are fixed pixels. The x axis ends at 360, so it does not follow
            // chisloperiodov.
            g.DrawLine(pen, 50, 100, 50, 505); //ось y
            g.DrawLine(pen, 45, 500, 360, 500); //ось х
            // Ticks at the half and top marks, beside label17 and label16.
            g.DrawLine(pen, 45, 300, 50, 300);
            g.DrawLine(pen, 45, 100, 50, 100); // обозначения на осях

            // One tick per period, 18 in all. The year labels from the designer sit 100 px, or 5
            // periods, apart.
            for (int i = 0; i <= chisloperiodov; i++) g.DrawLine(pen, 50 + 20 * i, 500, 50 + 20 * i, 505);
            // Pens and the Graphics object are created on every call, so they are released here.
            pen.Dispose();
            pen2.Dispose();
            g.Dispose();


            
        }
        /// <summary>
        /// Lets the user pick a data file, then writes its path to info.ini for the next start. If
        /// the dialog is cancelled, FileName keeps its previous value and that value is written.
        /// </summary>
        public void OpenFile()
        {

            Stream myStream = null;
            
            // Replaces the directory the constructor read from info.ini.
            openFileDialog1.InitialDirectory = "c:\\";
            // Filter index 1 makes the .mdf entry the default.
            openFileDialog1.Filter = "SQL DataBase file (*.mdf)|*.mdf|txt DataBase files (*.txt)|*.txt";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;


            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                   // The stream is opened and disposed at once with an empty using block, so this
                   // only checks that the file can be opened.
                   if((myStream = openFileDialog1.OpenFile()) != null)
                    {
                        using (myStream)
                        {
                        }
                    }

                }
                catch (Exception ex)
                {
                    // After the message the method still goes on to rewrite info.ini.
                    MessageBox.Show("Error: Could not read file from disk. Original error: " + ex.Message);
                }
                
            }

            // FileMode.Truncate empties the existing file and throws if info.ini does not exist.
            // The writer then creates fresh content.
            File.Open("info.ini", FileMode.Truncate).Close();
            StreamWriter MyWriteStreamSaveNameOpenFile = new StreamWriter("info.ini", false, System.Text.Encoding.GetEncoding(1251));
            // Written in the same two-line order the constructor reads: full path first, then
            // directory.
            MyWriteStreamSaveNameOpenFile.WriteLine(openFileDialog1.FileName);

            
            MyWriteStreamSaveNameOpenFile.WriteLine(Path.GetDirectoryName(openFileDialog1.FileName));
            MyWriteStreamSaveNameOpenFile.Close();


            
        
     
       }

        /// <summary>
        /// Доступ к базе данных из файла, указанного в OpenFileDialog
        /// </summary>
        public void ReadFile()
        {


            //получаем имя файла
            NameOfFile = openFileDialog1.FileName.Split('.');

            #region "mdf" file

            // The extension match is exact and case-sensitive. "DATA.MDF" or a name without a dot
            // falls through to the "unknown format" message, leaving pokaz as it was.
            if (NameOfFile[NameOfFile.Length - 1] == "mdf")
            {
                // Attaches the chosen .mdf to the local .\SQLEXPRESS instance as a user instance
                // with Windows authentication.
                SqlConnection myConnection = new SqlConnection("Data Source=" + @".\SQLEXPRESS;AttachDbFilename=" + openFileDialog1.FileName + ";Integrated Security=True;Connect Timeout=30;User Instance=True");
                // Each row of table Data carries a region, a year and 13 indicator columns.
                SqlCommand myCommand = new SqlCommand("SELECT * FROM Data", myConnection);

                try
                {
                    myConnection.Open();
                    // CloseConnection makes closing the reader also close the connection.
                    SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);

                    while (myReader.Read())
                    {
                        // region and god must be int columns and the indicators float columns. A
                        // NULL or another type throws InvalidCastException, and a region outside
                        // 0..89 or a year outside 1990..2139 throws IndexOutOfRangeException; both
                        // are caught below. Example: year 1993 becomes index 3.
                        int region = (int)myReader["region"];
                        int god = (int)myReader["god"] - 1990;
                        // Column order here defines indicator numbers 1..13, the same order as
                        // comboBox1 and the descriptions.
                        pokaz[region, 1, god] = (double)myReader["smertn"];
                        pokaz[region, 2, god] = (double)myReader["rogd"];
                        pokaz[region, 3, god] = (double)myReader["bezrab"];
                        pokaz[region, 4, god] = (double)myReader["zarp"];
                        pokaz[region, 5, god] = (double)myReader["uchuchr"];
                        pokaz[region, 6, god] = (double)myReader["vrachi"];
                        pokaz[region, 7, god] = (double)myReader["prestup"];
                        pokaz[region, 8, god] = (double)myReader["vrp"];
                        pokaz[region, 9, god] = (double)myReader["selhoz"];
                        pokaz[region, 10, god] = (double)myReader["stroit"];
                        pokaz[region, 11, god] = (double)myReader["avtom"];
                        pokaz[region, 12, god] = (double)myReader["torg"];
                        pokaz[region, 13, god] = (double)myReader["invest"];
                    }

                    // Rows read before an exception stay in pokaz. A later successful read
                    // overwrites only the cells it contains.
                    myReader.Close();
                    myConnection.Close();
                }
                catch (Exception ex)
                {

                        // Yes picks a new file and recurses into ReadFile, so it retries until a
                        // read succeeds or No is chosen. No ends the whole process with exit code
                        // 0.
                        myConnection.Close();
                        DialogResult message = MessageBox.Show("ОШИБКА: невозможно открыть файл: " + ex.Message + " ОТКРЫТЬ ДРУГОЙ ФАЙЛ?", "Ошибка!", MessageBoxButtons.YesNo);
                        if (message == DialogResult.Yes)
                        {
                            OpenFile();
                            ReadFile();
                        }
                        else if (message == DialogResult.No)
                            Environment.Exit(0);
                     
                }
                
            }
            #endregion

            else if (NameOfFile[NameOfFile.Length - 1] == "txt")
            {


                StreamReader MyReadStream = null;
                try
                {
                    // Expected layout: one header line, skipped, then exactly 1584 tab-separated
                    // lines of region, year and 13 values. For example, a line starting
                    // "22<TAB>1993" fills pokaz[22, j, 3]. Extra lines are ignored.
                    MyReadStream = File.OpenText(openFileDialog1.FileName);

                    char[] delimeter = "\t".ToCharArray();
                    string myString1;
                    myString1 = MyReadStream.ReadLine();

                    // (17 + 1) periods × 88 regions = 1584 lines. With fewer lines, ReadLine
                    // returns null and the Split below throws, which is handled by the catch.
                    int chislostrok = (chisloperiodov + 1) * chisloregionov;

                    for (int i = 0; i < chislostrok; i++)
                    {
                        myString1 = MyReadStream.ReadLine();

                        string[] tmp = myString1.Split(delimeter);

                        int Region = Convert.ToInt16(tmp[0]);
                        int Period = Convert.ToInt16(tmp[1]) - 1990;

                        for (int j = 1; j <= chislopriznakov; j++) pokaz[Region, j, Period] = ToDoubleClass.ConvertToDouble(tmp[j + 1]);


                    }

                    MyReadStream.Close();
                }
                catch (Exception ex)
                {
                        // Same recovery as the .mdf branch: close the reader, then either retry
                        // with a new file or exit.
                        if (MyReadStream != null) MyReadStream.Close();
                        DialogResult message = MessageBox.Show("ОШИБКА: невозможно открыть файл: " + ex.Message + " ОТКРЫТЬ ДРУГОЙ ФАЙЛ?", "Ошибка!", MessageBoxButtons.YesNo);
                        if (message == DialogResult.Yes)
                        {
                            OpenFile();
                            ReadFile();
                        }
                        else if (message == DialogResult.No)
                           Environment.Exit(0);
                    }
            }
                else System.Windows.Forms.MessageBox.Show("Формат файла не известен");
            }
       
        /// <summary>
        /// Рисует график
        /// </summary>
        private void RisGrafic()
        {

            // Picks a scale maximum, rounds it up to a neat step, and maps each period's value to
            // a height of 0..400 px.
            Graphics g = this.CreateGraphics();
            Pen penGrafik = new Pen(Color.Red, grafikboard);

            // Sized 150 like the year dimension of pokaz, though only indexes 0..17 are used here.
            int[] koordinatiY = new int[150];

            double maxy1 = 0;

            for (int i = 0; i <= chisloperiodov; i++)
            {
                if (pokaz[PokazatRegion, PokazatPriznak, i] > maxy1) maxy1 = pokaz[PokazatRegion, PokazatPriznak, i];
            }
            // The checkbox replaces the region's own maximum with the maximum across all regions
            // for this indicator.
            if (checkBox1.Checked == true) maxy1 = MaxGlobal[PokazatPriznak];

            if (maxy1 < 1)
            {
                for (double value = 0; value < 1; value = value + 0.1)
                {
                    // Rounds up to the next 0.1. The strict comparisons leave values already on a
                    // step unchanged.
                    if ((maxy1 > value) & (maxy1 < (value + 0.1))) maxy1 = (value + 0.1);
                }
            }
            else if (maxy1 < 20)
            {
                for (double value = 1; value < 20; value = value + 0.5)
                {
                    // Rounds up to the next 0.5, e.g. 13.2 becomes 13.5. Once raised, maxy1 equals
                    // the next value, so later iterations do not change it.
                    if ((maxy1 > value) & (maxy1 < (value + 0.5))) maxy1 = (value + 0.5);
                }
            }

            else if (maxy1 < 150)
            {
                for (double value = 20; value < 150; value = value + 10)
                {
                    // Rounds up to the next 10, e.g. 87 becomes 90.
                    if ((maxy1 > value) & (maxy1 < (value + 10))) maxy1 = (value + 10);
                }
            }

            else if (maxy1 < 1000)
            {
                for (double value = 150; value < 1000; value = value + 50)
                {
                    // Rounds up to the next 50, e.g. 432 becomes 450.
                    if ((maxy1 > value) & (maxy1 < (value + 50))) maxy1 = (value + 50);
                }
            }
            else
                for (double value = 1000; maxy1 % 1000 != 0;
                    value = value + 1000)
                    if ((maxy1 > value) & (maxy1 < (value + 1000))) maxy1 = (value + 1000);

            // Each period's value as a fraction of maxy1. If maxy1 is 0, every entry stays 0 and
            // the line lies on the x axis.
            double[] znachenije = new double[150];

            for (int i = 0; i <= chisloperiodov; i++)
            {
                if (maxy1 != 0) znachenije[i] = (pokaz[PokazatRegion, PokazatPriznak, i] / maxy1);
            }

           
            // Convert.ToUInt16 rounds to the nearest pixel. For example, a fraction of 0.5 gives
            // 200, which is drawn at y = 300.
            for (int i = 0; i <= chisloperiodov; i++)
                koordinatiY[i] = Convert.ToUInt16(znachenije[i] * 400);
           
            for (int i = 0; i < chisloperiodov; i++)
            {
                // Each segment joins period i to period i + 1, 20 px apart. The 17 segments cover
                // x 50..390.
                g.DrawLine(penGrafik, 50 + i * 20, 500 - koordinatiY[i], 70 + i * 20, 500 - koordinatiY[i + 1]);
            }
            penGrafik.Dispose();
            g.Dispose();
            
            // Axis texts follow maxy1, while label18 stays "0". Convert.ToString uses the current
            // culture's decimal separator.
            label16.Text = Convert.ToString(maxy1);
            label17.Text = Convert.ToString(maxy1 / 2);


            // Each indicator number gets its own description text, in the same order as comboBox1.
            if (PokazatPriznak == 1) label1.Text = "Описание:  Число умерших на 100 человек за год";
            if (PokazatPriznak == 2) label1.Text = "Описание:  Число рождённых на 100 человек за год";
            if (PokazatPriznak == 3) label1.Text = "Описание:  % безработного населения";
            if (PokazatPriznak == 4) label1.Text = "Описание:  Средняя зарплата за год, тысяч рублей";
            if (PokazatPriznak == 5) label1.Text = "Описание:  Количество ВУЗов на 100 000 человек";
            if (PokazatPriznak == 6) label1.Text = "Описание:  Количество врачей на 10 000 человек";
            if (PokazatPriznak == 7) label1.Text = "Описание:  Число преступлений на 100 человек за год";
            if (PokazatPriznak == 8) label1.Text = "Описание:  Валовый региональный продукт, тысяч рублей на человека";
            if (PokazatPriznak == 9) label1.Text = "Описание:  Тонн Сельскохозяйственной продукции на человека ща год";
            if (PokazatPriznak == 10) label1.Text = "Описание:  Построенно вадратных метров жилой площади на 10 человек";
            if (PokazatPriznak == 11) label1.Text = "Описание:  Автомобилей на 1000 человек";
            if (PokazatPriznak == 12) label1.Text = "Описание:  Оборот розничной торговли, тысяч на человека";
            if (PokazatPriznak == 13) label1.Text = "Описание:  Инвестиции в производство, тысяч рублей на человека";
         }

        /// <summary>
        /// Redraws as soon as both lists have a selection, and stays silent otherwise, unlike
        /// button1_Click.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            PokazatPriznak = comboBox1.SelectedIndex + 1;
            PokazatRegion = comboBox2.SelectedIndex + 1;

            if ((PokazatPriznak > 0) && (PokazatRegion > 0))
            {
                RisSetka();
                RisGrafic();
            }

        }

        /// <summary>
        /// Same logic as the indicator list handler, fired when the region changes.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            PokazatPriznak = comboBox1.SelectedIndex + 1;
            PokazatRegion = comboBox2.SelectedIndex + 1;

            if ((PokazatPriznak > 0) && (PokazatRegion > 0))
            {
                RisSetka();
                RisGrafic();
            }

        }

        private void FormGraf_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Uses the stored indices from the last selection without rereading the combo boxes, so
        /// before any selection it draws nothing.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if ((PokazatPriznak > 0) && (PokazatRegion > 0))
            {
                RisSetka();
                RisGrafic();
            }
        }


        #region
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container if one exists, then lets the base form
            // release its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGraf));
            this.button1 = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(256, 7);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(109, 24);
            this.button1.TabIndex = 0;
            this.button1.Text = "Обновить";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(128, 7);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(108, 21);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(334, 507);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(31, 13);
            this.label22.TabIndex = 22;
            this.label22.Text = "2005";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(234, 507);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(31, 13);
            this.label21.TabIndex = 23;
            this.label21.Text = "2000";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(134, 507);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(31, 13);
            this.label20.TabIndex = 24;
            this.label20.Text = "1995";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(34, 507);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(31, 13);
            this.label19.TabIndex = 21;
            this.label19.Text = "1990";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(0, 493);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(41, 14);
            this.label18.TabIndex = 18;
            this.label18.Text = "0";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label17
            // 
            this.label17.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label17.Location = new System.Drawing.Point(-9, 299);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(55, 13);
            this.label17.TabIndex = 19;
            this.label17.Text = "0,5";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(-2, 93);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(49, 16);
            this.label16.TabIndex = 20;
            this.label16.Text = "1";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(54, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(219, 13);
            this.label1.TabIndex = 25;
            this.label1.Text = "Здесь появляется описание показателей";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(54, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 26;
            this.label2.Text = "Показатель -";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(54, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 13);
            this.label3.TabIndex = 27;
            this.label3.Text = "Р е г и о н   - ";
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Location = new System.Drawing.Point(128, 37);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(237, 21);
            this.comboBox2.TabIndex = 28;
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(37, 533);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(200, 17);
            this.checkBox1.TabIndex = 29;
            this.checkBox1.Text = "Один диапазон для всех регионов";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // FormGraf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(426, 569);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormGraf";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Графическое отображение показателей";
            this.Load += new System.EventHandler(this.FormGraf_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
