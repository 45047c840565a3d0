namespace FTPUploader
{
    partial class LinkBase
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
            this.linkList = new System.Windows.Forms.ListView();
            this.link = new System.Windows.Forms.ColumnHeader();
            this.date = new System.Windows.Forms.ColumnHeader();
            this.bCopy = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // linkList
            // 
            this.linkList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.link,
            this.date});
            this.linkList.FullRowSelect = true;
            this.linkList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.linkList.Location = new System.Drawing.Point(12, 12);
            this.linkList.MultiSelect = false;
            this.linkList.Name = "linkList";
            this.linkList.Size = new System.Drawing.Size(460, 240);
            this.linkList.TabIndex = 0;
            this.linkList.UseCompatibleStateImageBehavior = false;
            this.linkList.View = System.Windows.Forms.View.Details;
            // 
            // link
            // 
            this.link.Text = "Link";
            this.link.Width = 320;
            // 
            // date
            // 
            this.date.Text = "Data";
            this.date.Width = 130;
            // 
            // bCopy
            // 
            this.bCopy.Location = new System.Drawing.Point(12, 258);
            this.bCopy.Name = "bCopy";
            this.bCopy.Size = new System.Drawing.Size(160, 30);
            this.bCopy.TabIndex = 1;
            this.bCopy.Text = "Kopiuj link";
            this.bCopy.UseVisualStyleBackColor = true;
            this.bCopy.Click += new System.EventHandler(this.bCopy_Click);
            // 
            // LinkBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 300);
            this.Controls.Add(this.linkList);
            this.Controls.Add(this.bCopy);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "LinkBase";
            this.ShowInTaskbar = false;
            this.Text = "Baza linków";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView linkList;
        private System.Windows.Forms.ColumnHeader link;
        private System.Windows.Forms.ColumnHeader date;
        private System.Windows.Forms.Button bCopy;
    }
}
