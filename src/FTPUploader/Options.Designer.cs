namespace FTPUploader
{
    partial class Options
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Options));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.useGlobalHotkeys = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.changePass = new System.Windows.Forms.Button();
            this.newPass2 = new System.Windows.Forms.TextBox();
            this.newPass1 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lastPass = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.useGlobalHotkeys);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(207, 46);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Globalne klawisze";
            // 
            // useGlobalHotkeys
            // 
            this.useGlobalHotkeys.AutoSize = true;
            this.useGlobalHotkeys.Location = new System.Drawing.Point(11, 19);
            this.useGlobalHotkeys.Name = "useGlobalHotkeys";
            this.useGlobalHotkeys.Size = new System.Drawing.Size(187, 17);
            this.useGlobalHotkeys.TabIndex = 4;
            this.useGlobalHotkeys.Text = "Włącz globalny klawisz wysyłania";
            this.useGlobalHotkeys.UseVisualStyleBackColor = true;
            this.useGlobalHotkeys.Click += new System.EventHandler(this.useGlobalHotkeys_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.changePass);
            this.groupBox2.Controls.Add(this.newPass2);
            this.groupBox2.Controls.Add(this.newPass1);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.lastPass);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(12, 64);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(207, 124);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Zmiana hasła";
            // 
            // changePass
            // 
            this.changePass.Location = new System.Drawing.Point(6, 91);
            this.changePass.Name = "changePass";
            this.changePass.Size = new System.Drawing.Size(195, 23);
            this.changePass.TabIndex = 5;
            this.changePass.Text = "Zmień hasło";
            this.changePass.UseVisualStyleBackColor = true;
            this.changePass.Click += new System.EventHandler(this.changePass_Click);
            // 
            // newPass2
            // 
            this.newPass2.Location = new System.Drawing.Point(111, 65);
            this.newPass2.Name = "newPass2";
            this.newPass2.Size = new System.Drawing.Size(90, 20);
            this.newPass2.TabIndex = 4;
            this.newPass2.UseSystemPasswordChar = true;
            // 
            // newPass1
            // 
            this.newPass1.Location = new System.Drawing.Point(6, 65);
            this.newPass1.Name = "newPass1";
            this.newPass1.Size = new System.Drawing.Size(90, 20);
            this.newPass1.TabIndex = 3;
            this.newPass1.UseSystemPasswordChar = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(149, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Podaj i potwierdz nowe hasło:";
            // 
            // lastPass
            // 
            this.lastPass.Location = new System.Drawing.Point(102, 23);
            this.lastPass.Name = "lastPass";
            this.lastPass.Size = new System.Drawing.Size(99, 20);
            this.lastPass.TabIndex = 1;
            this.lastPass.UseSystemPasswordChar = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(93, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Podaj stare hasło:";
            // 
            // Options
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(231, 197);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Options";
            this.Text = "Opcje";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox useGlobalHotkeys;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button changePass;
        private System.Windows.Forms.TextBox newPass2;
        private System.Windows.Forms.TextBox newPass1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox lastPass;
    }
}
