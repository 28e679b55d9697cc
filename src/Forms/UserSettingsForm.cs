/*
 * Edits four user temperature settings of the controller model's output. The caller supplies the
 * four label captions. The constructor then replaces each editor's designer range with the model's
 * limits before loading the current output value, and hides the NTVC row when XTVC is off.
 * SaveData writes the editors back as bytes and must be called by the owner; OK and Cancel only
 * close the dialog.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlmeVo.Utils;

namespace AlmeVo.Forms
{
    public class UserSettingsForm : Form
    {
        private readonly CalletorDeviceController _controller;

        private Label lbNTMIN;
        private Button btnOk;
        private Button btnCancel;
        private Label lbNTMAX;
        private Label lbNKMAX;
        private Label lbNTVC;

        private NumericUpDown nudNTMIN;
        private NumericUpDown nudNTMAX;
        private NumericUpDown nudNKMAX;
        private NumericUpDown nudNTVC;
        private TableLayoutPanel tlpUser;

        // Required designer variable.
        private IContainer components = null;

        public UserSettingsForm(CalletorDeviceController controller, 
            string ntminCaption, string ntmaxCaption, string nkmaxCaption, string ntvcCaption)
        {
            _controller = controller;
            
            InitializeComponent();

            var model = _controller.Model;
            var output = model.Output;

            // Runs before the captions are assigned, so the caller's captions replace any
            // localized label text.
            Localization.LocalizeText(null, this);

            this.lbNTMIN.Text = ntminCaption;
            // Minimum and Maximum are set before Value, because assigning a Value outside the
            // current range throws ArgumentOutOfRangeException. Output values must therefore lie
            // within the model limits.
            this.nudNTMIN.Minimum = model.TMIN_min;
            this.nudNTMIN.Maximum = model.TMIN_max;
            this.nudNTMIN.Value = output.NTMIN;

            this.lbNTMAX.Text = ntmaxCaption;
            this.nudNTMAX.Minimum = model.TMAX_min;
            this.nudNTMAX.Maximum = model.TMAX_max;
            this.nudNTMAX.Value = output.NTMAX;

            this.lbNKMAX.Text = nkmaxCaption;
            this.nudNKMAX.Minimum = model.KMAX_min;
            this.nudNKMAX.Maximum = model.KMAX_max;
            this.nudNKMAX.Value = output.NKMAX;

            this.lbNTVC.Text = ntvcCaption;
            this.nudNTVC.Minimum = model.TVC_min;
            this.nudNTVC.Maximum = model.TVC_max;
            this.nudNTVC.Value = output.NTVC_trans;

            // The row is only hidden: SaveData still writes nudNTVC, so NTVC_trans gets back the
            // value loaded above.
            this.nudNTVC.Visible = _controller.Model.XTVC;
            this.lbNTVC.Visible = _controller.Model.XTVC;
        }

        public void SaveData()
        {
            var output = _controller.Model.Output;

            // These casts hold only while the editors stay within 0 to 255; converting a decimal
            // outside that range to byte throws OverflowException.
            output.NTMIN = (byte)this.nudNTMIN.Value;
            output.NTMAX = (byte)this.nudNTMAX.Value;
            output.NKMAX = (byte)this.nudNKMAX.Value;
            output.NTVC_trans = (byte)this.nudNTVC.Value;
        }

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbNTMIN = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lbNTMAX = new System.Windows.Forms.Label();
            this.lbNKMAX = new System.Windows.Forms.Label();
            this.lbNTVC = new System.Windows.Forms.Label();
            this.nudNTMIN = new System.Windows.Forms.NumericUpDown();
            this.nudNTMAX = new System.Windows.Forms.NumericUpDown();
            this.nudNKMAX = new System.Windows.Forms.NumericUpDown();
            this.nudNTVC = new System.Windows.Forms.NumericUpDown();
            this.tlpUser = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.nudNTMIN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNTMAX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNKMAX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNTVC)).BeginInit();
            this.tlpUser.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbNTMIN
            // 
            this.lbNTMIN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbNTMIN.Location = new System.Drawing.Point(8, 5);
            this.lbNTMIN.Name = "lbNTMIN";
            this.lbNTMIN.Size = new System.Drawing.Size(288, 25);
            this.lbNTMIN.TabIndex = 3;
            this.lbNTMIN.Text = "Teplota T minimální (NTMIN)";
            this.lbNTMIN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(95, 147);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(201, 147);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Zrušit";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lbNTMAX
            // 
            this.lbNTMAX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbNTMAX.Location = new System.Drawing.Point(8, 30);
            this.lbNTMAX.Name = "lbNTMAX";
            this.lbNTMAX.Size = new System.Drawing.Size(288, 25);
            this.lbNTMAX.TabIndex = 8;
            this.lbNTMAX.Text = "Teplota T maximální (NTMAX)";
            this.lbNTMAX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbNKMAX
            // 
            this.lbNKMAX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbNKMAX.Location = new System.Drawing.Point(8, 55);
            this.lbNKMAX.Name = "lbNKMAX";
            this.lbNKMAX.Size = new System.Drawing.Size(288, 25);
            this.lbNKMAX.TabIndex = 10;
            this.lbNKMAX.Text = "Teplota K maximální (NKMAX)";
            this.lbNKMAX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbNTVC
            // 
            this.lbNTVC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbNTVC.Location = new System.Drawing.Point(8, 80);
            this.lbNTVC.Name = "lbNTVC";
            this.lbNTVC.Size = new System.Drawing.Size(288, 25);
            this.lbNTVC.TabIndex = 12;
            this.lbNTVC.Text = "Teplota V cílená (NTVC)";
            this.lbNTVC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudNTMIN
            // 
            this.nudNTMIN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudNTMIN.Location = new System.Drawing.Point(302, 8);
            this.nudNTMIN.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.nudNTMIN.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudNTMIN.Name = "nudNTMIN";
            this.nudNTMIN.Size = new System.Drawing.Size(74, 20);
            this.nudNTMIN.TabIndex = 14;
            this.nudNTMIN.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // nudNTMAX
            // 
            this.nudNTMAX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudNTMAX.Location = new System.Drawing.Point(302, 33);
            this.nudNTMAX.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.nudNTMAX.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.nudNTMAX.Name = "nudNTMAX";
            this.nudNTMAX.Size = new System.Drawing.Size(74, 20);
            this.nudNTMAX.TabIndex = 15;
            this.nudNTMAX.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // nudNKMAX
            // 
            this.nudNKMAX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudNKMAX.Location = new System.Drawing.Point(302, 58);
            this.nudNKMAX.Maximum = new decimal(new int[] {
            110,
            0,
            0,
            0});
            this.nudNKMAX.Minimum = new decimal(new int[] {
            70,
            0,
            0,
            0});
            this.nudNKMAX.Name = "nudNKMAX";
            this.nudNKMAX.Size = new System.Drawing.Size(74, 20);
            this.nudNKMAX.TabIndex = 16;
            this.nudNKMAX.Value = new decimal(new int[] {
            70,
            0,
            0,
            0});
            // 
            // nudNTVC
            // 
            this.nudNTVC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudNTVC.Location = new System.Drawing.Point(302, 83);
            this.nudNTVC.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.nudNTVC.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.nudNTVC.Name = "nudNTVC";
            this.nudNTVC.Size = new System.Drawing.Size(74, 20);
            this.nudNTVC.TabIndex = 17;
            this.nudNTVC.Value = new decimal(new int[] {
            70,
            0,
            0,
            0});
            // 
            // tlpUser
            // 
            this.tlpUser.ColumnCount = 2;
            this.tlpUser.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpUser.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tlpUser.Controls.Add(this.lbNTMIN, 0, 0);
            this.tlpUser.Controls.Add(this.nudNTVC, 1, 3);
            this.tlpUser.Controls.Add(this.lbNTMAX, 0, 1);
            this.tlpUser.Controls.Add(this.nudNKMAX, 1, 2);
            this.tlpUser.Controls.Add(this.lbNKMAX, 0, 2);
            this.tlpUser.Controls.Add(this.nudNTMAX, 1, 1);
            this.tlpUser.Controls.Add(this.lbNTVC, 0, 3);
            this.tlpUser.Controls.Add(this.nudNTMIN, 1, 0);
            this.tlpUser.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpUser.Location = new System.Drawing.Point(0, 0);
            this.tlpUser.Name = "tlpUser";
            this.tlpUser.Padding = new System.Windows.Forms.Padding(5);
            this.tlpUser.RowCount = 4;
            this.tlpUser.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpUser.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpUser.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpUser.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpUser.Size = new System.Drawing.Size(384, 110);
            this.tlpUser.TabIndex = 18;
            // 
            // UserSettingsForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 182);
            this.ControlBox = false;
            this.Controls.Add(this.tlpUser);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Uživatelské nastavení";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.nudNTMIN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNTMAX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNKMAX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNTVC)).EndInit();
            this.tlpUser.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
