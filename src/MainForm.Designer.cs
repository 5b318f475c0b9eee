namespace QuakeText
{
    partial class MainForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TextInfo = new System.Windows.Forms.TextBox();
            this.Earthquake = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.BtnCopy = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.Loading = new System.Windows.Forms.Label();
            this.clockL = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // TextInfo
            // 
            this.TextInfo.Location = new System.Drawing.Point(12, 12);
            this.TextInfo.Multiline = true;
            this.TextInfo.Name = "TextInfo";
            this.TextInfo.Size = new System.Drawing.Size(415, 284);
            this.TextInfo.TabIndex = 0;
            this.TextInfo.TextChanged += new System.EventHandler(this.TextInfo_TextChanged);
            // 
            // Earthquake
            // 
            this.Earthquake.Interval = 10000;
            this.Earthquake.Tick += new System.EventHandler(this.Earthquake_Tick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 299);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "情報：P2P地震情報";
            // 
            // BtnCopy
            // 
            this.BtnCopy.Location = new System.Drawing.Point(14, 316);
            this.BtnCopy.Name = "BtnCopy";
            this.BtnCopy.Size = new System.Drawing.Size(77, 25);
            this.BtnCopy.TabIndex = 2;
            this.BtnCopy.Text = "コピー";
            this.BtnCopy.UseVisualStyleBackColor = true;
            this.BtnCopy.Click += new System.EventHandler(this.BtnCopy_Click_1);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(97, 321);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(75, 16);
            this.checkBox1.TabIndex = 3;
            this.checkBox1.Text = "自動コピー";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // Loading
            // 
            this.Loading.AutoSize = true;
            this.Loading.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Loading.Location = new System.Drawing.Point(329, 299);
            this.Loading.Name = "Loading";
            this.Loading.Size = new System.Drawing.Size(98, 21);
            this.Loading.TabIndex = 4;
            this.Loading.Text = "●Loading";
            // 
            // clockL
            // 
            this.clockL.AutoSize = true;
            this.clockL.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.clockL.Location = new System.Drawing.Point(13, 277);
            this.clockL.Name = "clockL";
            this.clockL.Size = new System.Drawing.Size(77, 19);
            this.clockL.TabIndex = 5;
            this.clockL.Text = "00:00:00";
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(439, 351);
            this.Controls.Add(this.clockL);
            this.Controls.Add(this.Loading);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.BtnCopy);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TextInfo);
            this.Name = "MainForm";
            this.Text = "EqCopy";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox TextInfo;
        private System.Windows.Forms.Timer Earthquake;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button BtnCopy;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label Loading;
        private System.Windows.Forms.Label clockL;
        private System.Windows.Forms.Timer timer1;
    }
}
