namespace MilelShevaNaDageshKamas
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblFileType = new System.Windows.Forms.Label();
            this.cmbFileType = new System.Windows.Forms.ComboBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.chkMilel = new System.Windows.Forms.CheckBox();
            this.chkShevaNa = new System.Windows.Forms.CheckBox();
            this.chkDagesh = new System.Windows.Forms.CheckBox();
            this.chkKamas = new System.Windows.Forms.CheckBox();
            this.chkFirstShevaNa = new System.Windows.Forms.CheckBox();
            this.chkPopupWindow = new System.Windows.Forms.CheckBox();
            this.chkShevaAfterQamasOnly = new System.Windows.Forms.CheckBox();
            this.lblNumOfWords = new System.Windows.Forms.Label();
            this.numNumOfWords = new System.Windows.Forms.NumericUpDown();
            this.btnRun = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numNumOfWords)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFileType
            // 
            this.lblFileType.AutoSize = true;
            this.lblFileType.Location = new System.Drawing.Point(12, 15);
            this.lblFileType.Name = "lblFileType";
            this.lblFileType.Text = "קובץ פתוח ב:";
            // 
            // cmbFileType
            // 
            this.cmbFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFileType.Items.AddRange(new object[] {
            "אינדיזיין",
            "וורד"});
            this.cmbFileType.Location = new System.Drawing.Point(100, 12);
            this.cmbFileType.Name = "cmbFileType";
            this.cmbFileType.Size = new System.Drawing.Size(120, 24);
            this.cmbFileType.TabIndex = 0;
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(230, 10);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(100, 28);
            this.btnConnect.TabIndex = 1;
            this.btnConnect.Text = "התחבר";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // chkMilel
            // 
            this.chkMilel.AutoSize = true;
            this.chkMilel.Location = new System.Drawing.Point(12, 50);
            this.chkMilel.Name = "chkMilel";
            this.chkMilel.TabIndex = 2;
            this.chkMilel.Text = "מלעיל (&&)";
            // 
            // chkShevaNa
            // 
            this.chkShevaNa.AutoSize = true;
            this.chkShevaNa.Location = new System.Drawing.Point(12, 76);
            this.chkShevaNa.Name = "chkShevaNa";
            this.chkShevaNa.TabIndex = 3;
            this.chkShevaNa.Text = "שווא נע (~)";
            // 
            // chkDagesh
            // 
            this.chkDagesh.AutoSize = true;
            this.chkDagesh.Location = new System.Drawing.Point(12, 102);
            this.chkDagesh.Name = "chkDagesh";
            this.chkDagesh.TabIndex = 4;
            this.chkDagesh.Text = "דגש חזק (%)";
            // 
            // chkKamas
            // 
            this.chkKamas.AutoSize = true;
            this.chkKamas.Location = new System.Drawing.Point(12, 128);
            this.chkKamas.Name = "chkKamas";
            this.chkKamas.TabIndex = 5;
            this.chkKamas.Text = "קמץ קטן (*)";
            // 
            // chkFirstShevaNa
            // 
            this.chkFirstShevaNa.AutoSize = true;
            this.chkFirstShevaNa.Location = new System.Drawing.Point(12, 154);
            this.chkFirstShevaNa.Name = "chkFirstShevaNa";
            this.chkFirstShevaNa.TabIndex = 6;
            this.chkFirstShevaNa.Text = "שווא נע גם באות הראשונה";
            // 
            // chkPopupWindow
            // 
            this.chkPopupWindow.AutoSize = true;
            this.chkPopupWindow.Location = new System.Drawing.Point(12, 180);
            this.chkPopupWindow.Name = "chkPopupWindow";
            this.chkPopupWindow.TabIndex = 7;
            this.chkPopupWindow.Text = "הצג כל מילה לפני סימונה";
            // 
            // chkShevaAfterQamasOnly
            // 
            this.chkShevaAfterQamasOnly.AutoSize = true;
            this.chkShevaAfterQamasOnly.Location = new System.Drawing.Point(12, 206);
            this.chkShevaAfterQamasOnly.Name = "chkShevaAfterQamasOnly";
            this.chkShevaAfterQamasOnly.TabIndex = 8;
            this.chkShevaAfterQamasOnly.Text = "עצור רק בשווא אחרי קמץ";
            // 
            // lblNumOfWords
            // 
            this.lblNumOfWords.AutoSize = true;
            this.lblNumOfWords.Location = new System.Drawing.Point(12, 237);
            this.lblNumOfWords.Name = "lblNumOfWords";
            this.lblNumOfWords.Text = "מספר מילים:";
            // 
            // numNumOfWords
            // 
            this.numNumOfWords.Location = new System.Drawing.Point(100, 234);
            this.numNumOfWords.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numNumOfWords.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numNumOfWords.Name = "numNumOfWords";
            this.numNumOfWords.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.numNumOfWords.Size = new System.Drawing.Size(120, 22);
            this.numNumOfWords.TabIndex = 9;
            this.numNumOfWords.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // btnRun
            // 
            this.btnRun.Enabled = false;
            this.btnRun.Location = new System.Drawing.Point(230, 232);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(100, 28);
            this.btnRun.TabIndex = 10;
            this.btnRun.Text = "סמן";
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(12, 272);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(318, 80);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(344, 362);
            this.Controls.Add(this.lblFileType);
            this.Controls.Add(this.cmbFileType);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.chkMilel);
            this.Controls.Add(this.chkShevaNa);
            this.Controls.Add(this.chkDagesh);
            this.Controls.Add(this.chkKamas);
            this.Controls.Add(this.chkFirstShevaNa);
            this.Controls.Add(this.chkPopupWindow);
            this.Controls.Add(this.chkShevaAfterQamasOnly);
            this.Controls.Add(this.lblNumOfWords);
            this.Controls.Add(this.numNumOfWords);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.Text = "מלעיל, שווא נע, דגש חזק וקמץ קטן";
            ((System.ComponentModel.ISupportInitialize)(this.numNumOfWords)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblFileType;
        private System.Windows.Forms.ComboBox cmbFileType;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.CheckBox chkMilel;
        private System.Windows.Forms.CheckBox chkShevaNa;
        private System.Windows.Forms.CheckBox chkDagesh;
        private System.Windows.Forms.CheckBox chkKamas;
        private System.Windows.Forms.CheckBox chkFirstShevaNa;
        private System.Windows.Forms.CheckBox chkPopupWindow;
        private System.Windows.Forms.CheckBox chkShevaAfterQamasOnly;
        private System.Windows.Forms.Label lblNumOfWords;
        private System.Windows.Forms.NumericUpDown numNumOfWords;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.Label lblMessage;
    }
}
