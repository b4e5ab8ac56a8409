namespace MilelShevaNaDageshKamas
{
    partial class MillaDesign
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
            this.lblOriginal = new System.Windows.Forms.Label();
            this.lblOriginalWord = new System.Windows.Forms.Label();
            this.lblFixed = new System.Windows.Forms.Label();
            this.txtFixedWord = new System.Windows.Forms.TextBox();
            this.lblSigns = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnSkip = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblOriginal
            // 
            this.lblOriginal.AutoSize = true;
            this.lblOriginal.Location = new System.Drawing.Point(12, 15);
            this.lblOriginal.Name = "lblOriginal";
            this.lblOriginal.Text = "המילה:";
            // 
            // lblOriginalWord
            // 
            this.lblOriginalWord.AutoSize = true;
            this.lblOriginalWord.Font = new System.Drawing.Font("Arial", 16F);
            this.lblOriginalWord.Location = new System.Drawing.Point(90, 9);
            this.lblOriginalWord.Name = "lblOriginalWord";
            this.lblOriginalWord.UseMnemonic = false;
            // 
            // lblFixed
            // 
            this.lblFixed.AutoSize = true;
            this.lblFixed.Location = new System.Drawing.Point(12, 57);
            this.lblFixed.Name = "lblFixed";
            this.lblFixed.Text = "מסומנת:";
            // 
            // txtFixedWord
            // 
            this.txtFixedWord.Font = new System.Drawing.Font("Arial", 16F);
            this.txtFixedWord.Location = new System.Drawing.Point(90, 50);
            this.txtFixedWord.Name = "txtFixedWord";
            this.txtFixedWord.Size = new System.Drawing.Size(240, 32);
            this.txtFixedWord.TabIndex = 0;
            // 
            // lblSigns
            // 
            this.lblSigns.AutoSize = true;
            this.lblSigns.Location = new System.Drawing.Point(12, 95);
            this.lblSigns.Name = "lblSigns";
            this.lblSigns.UseMnemonic = false;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(12, 125);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 28);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "אישור";
            // 
            // btnSkip
            // 
            this.btnSkip.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.btnSkip.Location = new System.Drawing.Point(121, 125);
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.Size = new System.Drawing.Size(100, 28);
            this.btnSkip.TabIndex = 2;
            this.btnSkip.Text = "דלג";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(230, 125);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "ביטול";
            // 
            // MillaDesign
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(344, 165);
            this.Controls.Add(this.lblOriginal);
            this.Controls.Add(this.lblOriginalWord);
            this.Controls.Add(this.lblFixed);
            this.Controls.Add(this.txtFixedWord);
            this.Controls.Add(this.lblSigns);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnSkip);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(100, 100);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MillaDesign";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "בדיקת מילה";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblOriginal;
        private System.Windows.Forms.Label lblOriginalWord;
        private System.Windows.Forms.Label lblFixed;
        private System.Windows.Forms.TextBox txtFixedWord;
        private System.Windows.Forms.Label lblSigns;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnSkip;
        private System.Windows.Forms.Button btnCancel;
    }
}
