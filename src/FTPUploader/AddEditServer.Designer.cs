namespace FTPUploader
{
    partial class AddEditServer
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

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.serverName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.serverAdress = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.login = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.password = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.capicity = new System.Windows.Forms.NumericUpDown();
            this.dontCheckCap = new System.Windows.Forms.CheckBox();
            this.bOk = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.capicity)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Adres download (tworzy link):";
            // 
            // serverName
            // 
            this.serverName.Location = new System.Drawing.Point(180, 12);
            this.serverName.Name = "serverName";
            this.serverName.Size = new System.Drawing.Size(180, 20);
            this.serverName.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Text = "Adres serwera:";
            // 
            // serverAdress
            // 
            this.serverAdress.Location = new System.Drawing.Point(180, 38);
            this.serverAdress.Name = "serverAdress";
            this.serverAdress.Size = new System.Drawing.Size(180, 20);
            this.serverAdress.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 67);
            this.label3.Name = "label3";
            this.label3.Text = "Login:";
            // 
            // login
            // 
            this.login.Location = new System.Drawing.Point(180, 64);
            this.login.Name = "login";
            this.login.Size = new System.Drawing.Size(180, 20);
            this.login.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 93);
            this.label4.Name = "label4";
            this.label4.Text = "Hasło:";
            // 
            // password
            // 
            this.password.Location = new System.Drawing.Point(180, 90);
            this.password.Name = "password";
            this.password.Size = new System.Drawing.Size(180, 20);
            this.password.TabIndex = 3;
            this.password.UseSystemPasswordChar = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 119);
            this.label5.Name = "label5";
            this.label5.Text = "Pojemność (MB):";
            // 
            // capicity
            // 
            this.capicity.Location = new System.Drawing.Point(180, 116);
            this.capicity.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            this.capicity.Name = "capicity";
            this.capicity.Size = new System.Drawing.Size(180, 20);
            this.capicity.TabIndex = 4;
            // 
            // dontCheckCap
            // 
            this.dontCheckCap.AutoSize = true;
            this.dontCheckCap.Location = new System.Drawing.Point(15, 145);
            this.dontCheckCap.Name = "dontCheckCap";
            this.dontCheckCap.TabIndex = 5;
            this.dontCheckCap.Text = "Nie sprawdzaj zajętego miejsca";
            this.dontCheckCap.UseVisualStyleBackColor = true;
            // 
            // bOk
            // 
            this.bOk.Location = new System.Drawing.Point(180, 172);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(87, 25);
            this.bOk.TabIndex = 6;
            this.bOk.Text = "OK";
            this.bOk.UseVisualStyleBackColor = true;
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(273, 172);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(87, 25);
            this.bCancel.TabIndex = 7;
            this.bCancel.Text = "Anuluj";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // AddEditServer
            // 
            this.AcceptButton = this.bOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(372, 209);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.serverName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.serverAdress);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.login);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.password);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.capicity);
            this.Controls.Add(this.dontCheckCap);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.bCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "AddEditServer";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.AddEditServer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.capicity)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox serverName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox serverAdress;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox login;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox password;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown capicity;
        private System.Windows.Forms.CheckBox dontCheckCap;
        private System.Windows.Forms.Button bOk;
        private System.Windows.Forms.Button bCancel;
    }
}
