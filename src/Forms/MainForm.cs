/*
 * Shows the live state of one device controller's data model and lets the user edit its user and
 * service parameters. The constructor builds label and text-box pairs in code and binds them to
 * the model input. It then subscribes to the controller's events. Each receive or error event goes
 * to UpdateControls, which runs on the UI thread. There it rebuilds the service, user and info
 * tables when the program or system has changed, recolours the state indicators and chooses a PDF
 * diagram. The settings buttons open dialogs and set output flags and saving counters. Two timers
 * report how old the last data is and return the servo display to stop.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using AlmeVo.Model;
using AlmeVo.Properties;
using AlmeVo.Utils;

namespace AlmeVo.Forms
{
    public partial class MainForm : Form 
    {
        /// <summary>
        /// Signature of the lambda that SetStatusMessage passes to Invoke, so the status label is
        /// only written on the UI thread.
        /// </summary>
        private delegate void SetStatusDelegate(string message);

        #region Fields

        /// <summary>
        /// The controller supplies the model and raises the DataReceive, DataSend and Error events
        /// this form handles. Model, Input and Output are read once in the constructor and kept in
        /// the next three fields. Later code sometimes reads _controller.Model directly instead.
        /// </summary>
        private readonly CalletorDeviceController _controller;
        private readonly CalletorDataModel _model;
        private readonly CalletorDataModelInput _modelIn;
        private readonly CalletorDataModelOutput _modelOut;

        /// <summary>
        /// Khaki marks the service or user table while the device reports P_PRM or P_PC. Orange
        /// marks an active input or relay box in the info tables. The system control colour means
        /// inactive.
        /// </summary>
        private readonly Color _userServiceBackColor = Color.Khaki;
        private readonly Color _inActiveBackColor = SystemColors.Control;
        private readonly Color _activeBackColor = Color.Orange;

        /// <summary>
        /// Service-parameter controls are created in InitControls rather than in the designer. This
        /// lets UpdateServiceControls add only the pairs whose X flag is set on the model.
        /// </summary>
        private Label _lbDOBN;
        private Label _lbTTL;
        private Label _lbNPD;
        private Label _lbNPL;
        private Label _lbNPVP;
        private Label _lbNTC;
        private Label _lbCASN;

        private TextBox _tbDOBN;
        private TextBox _tbTTL;
        private TextBox _tbNPD;
        private TextBox _tbNPL;
        private TextBox _tbNPVP;
        private TextBox _tbNTC;
        private TextBox _tbCASN;

        /// <summary>
        /// User-parameter rows have three cells, matching the three columns of tlpUser: label, 25
        /// px status picture and 80 px text box.
        /// </summary>
        private Label _lbTMIN;
        private Label _lbTMAX;
        private Label _lbKMAX;
        private Label _lbTVC;

        private TextBox _tbTMIN;
        private TextBox _tbTMAX;
        private TextBox _tbKMAX;
        private TextBox _tbTVC;

        private PictureBox _pbTMIN;
        private PictureBox _pbTMAX;
        private PictureBox _pbKMAX;
        private PictureBox _pbTVC;

        /// <summary>
        /// Read-only info fields spread over tlpInfo1 to tlpInfo3. Only some of them are added,
        /// depending on the model's flags.
        /// </summary>
        private Label _lbP_LETO;
        private Label _lbPT;
        private Label _lbTUV;
        private Label _lbTAS;
        private Label _lbTTS;
        private Label _lbTKS;
        private Label _lbTVS;
        private Label _lbTTC;
        private Label _lbTVP;
        private Label _lbRe3;
        private Label _lbDOB;
        private Label _lbRe1;
        private Label _lbRe2;
        private Label _lbSERVO;

        private TextBox _tbP_LETO;
        private TextBox _tbPT;
        private TextBox _tbTUV;
        private TextBox _tbTAS;
        private TextBox _tbTTS;
        private TextBox _tbTKS;
        private TextBox _tbTVS;
        private TextBox _tbTTC;
        private TextBox _tbTVP;
        private TextBox _tbRe3;
        private TextBox _tbDOB;
        private TextBox _tbRe1;
        private TextBox _tbRe2;
        private TextBox _tbSERVO;

        #endregion

        /// <summary>
        /// The order matters. InitTexts calls SetStatusMessage, which returns silently while no
        /// window handle exists. The handle is therefore forced before InitTexts, or the first
        /// status message would be lost. BindData needs the text boxes that InitControls creates.
        /// </summary>
        public MainForm(CalletorDeviceController controller) 
        {
            _controller = controller;
            _model = _controller.Model;
            _modelIn = _model.Input;
            _modelOut = _model.Output;


            InitializeComponent();
            if (!IsHandleCreated)
            {
                CreateHandle();
            }

            InitTexts();
            InitControls();
            BindData();

            // These handlers may be raised after the form closes. Removing them on Disposed stops
            // the controller from calling into a disposed form. It also stops the controller's
            // event list from holding the form alive.
            _controller.DataReceive += _controller_DataReceive;
            _controller.DataSend += _controller_DataSend;
            _controller.Error += _controller_Error;
            Disposed += (sender, e) =>
                            {
                                _controller.DataReceive -= _controller_DataReceive;
                                _controller.DataSend -= _controller_DataSend;
                                _controller.Error -= _controller_Error;
                            };
        }
 

        #region Private methods

        private void InitTexts()
        {
            // The form itself is localized with a null prefix. Its title comes from the key
            // "MainForm.Text", built from the form's Name.
            Localization.LocalizeText(null, this);

            Text = Localization.Get(string.Format("{0}.Text", Name));

            Localization.LocalizeText(Name, tsmiData, tsmiCompleteManual12, tsmiCompleteManual13, tsmiHelp, tsmiAbout, tsmiEnd, tsmiChangeDevice,
                lbInfo, btnService, btnUser);


            // Clears the placeholder texts set in the designer. UpdateProgramSystem,
            // UpdateSavingStatus and UpdateZalozniKotelInfo fill these labels in later.
            lbProgramSystem.Text = "";
            lbSavingUser.Text = "";
            lbSavingService.Text = "";
            lbZalozniKotelInfo.Text = "";

            // Online, the status bar shows the connected port. In offline mode no port is shown.
            if (!Settings.Default.Offline)
            {
                SetStatusMessage(Localization.Get("DeviceConnected", _controller.Device.DevicePort));
            }
            else
            {
                SetStatusMessage(Localization.Get("OfflineMode"));
            }
        }

        /// <summary>
        /// In debug mode every text box gets its raw parameter name as a tooltip. Otherwise
        /// localized hints are used. _tbTTL and the four user boxes get their hints later, in
        /// UpdateServiceControls and UpdateUserControls, because those hints include min/max ranges
        /// from the model.
        /// </summary>
        private void InitControls()
        {
            _lbDOBN = CreateLabel("DOBN");
            _lbTTL = CreateLabel("TTL");
            _lbNPD = CreateLabel("NPD");
            _lbNPL = CreateLabel("NPL");
            _lbNPVP = CreateLabel("NPVP");
            _lbNTC = CreateLabel("NTC");
            _lbCASN = CreateLabel("CASN");

            _tbDOBN = CommonUtils.CreateTextBox("DOBN");
            _tbTTL = CommonUtils.CreateTextBox("TTL");
            _tbNPD = CommonUtils.CreateTextBox("NPD");
            _tbNPL = CommonUtils.CreateTextBox("NPL");
            _tbNPVP = CommonUtils.CreateTextBox("NPVP");
            _tbNTC = CommonUtils.CreateTextBox("NTC");
            _tbCASN = CommonUtils.CreateTextBox("CASN");

            if (Settings.Default.Debug)
            {
                ttHints.SetToolTip(_tbDOBN, "DOBN");
                ttHints.SetToolTip(_tbTTL, "TTL");
                ttHints.SetToolTip(_tbNPD, "NPD");
                ttHints.SetToolTip(_tbNPL, "NPL");
                ttHints.SetToolTip(_tbNPVP, "NPVP");
                ttHints.SetToolTip(_tbNTC, "NTC");
                ttHints.SetToolTip(_tbCASN, "CASN");

            }
            else
            {
                // _tbTTL is left out here on purpose. Its hint is set with a value range whenever
                // the service table is rebuilt.
                Localization.LocalizeHint(ttHints, Name, _tbDOBN, _tbNPD, _tbNPL, _tbNPVP, _tbNTC, _tbCASN);
            }

            _lbTMIN = CreateLabel("TMIN");
            _lbTMAX = CreateLabel("TMAX");
            _lbKMAX = CreateLabel("KMAX");
            _lbTVC = CreateLabel("TVC");

            _tbTMIN = CommonUtils.CreateTextBox("TMIN");
            _tbTMAX = CommonUtils.CreateTextBox("TMAX");
            _tbKMAX = CommonUtils.CreateTextBox("KMAX");
            _tbTVC = CommonUtils.CreateTextBox("TVC");

            _pbTMIN = CommonUtils.CreatePictureBox("TMIN");
            _pbTMAX = CommonUtils.CreatePictureBox("TMAX");
            _pbKMAX = CommonUtils.CreatePictureBox("KMAX");
            _pbTVC = CommonUtils.CreatePictureBox("TVC");

            if (Settings.Default.Debug)
            {
                ttHints.SetToolTip(_tbTMIN, "TMIN");
                ttHints.SetToolTip(_tbTMAX, "TMAX");
                ttHints.SetToolTip(_tbKMAX, "KMAX");
                ttHints.SetToolTip(_tbTVC, "TVC");
            }

            _lbP_LETO = CreateLabel("P_LETO");
            _lbPT = CreateLabel("PT");
            _lbTUV = CreateLabel("TUV");
            _lbTAS = CreateLabel("TAS");
            _lbTTS = CreateLabel("TTS");
            _lbTKS = CreateLabel("TKS");
            _lbTVS = CreateLabel("TVS");
            _lbTTC = CreateLabel("TTC");
            _lbTVP = CreateLabel("TVP");
            _lbRe3 = CreateLabel("Re3");
            _lbDOB = CreateLabel("DOB");
            _lbRe1 = CreateLabel("Re1");
            _lbRe2 = CreateLabel("Re2");
            _lbSERVO = CreateLabel("SERVO");


            _tbP_LETO = CommonUtils.CreateTextBox("P_LETO");
            _tbPT = CommonUtils.CreateTextBox("PT");
            _tbTUV = CommonUtils.CreateTextBox("TUV");
            _tbTAS = CommonUtils.CreateTextBox("TAS");
            _tbTTS = CommonUtils.CreateTextBox("TTS");
            // TTS, TKS, TVS, TTC and TVP get fixed background colours that nothing else in this
            // form changes. UpdateInfoControls recolours only PT, TUV, P_LETO and Re1 to Re3.
            _tbTTS.BackColor = Color.FromArgb(255, 210, 76);
            _tbTKS = CommonUtils.CreateTextBox("TKS");
            _tbTKS.BackColor = Color.FromArgb(235, 129, 135);
            _tbTVS = CommonUtils.CreateTextBox("TVS");
            _tbTVS.BackColor = Color.FromArgb(148, 164, 246);
            _tbTTC = CommonUtils.CreateTextBox("TTC");
            _tbTTC.BackColor = Color.FromArgb(243, 231, 149);
            _tbTVP = CommonUtils.CreateTextBox("TVP");
            _tbTVP.BackColor = Color.FromArgb(152, 218, 230);
            _tbRe3 = CommonUtils.CreateTextBox("Re3");
            _tbDOB = CommonUtils.CreateTextBox("DOB");
            _tbRe1 = CommonUtils.CreateTextBox("Re1");
            _tbRe2 = CommonUtils.CreateTextBox("Re2");
            _tbSERVO = CommonUtils.CreateTextBox("SERVO");
            

            if (Settings.Default.Debug)
            {
                ttHints.SetToolTip(_tbP_LETO, "P_LETO");
                ttHints.SetToolTip(_tbPT, "PT");
                ttHints.SetToolTip(_tbTUV, "TUV");
                ttHints.SetToolTip(_tbTAS, "TAS");
                ttHints.SetToolTip(_tbTTS, "TTS");
                ttHints.SetToolTip(_tbTKS, "TKS");
                ttHints.SetToolTip(_tbTVS, "TVS");
                ttHints.SetToolTip(_tbTTC, "TTC");
                ttHints.SetToolTip(_tbTVP, "TVP");
                ttHints.SetToolTip(_tbRe3, "Re3");
                ttHints.SetToolTip(_tbDOB, "DOB");
                ttHints.SetToolTip(_tbRe1, "Re1");
                ttHints.SetToolTip(_tbRe2, "Re2");
                ttHints.SetToolTip(_tbSERVO, "SERVO");
            }

            // Hidden until UpdateZalozniKotelInfo finds a matching NPL1 and system.
            lbZalozniKotelInfo.Visible = false;

            // Both buttons stay disabled until UpdateControls sees that the program and system are
            // set and the app is not offline.
            btnUser.Enabled = false;
            btnService.Enabled = false;

            // Introductory document shown until a program and system are known.
            SetPdfDocument(@"Doc\Uvod.pdf");
        }

        /// <summary>
        /// Label keys are scoped by the form name, so lookups use the "MainForm" prefix.
        /// </summary>
        private Label CreateLabel(string name)
        {
            return CommonUtils.CreateLabel(Name, name);
        }

        /// <summary>
        /// Mostly binds to derived model properties (the _trans, _TEXT, _sig and _text variants)
        /// rather than raw values. _tbSERVO is deliberately not bound, because UpdateServoState
        /// writes its text and colour directly.
        /// </summary>
        private void BindData()
        {
            var input = _controller.Model.Input;

            _tbDOBN.BindText(input, p => p.DOBN_trans);

            _tbCASN.BindText(input, p => p.CASN_trans);
            // CASN is the only box whose background colour also follows the model.
            _tbCASN.BindBackColor(input, p => p.CASN_BackColor);

            _tbNPL.BindText(input, p => p.NPL_trans);
            _tbNPD.BindText(input, p => p.NPD_trans);
            _tbNPVP.BindText(input, p => p.NPVP_trans);

            _tbNTC.BindText(input, p => p.NTC);

            _tbTTL.BindText(input, p => p.TTL);

            _tbTMIN.BindText(input, p => p.TMIN);
            _tbTMAX.BindText(input, p => p.TMAX);
            _tbKMAX.BindText(input, p => p.KMAX);
            _tbTVC.BindText(input, p => p.TVC_trans);


            _tbP_LETO.BindText(input, p => p.P_LETO_TEXT);
            _tbPT.BindText(input, p => p.PT_TEXT);
            _tbTUV.BindText(input, p => p.TUV_TEXT);
            _tbTAS.BindText(input, p => p.TAS_sig);
            
            _tbTTS.BindText(input, p => p.TTS);
            _tbTKS.BindText(input, p => p.TKS);
            _tbTVS.BindText(input, p => p.TVS);
            _tbTTC.BindText(input, p => p.TTC);
            _tbTVP.BindText(input, p => p.TVP);
            _tbRe3.BindText(input, p => p.Re3_TEXT);
            _tbDOB.BindText(input, p => p.DOB_text);
            _tbRe1.BindText(input, p => p.Re1_TEXT);
            _tbRe2.BindText(input, p => p.Re2_TEXT);
        }

        /// <summary>
        /// Invoke is synchronous, so the caller waits until the label is updated on the UI thread.
        /// Calls made before the handle exists or after disposal are dropped with no error.
        /// </summary>
        private void SetStatusMessage(string message)
        {
            if (!IsHandleCreated || IsDisposed)
                return;

            var d = new SetStatusDelegate(msg =>
            {
                tsslStatusMessage.Text = message;
            });
            Invoke(d, message);
        }

        /// <summary>
        /// Comparing src first skips a reload when the same file is requested again, which happens
        /// on every update tick. src is set before LoadFile so the next comparison matches. The
        /// viewer then hides its toolbar, fits the page and opens page 1.
        /// </summary>
        private void SetPdfDocument(string fileName)
        {
            if (pdfViewer.src != fileName)
            {
                pdfViewer.BeginInit();
                pdfViewer.src = fileName;
                pdfViewer.LoadFile(fileName);
                pdfViewer.setShowToolbar(false);
                pdfViewer.setView("Fit");
                pdfViewer.setCurrentPage(1);
                pdfViewer.EndInit();
            }
        }

        #endregion

        #region Updates content

        /// <summary>
        /// All work runs inside one Invoke on the UI thread. The helpers read SystemProgramChanged,
        /// so they are called together in the same pass and before the PDF choice below. The PDF is
        /// only reloaded when that flag is set.
        /// </summary>
        private void UpdateControls()
        {

            var updateAction = new Action(() =>
            {
                // A chained assignment: both buttons get the same value.
                btnUser.Enabled =
                btnService.Enabled = _model.IsProgramSystemSet && !Settings.Default.Offline;

                UpdateProgramSystem();
                UpdateSavingStatus();
                UpdateServiceControls();
                UpdateUserControls();
                UpdateInfoControls();


                if (_model.SystemProgramChanged)
                {
                    if (_model.IsProgramSystemSet)
                    {
                        // Systems 8 and 10 each have two diagrams, picked by NPL1. Example: SW1=2,
                        // SW2=8 and NPL1=20 give "Doc\Program2System8_A.pdf". With NPL1=5 the
                        // result is "..._B.pdf". SW1=1 with SW2=3 gives "Doc\Program1System3.pdf"
                        // with no suffix.
                        string sw2Suffix = ((_modelIn.SW2 == 8) || (_modelIn.SW2 == 10)) ? ((_modelIn.NPL1 == 20) ? "_A" : "_B") : "";
                        SetPdfDocument(string.Format(@"Doc\Program{0}System{1}{2}.pdf", _modelIn.SW1, _modelIn.SW2, sw2Suffix));
                    }
                    else
                    {
                        // With no program or system set, a blank document replaces the last
                        // diagram.
                        SetPdfDocument(@"Doc\Clear.pdf");
                    }
                }
            });

            this.Invoke(updateAction);
        }

        /// <summary>
        /// Counter value 2 shows "SavingData" and 1 shows "UpdatingData". At 0 the label is hidden.
        /// Any other value keeps the previous text but leaves the label visible. The method is
        /// called from UpdateControls, which is already on the UI thread, and from the DataSend
        /// handler, so it does its own Invoke.
        /// </summary>
        private void UpdateSavingStatus()
        {
            var updateAction = new Action(() =>
                              {
                                  if (_controller.Model.SavingUserDataCounter == 2)
                                  {
                                      lbSavingUser.Text = Localization.Get("SavingData");
                                  }
                                  else if (_controller.Model.SavingUserDataCounter == 1)
                                  {
                                      lbSavingUser.Text = Localization.Get("UpdatingData");
                                  }
                                  lbSavingUser.Visible = _controller.Model.SavingUserDataCounter != 0 && _model.IsProgramSystemSet;

                                  if (_controller.Model.SavingServiceDataCounter == 2)
                                  {
                                      lbSavingService.Text = Localization.Get("SavingData");
                                  }
                                  else if (_controller.Model.SavingServiceDataCounter == 1)
                                  {
                                      lbSavingService.Text = Localization.Get("UpdatingData");
                                  }
                                  lbSavingService.Visible = _controller.Model.SavingServiceDataCounter != 0 && _model.IsProgramSystemSet;
                              });

            Invoke(updateAction);
        }

        /// <summary>
        /// Runs only when program or system changed. The text is the localized "Program.{value}"
        /// entry, a comma, and the floor or radiator word chosen by XPODLAHA.
        /// </summary>
        private void UpdateProgramSystem()
        {
            if (!_model.SystemProgramChanged)
                return;

            if (!_model.IsProgramSystemSet)
            {
                lbProgramSystem.Text = string.Empty;
            }
            else
            {
                var sb = new StringBuilder();
                sb.Append(Localization.Get(string.Format("Program.{0}", _controller.Model.Program)));
                sb.Append(", ");
                sb.Append(Localization.Get(_controller.Model.XPODLAHA ? "Podlaha" : "Radiator"));
                lbProgramSystem.Text = sb.ToString();
            }
        }

        /// <summary>
        /// The two-column table fills its cells in order. Adding the label then the text box
        /// therefore keeps each pair on one row, in the order of the if blocks. If the program or
        /// system is not set, the early return leaves the table empty and also skips the background
        /// update at the end.
        /// </summary>
        private void UpdateServiceControls()
        {
            var model = _controller.Model;

            if (_model.SystemProgramChanged)
            {
                tlpService.Controls.Clear();

                if (!_model.IsProgramSystemSet)
                    return;

                if (model.XDOBN)
                {
                    tlpService.Controls.Add(_lbDOBN);
                    tlpService.Controls.Add(_tbDOBN);
                    LocalizeDOBN();
                }

                if (model.XTTL)
                {
                    tlpService.Controls.Add(_lbTTL);
                    tlpService.Controls.Add(_tbTTL);
                    LocalizeTTL();

                    if (!Settings.Default.Debug)
                    {
                        // The hint carries the current TTL_min and TTL_max. It is refreshed on
                        // every rebuild, so a range change after a program switch shows up.
                        Localization.LocalizeHint(ttHints, _tbTTL,
                            Name, _tbTTL.Name, model.TTL_min, model.TTL_max);
                    }
                }

                if (model.XNPD)
                {
                    tlpService.Controls.Add(_lbNPD);
                    tlpService.Controls.Add(_tbNPD);
                    LocalizeNPD();
                }

                if (model.XNPL)
                {
                    tlpService.Controls.Add(_lbNPL);
                    tlpService.Controls.Add(_tbNPL);
                }

                if (model.XNPVP)
                {
                    tlpService.Controls.Add(_lbNPVP);
                    tlpService.Controls.Add(_tbNPVP);
                }

                if (model.XNTC)
                {
                    tlpService.Controls.Add(_lbNTC);
                    tlpService.Controls.Add(_tbNTC);
                }

                if (model.XCASN)
                {
                    tlpService.Controls.Add(_lbCASN);
                    tlpService.Controls.Add(_tbCASN);
                }
            }

            // Runs on every update, not only after a rebuild, so the highlight follows P_PRM live.
            tlpService.BackColor = model.Input.P_PRM ? _userServiceBackColor : _inActiveBackColor;
        }

        /// <summary>
        /// Same rebuild pattern as the service table. Each entry adds three controls to fill the
        /// label, picture and text-box columns.
        /// </summary>
        private void UpdateUserControls()
        {
            var model = _controller.Model;

            if (_model.SystemProgramChanged)
            {
                tlpUser.Controls.Clear();

                if (!_model.IsProgramSystemSet)
                    return;

                if (model.XTMIN)
                {
                    tlpUser.Controls.Add(_lbTMIN);
                    tlpUser.Controls.Add(_pbTMIN);
                    tlpUser.Controls.Add(_tbTMIN);
                    LocalizeTMIN();

                    if (!Settings.Default.Debug)
                    {
                        Localization.LocalizeHint(ttHints, _tbTMIN,
                            Name, _tbTMIN.Name, model.TMIN_min, model.TMIN_max);
                    }
                }

                if (model.XTMAX)
                {
                    tlpUser.Controls.Add(_lbTMAX);
                    tlpUser.Controls.Add(_pbTMAX);
                    tlpUser.Controls.Add(_tbTMAX);
                    LocalizeTMAX();
                    if (!Settings.Default.Debug)
                    {
                        Localization.LocalizeHint(ttHints, _tbTMAX,
                            Name, _tbTMAX.Name, model.TMAX_min, model.TMAX_max);
                    }
                }

                if (model.XKMAX)
                {
                    tlpUser.Controls.Add(_lbKMAX);
                    tlpUser.Controls.Add(_pbKMAX);
                    tlpUser.Controls.Add(_tbKMAX);
                    LocalizeKMAX();
                    if (!Settings.Default.Debug)
                    {
                        Localization.LocalizeHint(ttHints, _tbKMAX,
                            Name, _tbKMAX.Name, model.KMAX_min, model.KMAX_max);
                    }
                }

                if (model.XTVC)
                {
                    tlpUser.Controls.Add(_lbTVC);
                    tlpUser.Controls.Add(_pbTVC);
                    tlpUser.Controls.Add(_tbTVC);
                    LocalizeTVC();
                    if (!Settings.Default.Debug)
                    {
                        Localization.LocalizeHint(ttHints, _tbTVC,
                            Name, _tbTVC.Name, model.TVC_min, model.TVC_max);
                    }
                }
            }

            tlpUser.BackColor = model.Input.P_PC ? _userServiceBackColor : _inActiveBackColor;
            // TM swaps the two pictures. With TM true, TMIN shows off and TMAX shows on; with TM
            // false, the reverse.
            _pbTMIN.Image = model.Input.TM ? Resources.TMINoff : Resources.TMINon;
            _pbTMAX.Image = model.Input.TM ? Resources.TMAXon : Resources.TMAXoff;
            // Only the first true flag in this chain decides the pictures. Example: P_BLH and P_KV
            // both true gives HAVblink and VLOCKAoff, because P_BLH is checked first.
            if (model.Input.P_BLH)
            {
                _pbKMAX.Image = Resources.HAVblink;
                _pbTVC.Image = Resources.VLOCKAoff;
            }
            else if (model.Input.P_KH)
            {
                _pbKMAX.Image = Resources.HAVon;
                _pbTVC.Image = Resources.VLOCKAoff;
            }
            else if (model.Input.P_BLV)
            {
                _pbKMAX.Image = Resources.HAVoff;
                _pbTVC.Image = Resources.VLOCKAblink;
            }
            else if (model.Input.P_KV)
            {
                _pbKMAX.Image = Resources.HAVoff;
                _pbTVC.Image = Resources.VLOCKAon;
            }
            else
            {
                _pbKMAX.Image = Resources.HAVoff;
                _pbTVC.Image = Resources.VLOCKAoff;
            }
        }

        /// <summary>
        /// With no program or system set, all three info tables are emptied every time. Otherwise
        /// each table is rebuilt only when needed, and the colours and servo state are refreshed on
        /// every call.
        /// </summary>
        private void UpdateInfoControls()
        {
            var model = _controller.Model;

            if (!_model.IsProgramSystemSet)
            {
                tlpInfo1.Controls.Clear();
                tlpInfo2.Controls.Clear();
                tlpInfo3.Controls.Clear();
            }
            else
            {
                if (_model.SystemProgramChanged)
                {
                    tlpInfo1.Controls.Clear();

                    tlpInfo1.Controls.Add(_lbP_LETO);
                    tlpInfo1.Controls.Add(_tbP_LETO);
                    LocalizeP_LETO();

                    if (model.XPT)
                    {
                        tlpInfo1.Controls.Add(_lbPT);
                        tlpInfo1.Controls.Add(_tbPT);
                        LocalizePT();
                    }

                    tlpInfo1.Controls.Add(_lbTUV);
                    tlpInfo1.Controls.Add(_tbTUV);
                    LocalizeTUV();
                }

                // tlpInfo2 is also rebuilt when XTAS no longer matches whether _tbTAS sits in a
                // table. This lets the TAS row appear or vanish without a program change. Example:
                // XTAS turns true while _tbTAS.Parent is null, so the table is rebuilt with TAS
                // first.
                if (_model.SystemProgramChanged || model.XTAS != (_tbTAS.Parent != null))
                {
                    tlpInfo2.Controls.Clear();
                    if (model.XTAS)
                    {
                        tlpInfo2.Controls.Add(_lbTAS);
                        tlpInfo2.Controls.Add(_tbTAS);
                    }

                    tlpInfo2.Controls.Add(_lbTTC);
                    tlpInfo2.Controls.Add(_tbTTC);

                    tlpInfo2.Controls.Add(_lbTTS);
                    tlpInfo2.Controls.Add(_tbTTS);

                    tlpInfo2.Controls.Add(_lbTKS);
                    tlpInfo2.Controls.Add(_tbTKS);

                    if (model.XTVP)
                    {
                        tlpInfo2.Controls.Add(_lbTVP);
                        tlpInfo2.Controls.Add(_tbTVP);
                    }

                    tlpInfo2.Controls.Add(_lbTVS);
                    tlpInfo2.Controls.Add(_tbTVS);
                }

                if (_model.SystemProgramChanged)
                {
                    tlpInfo3.Controls.Clear();
                    
                    tlpInfo3.Controls.Add(_lbRe3);
                    tlpInfo3.Controls.Add(_tbRe3);
                    LocalizeRe3();

                    if (model.XDOB)
                    {
                        tlpInfo3.Controls.Add(_lbDOB);
                        tlpInfo3.Controls.Add(_tbDOB);
                        LocalizeDOB();
                    }

                    tlpInfo3.Controls.Add(_lbRe1);
                    tlpInfo3.Controls.Add(_tbRe1);
                    LocalizeRe1();

                    tlpInfo3.Controls.Add(_lbRe2);
                    tlpInfo3.Controls.Add(_tbRe2);
                    LocalizeRe2();

                    tlpInfo3.Controls.Add(_lbSERVO);
                    tlpInfo3.Controls.Add(_tbSERVO);
                }

                _tbPT.BackColor = model.Input.PT ? _activeBackColor : _inActiveBackColor;
                _tbTUV.BackColor = model.Input.TUV ? _activeBackColor : _inActiveBackColor;
                // Inverted compared with the others: the summer-mode box is orange when P_LETO is
                // false.
                _tbP_LETO.BackColor = !model.Input.P_LETO ? _activeBackColor : _inActiveBackColor;
                _tbRe1.BackColor = model.Input.Re1 ? _activeBackColor : _inActiveBackColor;
                _tbRe2.BackColor = model.Input.Re2 ? _activeBackColor : _inActiveBackColor;
                _tbRe3.BackColor = model.Input.Re3 ? _activeBackColor : _inActiveBackColor;

                // A short servo move of 1 to 14 in either direction starts a one-shot timer
                // lasting that many seconds. Example: SERVO_sig=-5 gives a 5000 ms interval. The
                // tick then resets the signal to 0. Values of 15 or more, or -15 or less, do not
                // start the timer.
                if (model.Input.SERVO_sig > -15 && model.Input.SERVO_sig < 15 && model.Input.SERVO_sig != 0)
                {
                    tmrServo.Interval = 1000 * Math.Abs(model.Input.SERVO_sig);
                    tmrServo.Start();
                }

                UpdateServoState();

                UpdateZalozniKotelInfo();
            }
        }

        /// <summary>
        /// Mapping: -15 or below means closed and -14 to -1 means closing, both lime. 0 means stop,
        /// with the window colour. Any positive value, including 15 and above, means opening, shown
        /// in red.
        /// </summary>
        private void UpdateServoState()
        {
            sbyte servo_sig = _controller.Model.Input.SERVO_sig;

            if (servo_sig <= -15)
            {
                _tbSERVO.Text = Localization.Get("SERVO_closed");
                _tbSERVO.BackColor = Color.Lime;
            }
            else if (servo_sig <= -1)
            {
                _tbSERVO.Text = Localization.Get("SERVO_closing");
                _tbSERVO.BackColor = Color.Lime;
            }
            else if (servo_sig == 0)
            {
                _tbSERVO.Text = Localization.Get("SERVO_stop");
                _tbSERVO.BackColor = SystemColors.Window;
            }
            else
            {
                _tbSERVO.Text = Localization.Get("SERVO_opening");
                _tbSERVO.BackColor = Color.Red;
            }
        }

        /// <summary>
        /// The note is shown only when NPL1 is 0 or 1 and the system's numeric value is between 5
        /// and 10 inclusive. Its text key depends on NPL1.
        /// </summary>
        private void UpdateZalozniKotelInfo()
        {
            if ((_modelIn.NPL1 == 0 || _modelIn.NPL1 == 1) && ((byte)_model.System >= 5 && (byte)_model.System <= 10))
            {
                lbZalozniKotelInfo.Visible = true;
                // Example: NPL1=1 gives the key "lbZalozniKotelInfo_1", looked up under the
                // "MainForm" prefix.
                Localize(lbZalozniKotelInfo, _modelIn.NPL1.ToString());
            }
            else
            {
                lbZalozniKotelInfo.Visible = false;
                lbZalozniKotelInfo.Text = "";
            }
        }

        #endregion

        #region Localization

        /// <summary>
        /// Builds the key from the label's Name, adding "_" and the key when one is given. A null
        /// key uses the bare label name, which LocalizeTTL relies on outside System9.
        /// </summary>
        private void Localize(Label lbl, string key)
        {
            Localization.LocalizeText(Name, key != null
                ? string.Format("{0}_{1}", lbl.Name, key)
                : lbl.Name, lbl);
        }

        /// <summary>
        /// Starts from "ZalKotel". System1, 2, 4 and 9 give "Kotel". System12 gives "Kotel" only
        /// with PokojovyTermostat. System3 gives "TUV". System13 gives "TopnaSpirala" only with
        /// either room-thermostat program. Every other case keeps "ZalKotel".
        /// </summary>
        private void LocalizeRe1()
        {
            var suffix = "ZalKotel";

            switch (_model.System)
            {
                case SystemEnum.System1:
                case SystemEnum.System2:
                case SystemEnum.System4:
                case SystemEnum.System9:
                    suffix = "Kotel";
                    break;
                case SystemEnum.System12:
                    if (_model.Program == ProgramEnum.PokojovyTermostat)
                    {
                        suffix = "Kotel";
                    }
                    break;
                case SystemEnum.System3:
                    suffix = "TUV";
                    break;
                case SystemEnum.System13:
                    if (_model.Program == ProgramEnum.PokojovyTermostat ||
                        _model.Program == ProgramEnum.PokojovyTermostatHoneywell)
                    {
                        suffix = "TopnaSpirala";
                    }
                    break;
                default:
                    suffix = "ZalKotel";
                    break;
            }
            Localize(_lbRe1, suffix);
        }

        /// <summary>
        /// Checked in order: System9 gives "TO1", and System2 or 3 give "Kotel". System7A/B, 8A/B,
        /// 10 and 11 give "TUV". The room-thermostat cases of systems 12 and 13 give "CTO".
        /// Everything else gives "TUV_Ventil".
        /// </summary>
        private void LocalizeRe2()
        {
            var suffix = "";

            if (_model.System == SystemEnum.System9)
            {
                suffix = "TO1";
            }
            else if (_model.System == SystemEnum.System2 || _model.System == SystemEnum.System3)
            {
                suffix = "Kotel";
            }
            else if (_model.System == SystemEnum.System7A || _model.System == SystemEnum.System7B || 
                _model.System == SystemEnum.System8A || _model.System == SystemEnum.System8B || _model.System == SystemEnum.System10 
                || _model.System == SystemEnum.System11)
            {
                suffix = "TUV";
            }
            else if ((_model.System == SystemEnum.System12 && _model.Program == ProgramEnum.PokojovyTermostat)
                || (_model.System == SystemEnum.System13 && (_model.Program == ProgramEnum.PokojovyTermostat 
                || _model.Program == ProgramEnum.PokojovyTermostatHoneywell)))
            {
                suffix = "CTO";
            }
            else
            {
                suffix = "TUV_Ventil";
            }

            Localize(_lbRe2, suffix);
        }

        /// <summary>
        /// Outside System9, the room-thermostat cases of systems 12 and 13 append " 2" to the
        /// localized text. This happens after Localize, because Localize overwrites the label text.
        /// </summary>
        private void LocalizeRe3()
        {
            if (_model.System == SystemEnum.System9)
            {
                Localize(_lbRe3, "2");
            }
            else
            {
                Localize(_lbRe3, "1");
                if ((_model.System == SystemEnum.System12 && _model.Program == ProgramEnum.PokojovyTermostat)
                    || (_model.System == SystemEnum.System13 && (_model.Program == ProgramEnum.PokojovyTermostat
                    || _model.Program == ProgramEnum.PokojovyTermostatHoneywell)))
                {
                    _lbRe3.Text += " 2";
                }
            }
        }

        /// <summary>
        /// System9 uses the "2" variant of the label. All other systems use "1".
        /// </summary>
        private void LocalizeDOB()
        {
            if (_model.System == SystemEnum.System9)
            {
                Localize(_lbDOB, "2");
            }
            else
            {
                Localize(_lbDOB, "1");
            }
        }

        /// <summary>
        /// System9 uses the "2" variant of the summer-mode label. All other systems use "1".
        /// </summary>
        private void LocalizeP_LETO()
        {
            var suffix = _model.System == SystemEnum.System9 ? "2" : "1";
            Localize(_lbP_LETO, suffix);

        }

        /// <summary>
        /// The program picks the time-switch or thermostat wording. System9 and the room-thermostat
        /// cases then append " 2".
        /// </summary>
        private void LocalizePT()
        {
            var suffix = _model.Program == ProgramEnum.SpinaciHodiny ? "Hodiny" : "Termostat";
            Localize(_lbPT, suffix);

            if (_model.System == SystemEnum.System9 || (_model.System == SystemEnum.System12 
                && _model.Program == ProgramEnum.PokojovyTermostat) || (_model.System == SystemEnum.System13 
                && (_model.Program == ProgramEnum.PokojovyTermostat || _model.Program == ProgramEnum.PokojovyTermostatHoneywell)))
            {
                _lbPT.Text += " 2";
            }
        }

        /// <summary>
        /// In the same cases as LocalizePT, this label reuses the thermostat text from the key
        /// "lbPT_Termostat" and adds " 1". The two inputs then read as thermostat 2 and thermostat
        /// 1. Otherwise it uses its own key.
        /// </summary>
        private void LocalizeTUV()
        {
            if (_model.System == SystemEnum.System9 || (_model.System == SystemEnum.System12 
                && _model.Program == ProgramEnum.PokojovyTermostat) || (_model.System == SystemEnum.System13 
                && (_model.Program == ProgramEnum.PokojovyTermostat || _model.Program == ProgramEnum.PokojovyTermostatHoneywell)))
            {
                Localization.LocalizeText(Name, "lbPT_Termostat", _lbTUV);
                _lbTUV.Text += " 1";
            }
            else
            {
                Localization.LocalizeText(Name, _lbTUV);
            }
        }

        /// <summary>
        /// System4 and 10 give "Vystup". 7A, 8A and 11 give "AKU". 7B and 8B give "AKU2". System12
        /// with PokojovyTermostat gives "MaxTeplotaOkruh". System13 with either thermostat program
        /// gives "AKU3". Everything else gives "Vrat".
        /// </summary>
        private void LocalizeTVC()
        {
            var suffix = "";

            if (_model.System == SystemEnum.System4 || _model.System == SystemEnum.System10)
            {
                suffix = "Vystup";
            }
            else if (_model.System == SystemEnum.System7A || _model.System == SystemEnum.System8A || _model.System == SystemEnum.System11)
            {
                suffix = "AKU";
            }
            else if (_model.System == SystemEnum.System7B || _model.System == SystemEnum.System8B)
            {
                suffix = "AKU2";
            }
            else if (_model.System == SystemEnum.System12 && _model.Program == ProgramEnum.PokojovyTermostat)
            {
                suffix = "MaxTeplotaOkruh";
            }
            else if (_model.System == SystemEnum.System13 && (_model.Program == ProgramEnum.PokojovyTermostat || 
                _model.Program == ProgramEnum.PokojovyTermostatHoneywell))
            {
                suffix = "AKU3";
            }
            else
            {
                suffix = "Vrat";
            }
            Localize(_lbTVC, suffix);
        }

        /// <summary>
        /// Outside the special system/program cases, the wording depends on whether the heating is
        /// floor (XPODLAHA) or radiator.
        /// </summary>
        private void LocalizeTMIN()
        {
            var suffix = "";
            if (_model.System == SystemEnum.System9)
            {
                suffix = "TO2";
            }
            else if (_model.System == SystemEnum.System12 && _model.Program == ProgramEnum.PokojovyTermostat)
            {
                suffix = "TeplotaV";
            }
            else if (_model.System == SystemEnum.System13 && (_model.Program == ProgramEnum.PokojovyTermostat 
                || _model.Program == ProgramEnum.PokojovyTermostatHoneywell))
            {
                suffix = "Zony";
            }
            else
            {
                suffix = _model.XPODLAHA ? "Podlahovka" : "Radiator";
            }

            Localize(_lbTMIN, suffix);
        }

        /// <summary>
        /// Mirrors LocalizeTMIN, except the System12 thermostat case uses "TeplotaK" instead of
        /// "TeplotaV".
        /// </summary>
        private void LocalizeTMAX()
        {
            var suffix = "";
            if (_model.System == SystemEnum.System9)
            {
                suffix = "TO2";
            }
            else if (_model.System == SystemEnum.System12 && _model.Program == ProgramEnum.PokojovyTermostat)
            {
                suffix = "TeplotaK";
            }
            else if (_model.System == SystemEnum.System13 && (_model.Program == ProgramEnum.PokojovyTermostat
                || _model.Program == ProgramEnum.PokojovyTermostatHoneywell))
            {
                suffix = "Zony";
            }
            else
            {
                suffix = _model.XPODLAHA ? "Podlahovka" : "Radiator";
            }

            Localize(_lbTMAX, suffix);
        }

        /// <summary>
        /// System1, 2, 3, 4, 9 and 10 give "Kotel". System5 and 6 give "KotelTuha". All remaining
        /// systems give "Aku".
        /// </summary>
        private void LocalizeKMAX()
        {
            var suffix = "";
            if (_model.System == SystemEnum.System1 || _model.System == SystemEnum.System2 || _model.System == SystemEnum.System3
                || _model.System == SystemEnum.System4 || _model.System == SystemEnum.System9 || _model.System == SystemEnum.System10)
            {
                suffix = "Kotel";
            }
            else if (_model.System == SystemEnum.System5 || _model.System == SystemEnum.System6)
            {
                suffix = "KotelTuha";
            }
            else
            {
                suffix = "Aku";
            }

            Localize(_lbKMAX, suffix);
        }

        /// <summary>
        /// System9 uses the "2" variant. All other systems use "1".
        /// </summary>
        private void LocalizeDOBN()
        {
            if (_model.System == SystemEnum.System9)
            {
                Localize(_lbDOBN, "2");
            }
            else
            {
                Localize(_lbDOBN, "1");
            }
        }

        /// <summary>
        /// Outside System9 the suffix is null, so the key is the bare label name.
        /// </summary>
        private void LocalizeTTL()
        {
            var suffix = _model.System == SystemEnum.System9 ? "2" : null;
            Localize(_lbTTL, suffix);
        }

        /// <summary>
        /// Accumulator-based systems and the room-thermostat cases get the "AKU" wording. All
        /// others get "Kotel".
        /// </summary>
        private void LocalizeNPD()
        {
            var suffix = (_model.System == SystemEnum.System7A || _model.System == SystemEnum.System7B ||
                _model.System == SystemEnum.System8A || _model.System == SystemEnum.System8B || _model.System == SystemEnum.System11 ||
                (_model.System == SystemEnum.System12 && _model.Program == ProgramEnum.PokojovyTermostat) ||
                (_model.System == SystemEnum.System13 && (_model.Program == ProgramEnum.PokojovyTermostat ||
                _model.Program == ProgramEnum.PokojovyTermostatHoneywell)))
                ? "AKU"
                : "Kotel";
            Localize(_lbNPD, suffix);
        }

        #endregion

        #region Event handling

        /// <summary>
        /// UpdateControls marshals through Invoke, so this handler works on whichever thread raises
        /// the event.
        /// </summary>
        private void _controller_DataReceive()
        {

            // Controller events can arrive before the handle exists or after the form is disposed;
            // these guards skip work then.
            if (!IsHandleCreated || IsDisposed)
                return;

            UpdateControls();
        }

        /// <summary>
        /// Only the saving labels change when data is sent. The rest of the display waits for the
        /// next receive.
        /// </summary>
        private void _controller_DataSend()
        {
            if (!IsHandleCreated || IsDisposed)
                return;

            UpdateSavingStatus();
        }

        /// <summary>
        /// Refreshes the display first, so it shows whatever state the model holds after the
        /// failure, then puts the error text in the status bar.
        /// </summary>
        private void _controller_Error(CalletorDeviceControllerErrorEventArgs e)
        {
            if (!IsHandleCreated || IsDisposed)
                return;

            UpdateControls();
            SetStatusMessage(e.ErrorMessage);
        }

        #endregion

        #region Main menu handling

        /// <summary>
        /// Opens the manual through ProgramUtils instead of the embedded viewer. The path is
        /// relative.
        /// </summary>
        private void tsmiCompleteManual12_Click(object sender, EventArgs e)
        {
            ProgramUtils.OpenFile(@"Doc\Kompletní návod verze 12.pdf");

        }

        private void tsmiCompleteManual13_Click(object sender, EventArgs e)
        {
            ProgramUtils.OpenFile(@"Doc\Kompletní návod verze 13.pdf");
        }


        void tsmiHelp_Click(object sender, EventArgs e)
        {
            ProgramUtils.OpenFile(@"Doc\Návod AlmeVo.pdf");
        }

        private void tsmiAbout_Click(object sender, EventArgs e)
        {
            using (var aboutForm = new AboutForm())
            {
                aboutForm.ShowDialog();
            }
        }

        /// <summary>
        /// The port is read before the dialog so it can be compared afterwards. The controller is
        /// fixed when this form is built, so a changed port only takes effect after
        /// Application.Restart. Cancelling the dialog, or confirming it with the same port, changes
        /// nothing.
        /// </summary>
        private void tsmiChangeDevice_Click(object sender, EventArgs e)
        {
            var serialPort = RegistryConfiguration.DefaultSerialPort;
            using (var deviceForm = new DeviceForm())
            {
                if (deviceForm.ShowDialog() == DialogResult.OK)
                {
                    if (serialPort != RegistryConfiguration.DefaultSerialPort)
                    {
                        Application.Restart();
                    }
                }
            }
        }
        private void tsmiEnd_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        #endregion

        /// <summary>
        /// Offline, no data events ever come, so one UpdateControls call draws the layout from the
        /// model as it stands. Online, the 200 ms timer starts reporting how old the received data
        /// is.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            if (Settings.Default.Offline)
            {
                UpdateControls();
            }
            else
            {
                tmrLastDataReceived.Enabled = true;
            }
        }

        /// <summary>
        /// Nothing is shown until the first data arrives. The age is cut to whole seconds; for
        /// example, 3.7 s shows as 3.
        /// </summary>
        private void tmrLastDataReceived_Tick(object sender, EventArgs e)
        {
            if (_controller.Model.LastDataReceived.HasValue)
            {
                var span = (DateTime.Now - _controller.Model.LastDataReceived.Value);
                SetStatusMessage(Localization.Get("LastDataRead", (int)span.TotalSeconds));
            }
        }

        /// <summary>
        /// Stopping first makes the timer one-shot. The model's SERVO_sig is reset to 0 so the next
        /// UpdateServoState, here or in a later update, shows stop.
        /// </summary>
        private void tmrServo_Tick(object sender, EventArgs e)
        {
            tmrServo.Stop();
            _controller.Model.Input.SERVO_sig = 0;
            UpdateServoState();


        }

        /// <summary>
        /// Data is saved only when the dialog returns OK. Setting P_PRM1 and a counter of 2 makes
        /// the saving label show "SavingData" at once. The dialog is disposed whatever the result.
        /// </summary>
        private void btnService_Click(object sender, EventArgs e)
        {
            var form = new ServiceSettingsForm(_controller);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                form.SaveData();
                _controller.Model.Output.P_PRM1 = true;
                _controller.Model.SavingServiceDataCounter = 2;
                UpdateSavingStatus();
            }
            form.Dispose();
        }

        /// <summary>
        /// The current user label captions are passed so the dialog shows the same system-specific
        /// wording. They must already be localized, which happens when the user table is built.
        /// </summary>
        private void btnUser_Click(object sender, EventArgs e)
        {
            var form = new UserSettingsForm(_controller, _lbTMIN.Text, _lbTMAX.Text, _lbKMAX.Text, _lbTVC.Text);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                form.SaveData();
                _controller.Model.Output.P_PRM2 = true;
                _controller.Model.SavingUserDataCounter = 2;
                UpdateSavingStatus();
            }
            form.Dispose();
        }

        /// <summary>
        /// Releases the ActiveX PDF viewer as soon as the form closes and clears the field.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            pdfViewer.Dispose();
            pdfViewer = null;
        }


    }
}
