namespace FTPUploader
{
    partial class ServersBase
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServersBase));
            this.showPasswords = new System.Windows.Forms.CheckBox();
            this.bAdd = new System.Windows.Forms.Button();
            this.bEdit = new System.Windows.Forms.Button();
            this.bDel = new System.Windows.Forms.Button();
            this.servList = new System.Windows.Forms.ListView();
            this.serverName = new System.Windows.Forms.ColumnHeader();
            this.serverAdress = new System.Windows.Forms.ColumnHeader();
            this.login = new System.Windows.Forms.ColumnHeader();
            this.pass = new System.Windows.Forms.ColumnHeader();
            this.cap = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // showPasswords
            // 
            this.showPasswords.AutoSize = true;
            this.showPasswords.Location = new System.Drawing.Point(12, 200);
            this.showPasswords.Name = "showPasswords";
            this.showPasswords.Size = new System.Drawing.Size(86, 17);
            this.showPasswords.TabIndex = 1;
            this.showPasswords.Text = "Pokaż hasła";
            this.showPasswords.UseVisualStyleBackColor = true;
            this.showPasswords.Click += new System.EventHandler(this.showPasswords_Click);
            // 
            // bAdd
            // 
            this.bAdd.Location = new System.Drawing.Point(12, 223);
            this.bAdd.Name = "bAdd";
            this.bAdd.Size = new System.Drawing.Size(160, 30);
            this.bAdd.TabIndex = 2;
            this.bAdd.Text = "Dodaj serwer";
            this.bAdd.UseVisualStyleBackColor = true;
            this.bAdd.Click += new System.EventHandler(this.bAdd_Click);
            // 
            // bEdit
            // 
            this.bEdit.Location = new System.Drawing.Point(178, 223);
            this.bEdit.Name = "bEdit";
            this.bEdit.Size = new System.Drawing.Size(170, 30);
            this.bEdit.TabIndex = 3;
            this.bEdit.Text = "Edytuj";
            this.bEdit.UseVisualStyleBackColor = true;
            this.bEdit.Click += new System.EventHandler(this.bEdit_Click);
            // 
            // bDel
            // 
            this.bDel.Location = new System.Drawing.Point(352, 223);
            this.bDel.Name = "bDel";
            this.bDel.Size = new System.Drawing.Size(170, 30);
            this.bDel.TabIndex = 4;
            this.bDel.Text = "Usuń serwer";
            this.bDel.UseVisualStyleBackColor = true;
            this.bDel.Click += new System.EventHandler(this.bDel_Click);
            // 
            // servList
            // 
            this.servList.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.servList.AutoArrange = false;
            this.servList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.serverName,
            this.serverAdress,
            this.login,
            this.pass,
            this.cap});
            this.servList.FullRowSelect = true;
            this.servList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.servList.LabelWrap = false;
            this.servList.Location = new System.Drawing.Point(12, 12);
            this.servList.MultiSelect = false;
            this.servList.Name = "servList";
            this.servList.ShowGroups = false;
            this.servList.Size = new System.Drawing.Size(510, 182);
            this.servList.TabIndex = 5;
            this.servList.UseCompatibleStateImageBehavior = false;
            this.servList.View = System.Windows.Forms.View.Details;
            // 
            // serverName
            // 
            this.serverName.Text = "Adres download (tworzy link)";
            this.serverName.Width = 150;
            // 
            // serverAdress
            // 
            this.serverAdress.Text = "Adres serwera";
            this.serverAdress.Width = 150;
            // 
            // login
            // 
            this.login.Text = "Login";
            this.login.Width = 90;
            // 
            // pass
            // 
            this.pass.Text = "Hasło";
            this.pass.Width = 90;
            // 
            // cap
            // 
            this.cap.Text = "Zajęte miejsce";
            this.cap.Width = 160;
            // 
            // ServersBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 264);
            this.Controls.Add(this.servList);
            this.Controls.Add(this.bDel);
            this.Controls.Add(this.bEdit);
            this.Controls.Add(this.bAdd);
            this.Controls.Add(this.showPasswords);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ServersBase";
            this.ShowInTaskbar = false;
            this.Text = "Baza serwerów";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox showPasswords;
        private System.Windows.Forms.Button bAdd;
        private System.Windows.Forms.Button bEdit;
        private System.Windows.Forms.Button bDel;
        private System.Windows.Forms.ListView servList;
        private System.Windows.Forms.ColumnHeader serverName;
        private System.Windows.Forms.ColumnHeader serverAdress;
        private System.Windows.Forms.ColumnHeader login;
        private System.Windows.Forms.ColumnHeader pass;
        private System.Windows.Forms.ColumnHeader cap;
    }
}
