/*
 * Builds a device picker. On construction it refreshes DeviceManagment's device list, adds one
 * single-select row per device, and preselects the row whose port equals the stored default. Only
 * the OK handler writes anything back, to RegistryConfiguration; Cancel closes the dialog without
 * touching it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlmeVo.Devices;
using AlmeVo.Utils;

namespace AlmeVo.Forms
{
    /// <summary>
    /// Lists the serial ports DeviceManagment finds, newly attached ones included, and stores the
    /// chosen port as the default. OK without a chosen row keeps the dialog open.
    /// </summary>
    public class DeviceForm : Form
    {
        // Required designer variable.
        private IContainer components = null;
        private ListView lvDevices;
        private ColumnHeader chName;
        private ColumnHeader chSerialPort;
        private Button btnOk;
        private Button btnCancel;

        public DeviceForm()
        {
            InitializeComponent();
            Localization.LocalizeText(null, this);

            // Called before the loop reads AvailableCalletorDevices, so the rows reflect the list
            // as it stands after this refresh.
            DeviceManagment.UpdateAvailableCalletorDevices();
            foreach (CalletorDeviceInfo deviceInfo in DeviceManagment.AvailableCalletorDevices)
            {
                ListViewItem item = this.lvDevices.Items.Add(new ListViewItem(new string[] { deviceInfo.Name, deviceInfo.SerialPort }));
                // The row keeps its CalletorDeviceInfo in Tag, and btnOk_Click casts it back to
                // read the port.
                item.Tag = deviceInfo;
                // If no device has the stored port, no row starts selected, and OK does nothing
                // until the user picks one.
                item.Selected = deviceInfo.SerialPort == RegistryConfiguration.DefaultSerialPort;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.lvDevices.SelectedItems.Count == 0)
            {
                return;
            }
            // MultiSelect is off, so index 0 is the only selected row.
            RegistryConfiguration.DefaultSerialPort = ((CalletorDeviceInfo)this.lvDevices.SelectedItems[0].Tag).SerialPort;
            RegistryConfiguration.Save();
            // btnOk has no DialogResult of its own, so this assignment is the only way OK closes
            // the dialog.
            this.DialogResult = DialogResult.OK;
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
            this.lvDevices = new System.Windows.Forms.ListView();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chSerialPort = new System.Windows.Forms.ColumnHeader();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvDevices
            // 
            this.lvDevices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName,
            this.chSerialPort});
            this.lvDevices.Dock = System.Windows.Forms.DockStyle.Top;
            this.lvDevices.FullRowSelect = true;
            this.lvDevices.HideSelection = false;
            this.lvDevices.Location = new System.Drawing.Point(0, 0);
            this.lvDevices.MultiSelect = false;
            this.lvDevices.Name = "lvDevices";
            this.lvDevices.Size = new System.Drawing.Size(384, 160);
            this.lvDevices.TabIndex = 0;
            this.lvDevices.UseCompatibleStateImageBehavior = false;
            this.lvDevices.View = System.Windows.Forms.View.Details;
            // 
            // chName
            // 
            this.chName.Text = "Zařízení";
            this.chName.Width = 280;
            // 
            // chSerialPort
            // 
            this.chSerialPort.Text = "Port";
            this.chSerialPort.Width = 80;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOk.Location = new System.Drawing.Point(95, 187);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(201, 187);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Zrušit";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // DeviceForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 222);
            this.Controls.Add(this.lvDevices);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeviceForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Výběr zařízení";
            this.ResumeLayout(false);

        }
    }
}
