namespace JoinDomain
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            this.lblComputer = new System.Windows.Forms.Label();
            this.lblNewName = new System.Windows.Forms.Label();
            this.lblAdminPwd = new System.Windows.Forms.Label();
            this.lblDomUser = new System.Windows.Forms.Label();
            this.lblDomPwd = new System.Windows.Forms.Label();
            this.lblDomain = new System.Windows.Forms.Label();
            this.lblOU = new System.Windows.Forms.Label();
            this.lblMachineKey = new System.Windows.Forms.Label();
            this.txtComputer = new System.Windows.Forms.TextBox();
            this.txtNewName = new System.Windows.Forms.TextBox();
            this.txtAdminPwd = new System.Windows.Forms.TextBox();
            this.txtDomUser = new System.Windows.Forms.TextBox();
            this.txtDomPwd = new System.Windows.Forms.TextBox();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.cmbOU = new System.Windows.Forms.ComboBox();
            this.txtMachineKey = new System.Windows.Forms.TextBox();
            this.btnPing = new System.Windows.Forms.Button();
            this.btnJoin = new System.Windows.Forms.Button();
            this.btnUnjoin = new System.Windows.Forms.Button();
            this.btnReboot = new System.Windows.Forms.Button();
            this.btnMove = new System.Windows.Forms.Button();
            this.btnRename = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnEncrypt = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblComputer.AutoSize = true;
            this.lblComputer.Location = new System.Drawing.Point(12, 15);
            this.lblComputer.Name = "lblComputer";
            this.lblComputer.Size = new System.Drawing.Size(114, 13);
            this.lblComputer.TabIndex = 0;
            this.lblComputer.Text = "Computer (name or IP)";

            this.txtComputer.Location = new System.Drawing.Point(144, 12);
            this.txtComputer.Name = "txtComputer";
            this.txtComputer.Size = new System.Drawing.Size(228, 20);
            this.txtComputer.TabIndex = 1;

            this.lblNewName.AutoSize = true;
            this.lblNewName.Location = new System.Drawing.Point(12, 41);
            this.lblNewName.Name = "lblNewName";
            this.lblNewName.Size = new System.Drawing.Size(56, 13);
            this.lblNewName.TabIndex = 2;
            this.lblNewName.Text = "New name";

            this.txtNewName.Location = new System.Drawing.Point(144, 38);
            this.txtNewName.Name = "txtNewName";
            this.txtNewName.Size = new System.Drawing.Size(228, 20);
            this.txtNewName.TabIndex = 3;

            this.lblAdminPwd.AutoSize = true;
            this.lblAdminPwd.Location = new System.Drawing.Point(12, 67);
            this.lblAdminPwd.Name = "lblAdminPwd";
            this.lblAdminPwd.Size = new System.Drawing.Size(120, 13);
            this.lblAdminPwd.TabIndex = 4;
            this.lblAdminPwd.Text = "Administrator password";

            this.txtAdminPwd.Location = new System.Drawing.Point(144, 64);
            this.txtAdminPwd.Name = "txtAdminPwd";
            this.txtAdminPwd.PasswordChar = '*';
            this.txtAdminPwd.Size = new System.Drawing.Size(228, 20);
            this.txtAdminPwd.TabIndex = 5;

            this.lblDomUser.AutoSize = true;
            this.lblDomUser.Location = new System.Drawing.Point(12, 93);
            this.lblDomUser.Name = "lblDomUser";
            this.lblDomUser.Size = new System.Drawing.Size(66, 13);
            this.lblDomUser.TabIndex = 6;
            this.lblDomUser.Text = "Domain user";

            this.txtDomUser.Location = new System.Drawing.Point(144, 90);
            this.txtDomUser.Name = "txtDomUser";
            this.txtDomUser.Size = new System.Drawing.Size(228, 20);
            this.txtDomUser.TabIndex = 7;

            this.lblDomPwd.AutoSize = true;
            this.lblDomPwd.Location = new System.Drawing.Point(12, 119);
            this.lblDomPwd.Name = "lblDomPwd";
            this.lblDomPwd.Size = new System.Drawing.Size(86, 13);
            this.lblDomPwd.TabIndex = 8;
            this.lblDomPwd.Text = "Domain password";

            this.txtDomPwd.Location = new System.Drawing.Point(144, 116);
            this.txtDomPwd.Name = "txtDomPwd";
            this.txtDomPwd.PasswordChar = '*';
            this.txtDomPwd.Size = new System.Drawing.Size(228, 20);
            this.txtDomPwd.TabIndex = 9;

            this.lblDomain.AutoSize = true;
            this.lblDomain.Location = new System.Drawing.Point(12, 145);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(43, 13);
            this.lblDomain.TabIndex = 10;
            this.lblDomain.Text = "Domain";

            this.txtDomain.Location = new System.Drawing.Point(144, 142);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(228, 20);
            this.txtDomain.TabIndex = 11;

            this.lblOU.AutoSize = true;
            this.lblOU.Location = new System.Drawing.Point(12, 171);
            this.lblOU.Name = "lblOU";
            this.lblOU.Size = new System.Drawing.Size(23, 13);
            this.lblOU.TabIndex = 12;
            this.lblOU.Text = "OU";

            this.cmbOU.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOU.Location = new System.Drawing.Point(144, 168);
            this.cmbOU.Name = "cmbOU";
            this.cmbOU.Size = new System.Drawing.Size(228, 21);
            this.cmbOU.TabIndex = 13;

            this.lblMachineKey.AutoSize = true;
            this.lblMachineKey.Location = new System.Drawing.Point(12, 197);
            this.lblMachineKey.Name = "lblMachineKey";
            this.lblMachineKey.Size = new System.Drawing.Size(66, 13);
            this.lblMachineKey.TabIndex = 14;
            this.lblMachineKey.Text = "Machine key";

            this.txtMachineKey.Location = new System.Drawing.Point(144, 194);
            this.txtMachineKey.Name = "txtMachineKey";
            this.txtMachineKey.ReadOnly = true;
            this.txtMachineKey.Size = new System.Drawing.Size(228, 20);
            this.txtMachineKey.TabIndex = 15;

            this.btnPing.Location = new System.Drawing.Point(12, 224);
            this.btnPing.Name = "btnPing";
            this.btnPing.Size = new System.Drawing.Size(86, 23);
            this.btnPing.TabIndex = 16;
            this.btnPing.Text = "Ping";
            this.btnPing.Click += new System.EventHandler(this.btnPing_Click);

            this.btnJoin.Location = new System.Drawing.Point(104, 224);
            this.btnJoin.Name = "btnJoin";
            this.btnJoin.Size = new System.Drawing.Size(86, 23);
            this.btnJoin.TabIndex = 17;
            this.btnJoin.Text = "Join";
            this.btnJoin.Click += new System.EventHandler(this.btnJoin_Click);

            this.btnUnjoin.Location = new System.Drawing.Point(196, 224);
            this.btnUnjoin.Name = "btnUnjoin";
            this.btnUnjoin.Size = new System.Drawing.Size(86, 23);
            this.btnUnjoin.TabIndex = 18;
            this.btnUnjoin.Text = "Unjoin";
            this.btnUnjoin.Click += new System.EventHandler(this.btnUnjoin_Click);

            this.btnReboot.Location = new System.Drawing.Point(288, 224);
            this.btnReboot.Name = "btnReboot";
            this.btnReboot.Size = new System.Drawing.Size(86, 23);
            this.btnReboot.TabIndex = 19;
            this.btnReboot.Text = "Reboot";
            this.btnReboot.Click += new System.EventHandler(this.btnReboot_Click);

            this.btnMove.Location = new System.Drawing.Point(12, 253);
            this.btnMove.Name = "btnMove";
            this.btnMove.Size = new System.Drawing.Size(86, 23);
            this.btnMove.TabIndex = 20;
            this.btnMove.Text = "Move";
            this.btnMove.Click += new System.EventHandler(this.btnMove_Click);

            this.btnRename.Location = new System.Drawing.Point(104, 253);
            this.btnRename.Name = "btnRename";
            this.btnRename.Size = new System.Drawing.Size(86, 23);
            this.btnRename.TabIndex = 21;
            this.btnRename.Text = "Rename";
            this.btnRename.Click += new System.EventHandler(this.btnRename_Click);

            this.btnRemove.Location = new System.Drawing.Point(196, 253);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(86, 23);
            this.btnRemove.TabIndex = 22;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);

            this.btnEncrypt.Location = new System.Drawing.Point(288, 253);
            this.btnEncrypt.Name = "btnEncrypt";
            this.btnEncrypt.Size = new System.Drawing.Size(86, 23);
            this.btnEncrypt.TabIndex = 23;
            this.btnEncrypt.Text = "Encrypt";
            this.btnEncrypt.Click += new System.EventHandler(this.btnEncrypt_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 285);
            this.Controls.Add(this.btnEncrypt);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnRename);
            this.Controls.Add(this.btnMove);
            this.Controls.Add(this.btnReboot);
            this.Controls.Add(this.btnUnjoin);
            this.Controls.Add(this.btnJoin);
            this.Controls.Add(this.btnPing);
            this.Controls.Add(this.txtMachineKey);
            this.Controls.Add(this.cmbOU);
            this.Controls.Add(this.txtDomain);
            this.Controls.Add(this.txtDomPwd);
            this.Controls.Add(this.txtDomUser);
            this.Controls.Add(this.txtAdminPwd);
            this.Controls.Add(this.txtNewName);
            this.Controls.Add(this.txtComputer);
            this.Controls.Add(this.lblMachineKey);
            this.Controls.Add(this.lblOU);
            this.Controls.Add(this.lblDomain);
            this.Controls.Add(this.lblDomPwd);
            this.Controls.Add(this.lblDomUser);
            this.Controls.Add(this.lblAdminPwd);
            this.Controls.Add(this.lblNewName);
            this.Controls.Add(this.lblComputer);
            this.Name = "Form1";
            this.Text = "Join Domain";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblComputer;
        private System.Windows.Forms.Label lblNewName;
        private System.Windows.Forms.Label lblAdminPwd;
        private System.Windows.Forms.Label lblDomUser;
        private System.Windows.Forms.Label lblDomPwd;
        private System.Windows.Forms.Label lblDomain;
        private System.Windows.Forms.Label lblOU;
        private System.Windows.Forms.Label lblMachineKey;
        private System.Windows.Forms.TextBox txtComputer;
        private System.Windows.Forms.TextBox txtNewName;
        private System.Windows.Forms.TextBox txtAdminPwd;
        private System.Windows.Forms.TextBox txtDomUser;
        private System.Windows.Forms.TextBox txtDomPwd;
        private System.Windows.Forms.TextBox txtDomain;
        private System.Windows.Forms.ComboBox cmbOU;
        private System.Windows.Forms.TextBox txtMachineKey;
        private System.Windows.Forms.Button btnPing;
        private System.Windows.Forms.Button btnJoin;
        private System.Windows.Forms.Button btnUnjoin;
        private System.Windows.Forms.Button btnReboot;
        private System.Windows.Forms.Button btnMove;
        private System.Windows.Forms.Button btnRename;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnEncrypt;
    }
}
