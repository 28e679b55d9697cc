/*
 * Service-settings dialog that edits part of the controller model's output. The constructor
 * creates a label and a numeric editor for every setting. UpdateControls then places only the
 * pairs whose X flags are set on the model into a two-column table, choosing some captions by the
 * model's System and Program. LoadData copies the current output values in, and a stored value
 * outside an editor's range is shown as that editor's minimum. Nothing reaches the output until
 * the owner calls SaveData; the OK and Cancel buttons only set the dialog result.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlmeVo.Model;
using AlmeVo.Utils;

namespace AlmeVo.Forms
{
    public class ServiceSettingsForm : Form
    {
        /// <summary>
        /// _model is the same object as _controller.Model, captured once here. The Localize helpers
        /// read it, while the other methods go back through the controller.
        /// </summary>
        private readonly CalletorDeviceController _controller;
        private readonly CalletorDataModel _model;

        private Label _lbDOBN;
        private Label _lbTTLN;
        private Label _lbNPD;
        private Label _lbNPL;
        private Label _lbNPVP;
        private Label _lbNTC;
        private Label _lbCASN;

        private NumericUpDown _nudDOBN;
        private NumericUpDown _nudTTLN;
        private NumericUpDown _nudNPD;
        private NumericUpDown _nudNPL;
        private NumericUpDown _nudNPVP;
        private NumericUpDown _nudNTC;
        private NumericUpDown _nudCASN;

        // Required designer variable.
        private IContainer components = null;
        private Button btnCancel;
        private Button btnOk;
        private TableLayoutPanel tlpService;

        public ServiceSettingsForm(CalletorDeviceController controller)
        {
            _controller = controller;
            _model = _controller.Model;

            // Must run first, because it creates tlpService, which UpdateControls fills.
            InitializeComponent();
            Localization.LocalizeText(null, this);

            // Order matters: InitControls creates the editors and their ranges, UpdateControls
            // adds the enabled ones, and LoadData then checks stored values against those ranges.
            // Calling LoadData earlier would dereference null editors.
            InitControls();
            UpdateControls();
            LoadData();
        }

        /// <summary>
        /// Writes every editor, visible or not, so a hidden setting is written back with the value
        /// LoadData gave it.
        /// </summary>
        public void SaveData()
        {
            CalletorDataModelOutput output = _controller.Model.Output;
            output.DOBN_trans = (int)_nudDOBN.Value;
            output.CASN_trans = (int)_nudCASN.Value;
            output.NPL_trans = (int)_nudNPL.Value;
            output.NPD_trans = (int)_nudNPD.Value;
            output.NPVP_trans = (int)_nudNPVP.Value;
            output.NTC = (byte)_nudNTC.Value;
            output.TTLN = (byte)_nudTTLN.Value;
        }

        private void InitControls()
        {
            CalletorDataModel model = _controller.Model;

            // Controls are created here but not given a parent; UpdateControls decides which of
            // them join the table.
            _lbDOBN = this.CreateLabel("DOBN");
            _lbTTLN = this.CreateLabel("TTLN");
            _lbNPD = this.CreateLabel("NPD");
            _lbNPL = this.CreateLabel("NPL");
            _lbNPVP = this.CreateLabel("NPVP");
            _lbNTC = this.CreateLabel("NTC");
            _lbCASN = this.CreateLabel("CASN");

            _nudDOBN = CommonUtils.CreateNumericEdit("DOBN", 10, 1440, 10);
            // Only TTLN takes its range from the model; the other ranges are fixed here.
            _nudTTLN = CommonUtils.CreateNumericEdit("TTLN", model.TTL_min, model.TTL_max, 1);
            _nudNPD = CommonUtils.CreateNumericEdit("NPD", 0, 5, 1);
            _nudNPL = CommonUtils.CreateNumericEdit("NPL", 0, 15, 1);
            _nudNPVP = CommonUtils.CreateNumericEdit("NPVP", 5, 20, 1);
            _nudNTC = CommonUtils.CreateNumericEdit("NTC", 30, 80, 1);
            _nudCASN = CommonUtils.CreateNumericEdit("CASN", 0, 1450, 10);
        }

        private void LoadData()
        {
            CalletorDataModelOutput output = _controller.Model.Output;

            this.LoadValidValue(_nudDOBN, output.DOBN_trans);
            this.LoadValidValue(_nudCASN, output.CASN_trans);
            this.LoadValidValue(_nudNPL, output.NPL_trans);
            this.LoadValidValue(_nudNPD, output.NPD_trans);
            this.LoadValidValue(_nudNPVP, output.NPVP_trans);
            this.LoadValidValue(_nudNTC, output.NTC);
            this.LoadValidValue(_nudTTLN, output.TTLN);
        }

        /// <summary>
        /// Falls back to Minimum instead of clamping to the nearer end. For example, with a range
        /// of 10 to 1440, a stored 5 and a stored 2000 both show as 10. Assigning an out-of-range
        /// Value directly would throw ArgumentOutOfRangeException.
        /// </summary>
        private void LoadValidValue(NumericUpDown numericEdit, int value)
        {
            if (value < numericEdit.Minimum || value > numericEdit.Maximum)
            {
                numericEdit.Value = numericEdit.Minimum;
                return;
            }

            numericEdit.Value = value;
        }

        private void UpdateControls()
        {
            CalletorDataModel model = _controller.Model;

            // Clearing first lets this method run again without duplicating rows; the editors
            // survive because the fields still hold them.
            this.tlpService.Controls.Clear();

            // Each pair adds the label first, so it lands in the wide left column and the editor
            // in the 80-pixel right column. Rows fill in the order of these checks.
            if (model.XDOBN)
            {
                this.tlpService.Controls.Add(_lbDOBN);
                this.tlpService.Controls.Add(_nudDOBN);

                // Only the DOBN, TTLN and NPD labels get a caption that depends on the system; the
                // other four are not localized here.
                this.LocalizeDOBN();
            }

            if (model.XTTL)
            {
                this.tlpService.Controls.Add(_lbTTLN);
                this.tlpService.Controls.Add(_nudTTLN);

                this.LocalizeTTL();
            }
    
            if (model.XNPD)
            {
                this.tlpService.Controls.Add(_lbNPD);
                this.tlpService.Controls.Add(_nudNPD);

                this.LocalizeNPD();
            }

            if (model.XNPL)
            {
                this.tlpService.Controls.Add(_lbNPL);
                this.tlpService.Controls.Add(_nudNPL);
            }

            if (model.XNPVP)
            {
                this.tlpService.Controls.Add(_lbNPVP);
                this.tlpService.Controls.Add(_nudNPVP);
            }

            if (model.XNTC)
            {
                this.tlpService.Controls.Add(_lbNTC);
                this.tlpService.Controls.Add(_nudNTC);
            }

            if (model.XCASN)
            {
                this.tlpService.Controls.Add(_lbCASN);
                this.tlpService.Controls.Add(_nudCASN);
            }
        }

        private Label CreateLabel(string name)
        {
            return CommonUtils.CreateLabel(this.Name, name);
        }

        private void Localize(Label lbl, string key)
        {
            // For a label named L, the key "2" gives L_2 and null gives plain L. The text is
            // looked up under this form's Name.
            string textKey = key == null ? lbl.Name : string.Format("{0}_{1}", lbl.Name, key);
            Localization.LocalizeText(this.Name, textKey, lbl);
        }

        private void LocalizeDOBN()
        {
            // System9 selects caption variant 2 and every other system selects variant 1.
            if (_model.System == SystemEnum.System9)
            {
                Localize(_lbDOBN, "2");
            }
            else
            {
                Localize(_lbDOBN, "1");
            }
        }

        private void LocalizeTTL()
        {
            // Outside System9, TTLN uses the label name without a suffix rather than a "1" suffix.
            Localize(_lbTTLN, _model.System == SystemEnum.System9 ? "2" : null);
        }

        private void LocalizeNPD()
        {
            // Systems 7A, 7B, 8A, 8B and 11 always get the AKU caption. System12 gets it only with
            // PokojovyTermostat, and System13 with either thermostat program. Every other case,
            // including 12 or 13 with another program, gets Kotel.
            bool isAku = _model.System == SystemEnum.System7A ||
                         _model.System == SystemEnum.System7B ||
                         _model.System == SystemEnum.System8A ||
                         _model.System == SystemEnum.System8B ||
                         _model.System == SystemEnum.System11 ||
                         (_model.System == SystemEnum.System12 && _model.Program == ProgramEnum.PokojovyTermostat) ||
                         (_model.System == SystemEnum.System13 && (_model.Program == ProgramEnum.PokojovyTermostat ||
                                                                    _model.Program == ProgramEnum.PokojovyTermostatHoneywell));
            string value = isAku ? "AKU" : "Kotel";
            Localize(_lbNPD, value);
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
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tlpService = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(201, 187);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Zrušit";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(95, 187);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // tlpService
            // 
            this.tlpService.ColumnCount = 2;
            this.tlpService.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpService.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tlpService.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpService.Location = new System.Drawing.Point(0, 0);
            this.tlpService.Name = "tlpService";
            this.tlpService.Padding = new System.Windows.Forms.Padding(5);
            this.tlpService.RowCount = 6;
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpService.Size = new System.Drawing.Size(384, 160);
            this.tlpService.TabIndex = 10;
            // 
            // ServiceSettingsForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 222);
            this.ControlBox = false;
            this.Controls.Add(this.tlpService);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServiceSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Servisní nastavení";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
    }
}
