using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Главное окно: открывает графики показателей и таблицу развития регионов.
    /// </summary>
    public class Form1 : Form
    {
        // FormShowRazvitie читает эти поля: число периодов (годы 0..chisloperiodov),
        // число регионов и оценки развития [регион, год - 1990].
        public int chisloperiodov = 17;
        public int chisloregionov = 88;
        public double[,] ocenka = new double[90, 150];

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Показывает окно загрузки, пока конструктор FormGraf читает файл данных.
        /// </summary>
        private FormGraf LoadFormGraf()
        {
            FormLoad formLoad = new FormLoad();
            formLoad.Show();
            formLoad.Refresh();
            FormGraf formGraf = new FormGraf(formLoad);
            formLoad.Close();
            return formGraf;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            LoadFormGraf().Show();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            FormGraf formGraf = LoadFormGraf();

            // Оценка региона за год - среднее по 13 показателям от доли значения в максимуме
            // показателя MaxGlobal (показатель с MaxGlobal = 0 добавляет 0). Для показателей
            // 1 (Смертность), 3 (Безработность) и 7 (Преступления) больше - хуже, поэтому
            // берётся 1 минус доля. Так каждая оценка лежит между 0 и 1.
            for (int i = 1; i <= chisloregionov; i++)
                for (int k = 0; k <= chisloperiodov; k++)
                {
                    double summa = 0;
                    for (int j = 1; j <= 13; j++)
                        if (formGraf.MaxGlobal[j] != 0)
                        {
                            double dolya = formGraf.pokaz[i, j, k] / formGraf.MaxGlobal[j];
                            if ((j == 1) || (j == 3) || (j == 7)) dolya = 1 - dolya;
                            summa = summa + dolya;
                        }
                    ocenka[i, k] = summa / 13;
                }
            formGraf.Dispose();

            new FormShowRazvitie(this).Show();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(180, 30);
            this.button1.TabIndex = 0;
            this.button1.Text = "Графики показателей";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(12, 48);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(180, 30);
            this.button2.TabIndex = 1;
            this.button2.Text = "Развитие регионов";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(204, 90);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "Регионы России";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
