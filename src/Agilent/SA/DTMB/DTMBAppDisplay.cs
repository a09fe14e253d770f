/*
 * Builds the DTMB application's main display on top of ApplicationView. The full constructor
 * registers export and import panels with the save/recall service, adds one view container per
 * available measurement, and trims the recall soft panel. It then creates the data-source soft
 * panel and hooks panel creation so that the I/O panel's data-source key opens that panel. Help
 * contexts are assigned last because they are set on panels created by the earlier steps. The
 * parameterless constructor only runs designer initialization, so none of these panels exist when
 * it is used.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.SoapService;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Acpr;
using Agilent.SA.Measurements.Ccdf;
using Agilent.SA.Measurements.Sem;
using Agilent.SA.Measurements.MonitorSpectrum;
using Agilent.SA.Measurements.ChannelPower;
using Agilent.SA.Measurements.Waveform;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Keysight.SA.Data.Parameters;

namespace Agilent.SA.DTMB
{
    public class DTMBAppDisplay : ApplicationView
    {
        #region constructor/dispose

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public DTMBAppDisplay()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The call order matters. SetupHelpId dereferences the export, import and data-source
        /// panels, so it must run after AddSaveRecallStuff and InitializeDataSource.
        /// </summary>
        public DTMBAppDisplay(InstrumentStyle theStyle, IApplication theApp)
            : base(theStyle, theApp)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            AddSaveRecallStuff();
            CreateMeasurementDisplay();
            InitializeRecallSoftPanel();
            InitializeDataSource(theApp);
            // OnPanelCreated hands m_dataSourcePanel to the I/O panel's branch key, so the
            // subscription comes after InitializeDataSource has created that panel.
            PanelBase.PanelInfoCreated +=
                new SoftPanelContainer.CreatePanelInfoEventHandler(OnPanelCreated);
            SetupHelpId();
        }

        private DigitalVideoCommonExportPanel m_dvbExportPanel;
        private DigitalVideoCommonImportPanel m_dvbImportPanel;
        /// <summary>
        /// Looks up the save/recall service and casts it to ISaveRecallUI. It then registers a
        /// common export panel and a common import panel under this application's name, so the
        /// save/recall menus show them for this application. The panels are kept in fields so
        /// SetupHelpId can set their help contexts later.
        /// </summary>
        private void AddSaveRecallStuff()
        {
            // Get the Save/Recall UI:
            ISaveRecallUI saveRecallUI = (ISaveRecallUI)InstrumentServiceProvider
                .GetService<ISaveRecallService>();

            // Register our custom controls for the exported and imported files:
            m_dvbExportPanel = new DigitalVideoCommonExportPanel(DataDictionary, Application);
            saveRecallUI.Register(SaveRecallPanelType.Export, _application.Name, m_dvbExportPanel);
            m_dvbImportPanel = new DigitalVideoCommonImportPanel(DataDictionary, Application);
            saveRecallUI.Register(SaveRecallPanelType.Import, _application.Name, m_dvbImportPanel);
            m_dvbImportPanel.ActiveContext += OnImportPanelActiveContext;
        }


        private DataSourcePanel m_dataSourcePanel;
        private void InitializeDataSource(IApplication theApp)
        {
            m_dataSourcePanel = new DataSourcePanel(theApp, DataDictionary);
        }

        /// <summary>
        /// Fetches each supported measurement by its key and adds the matching DTMB view container.
        /// A key the application does not return gives null, and no view is added for it. Only SEM
        /// passes constructor arguments to its container: the measurement, this display and a
        /// measurement mode. The other containers get null.
        /// </summary>
        private void CreateMeasurementDisplay()
        {
            if (Application != null)
            {
                IMeasurement acp = Application.GetMeasurement("ACP");
                if (acp != null)
                {
                    this.AddView(acp, typeof(DTMBAcprViewContainer), null);
                }
                IMeasurement ccdf = Application.GetMeasurement("PST");
                if (ccdf != null)
                {
                    this.AddView(ccdf, typeof(DTMBCcdfViewContainer), null);
                }
                IMeasurement spec = Application.GetMeasurement("SPEC");
                if (spec != null)
                {
                    this.AddView(spec, typeof(DTMBMonitorSpecViewContainer), null);
                }
                IMeasurement sem = Application.GetMeasurement("SEM");
                if (sem != null)
                {
                    this.AddView(sem, typeof(DTMBSemViewContainer), new object[] { sem, this, MeasMode.TDSCDMASem });
                }
                // Initialize the EVM Measurement
                IMeasurement evm = Application.GetMeasurement("EVM");
                if (evm != null)
                {
                    this.AddView(evm,typeof(Agilent.SA.Measurements.DTMBEvmMeasurement.DTMBEvmViewContainer), null);
                }
                // Channel Power:
                IMeasurement chp = Application.GetMeasurement("CHP");
                if (chp != null)
                {
                    this.AddView(chp, typeof(DTMBChpViewContainer), null);
                }
                // Waveform:
                IMeasurement wav = Application.GetMeasurement("WAV");
                if (wav != null)
                {
                    this.AddView(wav, typeof(DTMBWaveformViewContainer), null);
                }

                // Once all views are added, any current view held by the base class becomes the
                // active measurement view. If there is none, nothing is activated.
                if (_currentMeasView != null)
                {
                    ActiveMeasurementView = (IMeasurementViewContainer)_currentMeasView;
                }
            }
        }

        /// <summary>
        /// Opens the mode-setup soft panel by setting the panel context to the DTMB mode-setup
        /// panel info type.
        /// </summary>
        protected override void ProcessModeSetup()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DTMBModeSetupPanelInfo)));
        }

        private void InitializeRecallSoftPanel()
        {
            // There is not trace saving support for this app.  So hide the button that updates
            // the saved traces if they are modified during RECALL.
            RecallPanel rp = PanelBase.AppPanelProvider[typeof(RecallPanel)] as RecallPanel;
            // The 'as' cast yields null when the provider has no RecallPanel, and then the recall
            // buttons are left unchanged.
            if (rp != null)
            {
                rp.TraceUpdateButton.Visible = false;
                rp.StateButton.SupplementalText = "";
            }
        }

        #endregion

        #region Event Handlers


        /// <summary>
        /// Runs for every soft panel that is created. Null arguments and panels other than the I/O
        /// panel are ignored.
        /// </summary>
        private void OnPanelCreated(object sender, PanelInfoCreatedEventArgs ea)
        {
            if (ea == null) return;
            IOPanelInfo info = ea.SoftPanelInfo as IOPanelInfo;
            if (info != null)
            {
                SetupIOPanelInfo(info);
            }
        }

        /// <summary>
        /// Configures the I/O panel's data-source branch key, if the panel defines one. The key's
        /// supplemental text is chosen from the current DataSource parameter, the key is made
        /// visible, and pressing it opens the data-source panel.
        /// </summary>
        private void SetupIOPanelInfo(IOPanelInfo info)
        {
            IBranchSoftKeyInfo sk = info.GetSoftKeyInfo("_dataSourceBtn") as IBranchSoftKeyInfo;
            if (sk != null)
            {
                // Set the supplemental text and show this branch:
                IEnumParameter keyValue = DataDictionary["DataSource"] as IEnumParameter;
                // Only the Inputs value shows "Inputs". Any other DataSource value is labelled
                // "Capture Buffer".
                if (((DataSourceSoapp)keyValue.Value) == DataSourceSoapp.Inputs)
                {
                    sk.SupplementalText = "Inputs";
                }
                else
                {
                    sk.SupplementalText = "Capture Buffer";
                }
                sk.Visible = true;

                // Set the branch context to our softpanel:
                sk.BranchContext = new SoftPanelActivationInfo(m_dataSourcePanel);
            }
        }

        #endregion

        private void OnImportPanelActiveContext(object sender, EventArgs e)
        {

        }

        #region Help Links
        /// <summary>
        /// Assigns fixed help context numbers to the capture-buffer and channel-plan buttons on the
        /// export and import panels, to the export panel's measurement-result help map, and to the
        /// data-source panel and its buttons.
        /// </summary>
        private void SetupHelpId()
        {
            this.m_dvbExportPanel.CaptureBufferBtn.HelpContext = 0x78A5;
            this.m_dvbImportPanel.CaptureBufferBtn.HelpContext = 0x78A3;
            m_dvbExportPanel.MeasResultHelpMapID = 0x78A4;

            this.m_dvbExportPanel.ChanPlanBtn.HelpContext = 0x78A2;
            this.m_dvbImportPanel.ChanPlanBtn.HelpContext = 0x78A1;

            this.m_dataSourcePanel.HelpContext = 0xC17;
            this.m_dataSourcePanel.InputsButton.HelpContext = 0xC18;
            this.m_dataSourcePanel.CaptureBufferButton.HelpContext = 0xC19;
            this.m_dataSourcePanel.CurrentMeasToCaptureBufferButton.HelpContext = 0xC1B;

        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose releases the designer container. The base class is disposed
            // in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // DTMBAppDisplay
            // 
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
