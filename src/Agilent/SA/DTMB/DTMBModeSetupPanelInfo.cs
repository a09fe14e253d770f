/*
 * Adds branch keys for radio bandwidth, device type and demodulation to the base mode-setup panel.
 * The first two also show the selected value of their enum parameter. The base InitializeComponent
 * runs first to add the shared keys. Restore Mode Defaults is then hooked to a mode preset.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Keysight.SA.Data;
using System;
using System.Resources;
namespace Agilent.SA.DTMB
{
	public class DTMBModeSetupPanelInfo : ModeSetupPanelBaseInfo
	{
        protected IOneOfNBranchSoftKeyInfo m_RadioBW;

        protected IOneOfNBranchSoftKeyInfo m_DeviceType;

        protected IBranchSoftKeyInfo m_Demod;

		public DTMBModeSetupPanelInfo(IDataDictionary data)
            : base(data)
		{
		}

		protected override void InitializeComponent()
		{
			// Note: ModeSetupPanelBaseInfo will initialize all the *base* softkeys and add them in.

			// Initializes non-base softkeys.
			base.InitializeComponent();
			RestoreModeDefaultsButton.Click += new EventHandler(OnRestoreModeDefaults_Button);

            HelpContext = 30851;
            ResourceManager res_mgr = new ResourceManager(typeof(DTMBModeSetupPanelInfo));
			// Create Instances of all IDataMngrSKeyInfo SoftKeys
            m_RadioBW = SoftKeyInfoFactory.CreateInstance(m_RadioBW);
            m_DeviceType = SoftKeyInfoFactory.CreateInstance(m_DeviceType);
            m_Demod = SoftKeyInfoFactory.CreateInstance(m_Demod);

			// 
			// m_RadioBW
			// 
			this.m_RadioBW.ButtonStyle = OneOfNBranchStyle.Label;
			this.m_RadioBW.LabelText1 = res_mgr.GetString("RadioBWLabelText1");
			((Agilent.SA.Application.IBranchInfo)(this.m_RadioBW)).BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.DTMB.RadioBWPanelInfo));
			this.m_RadioBW.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("Radio BW");
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_RadioBW)).Position = 0;
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_RadioBW)).HelpContext = 30852;

            // 
			// m_DeviceType
			// 
			this.m_DeviceType.ButtonStyle = OneOfNBranchStyle.Label;
			this.m_DeviceType.LabelText1 = res_mgr.GetString("DeviceTypeLabelText1");
			((Agilent.SA.Application.IBranchInfo)(this.m_DeviceType)).BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.DTMB.DTMBDevicePanelInfo));
			this.m_DeviceType.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("Device Type");
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_DeviceType)).Position = 1;
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_DeviceType)).HelpContext = 30853;
			// 
			// m_Demod
			// 
           this.m_Demod.ButtonStyle = BranchStyle.Label;
            this.m_Demod.LabelText1 = res_mgr.GetString("DemodLabelText1");
            ((Agilent.SA.Application.IBranchInfo)(this.m_Demod)).BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.DTMB.DTMBDemodPanelInfo));
            ((Agilent.SA.Application.ISoftKeyInfo)(this.m_Demod)).Position = 3;
            ((Agilent.SA.Application.ISoftKeyInfo)(this.m_Demod)).HelpContext = 30854;

            // 
			// Add all IDataMngrSKeyInfo SoftKeys to the Panel
			//
			this.Add(m_RadioBW);
            this.Add(m_DeviceType);
            this.Add(m_Demod);

            // 
			// panel base information
			// 
			this.Title = res_mgr.GetString("Title");
            this.Name = "Mode Setup";

		}

		#region Properties

        public IBranchSoftKeyInfo DemodMenu
        {
			get { return m_Demod; }
		}


        #endregion

		#region Event Handlers

        private void OnRestoreModeDefaults_Button(object sender, EventArgs e)
        {
            // The preset is skipped while AppHelpProvider.State is set, and also when no
            // IStateManager service is found.
            if (!AppHelpProvider.State)
            {
                IStateManager stateManager =
                    InstrumentServiceProvider.GetService<IStateManager>();
                if (stateManager != null)
                {
                    stateManager.Preset(PresetType.Mode);
                }
            }
        }

		#endregion

	}

}
