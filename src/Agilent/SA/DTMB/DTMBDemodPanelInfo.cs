/*
 * Builds the DTMB demodulation soft-key panel. The constructor stores the data dictionary and
 * configures four keys bound to dictionary parameters: three open sub-panels and one is an On/Off
 * rotary key. When the panel becomes active, OnActiveContext disables the pilot key if Mode is
 * CARR3780.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using System;
using System.Resources;
namespace Agilent.SA.DTMB
{
	internal class DTMBDemodPanelInfo : SoftPanelInfo
	{
        /// <summary>
        /// Kept so OnActiveContext can read the current Mode on each activation.
        /// </summary>
        private IDataDictionary m_data;

		protected IOneOfNBranchSoftKeyInfo m_HeaderType;
        protected IOneOfNBranchSoftKeyInfo m_ModType;

        // Mode
        protected IOneOfNBranchSoftKeyInfo m_Mode;

        // PilotInsertion Flag
        protected IRotarySoftKeyInfo m_PilotInsertionFlag;

		public DTMBDemodPanelInfo(IDataDictionary data)
            : base(data)
		{
            m_data = data;
            InitializeComponent();
		}

        
        /// <summary>
        /// Each key is created by the factory before its properties are set. Mode is added third
        /// but given Position 1.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager res_mgr = new ResourceManager(typeof(DTMBDemodPanelInfo));
            HelpContext = 30854;

			// Create Instances of all IDataMngrSKeyInfo SoftKeys
            m_HeaderType = SoftKeyInfoFactory.CreateInstance(m_HeaderType);
            m_ModType = SoftKeyInfoFactory.CreateInstance(m_ModType);
            m_Mode = SoftKeyInfoFactory.CreateInstance(m_Mode);
            m_PilotInsertionFlag = SoftKeyInfoFactory.CreateInstance(m_PilotInsertionFlag);

			// 
			// m_HeaderType
			// 
			this.m_HeaderType.ButtonStyle = OneOfNBranchStyle.Label;
			this.m_HeaderType.LabelText1 = res_mgr.GetString("HeaderTypeLabelText1");
			((Agilent.SA.Application.IBranchInfo)(this.m_HeaderType)).BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.DTMB.DTMBHeaderTypePanelInfo));
			this.m_HeaderType.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("Header Type");
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_HeaderType)).Position = 0;
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_HeaderType)).HelpContext = 30855;
			// 
			// m_Mode
			// 
			this.m_Mode.ButtonStyle = OneOfNBranchStyle.Label;
			this.m_Mode.LabelText1 = res_mgr.GetString("ModeLabelText1");
			((Agilent.SA.Application.IBranchInfo)(this.m_Mode)).BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.DTMB.DTMBModePanelInfo));
			this.m_Mode.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("Mode");
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_Mode)).Position = 1;
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_Mode)).HelpContext = 30856;
			// 
			// m_ModType
			// 
			this.m_ModType.ButtonStyle = OneOfNBranchStyle.Combo;
			this.m_ModType.LabelText1 = res_mgr.GetString("ModTypeLabelText1");
			this.m_ModType.LabelText2 = res_mgr.GetString("ModTypeLabelText2");
			((Agilent.SA.Application.IBranchInfo)(this.m_ModType)).BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.DTMB.DTMBModTypePanelInfo));
            this.m_ModType.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("ModType");
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_ModType)).Position = 2;
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_ModType)).HelpContext = 30857;
			// 
			// m_PilotInsertionFlag
			// 
            this.m_PilotInsertionFlag.ButtonStyle = RotaryStyle.Label;
            this.m_PilotInsertionFlag.LabelText1 = res_mgr.GetString("PilotInsertionFlagLabelText1");
            this.m_PilotInsertionFlag.AddElement("On", true);
            this.m_PilotInsertionFlag.AddElement("Off", false);
            ((Agilent.SA.Application.ISoftKeyInfo)(this.m_PilotInsertionFlag)).UserEnabled = true;
            ((Agilent.SA.Application.ISoftKeyInfo)(this.m_PilotInsertionFlag)).Enabled = true;
            this.m_PilotInsertionFlag.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PilotInsertionFlag");
            ((Agilent.SA.Application.ISoftKeyInfo)(this.m_PilotInsertionFlag)).Position = 3;
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_PilotInsertionFlag)).HelpContext = 30858;

			// 
			// Add all IDataMngrSKeyInfo SoftKeys to the Panel
			//
			this.Add(m_HeaderType);
			this.Add(m_ModType);
            this.Add(m_Mode);
            this.Add(m_PilotInsertionFlag);

			// 
			// panel base information
			// 
			this.Title = res_mgr.GetString("Title");
            this.Name = "Demod";
            this.ActiveContext = new EventHandler(OnActiveContext);
        }

        public IOneOfNBranchSoftKeyInfo HeaderTypeButton
        {
			get { return m_HeaderType; }
		}
        public IOneOfNBranchSoftKeyInfo ModeButton 
        {
			get { return m_Mode; }
		}
        public IOneOfNBranchSoftKeyInfo ModTypeButton
        {
			get { return m_ModType; }
		}
        public IRotarySoftKeyInfo PilotInsertionButton
        {
            get { return m_PilotInsertionFlag; }
        }

        /// <summary>
        /// Registered as ActiveContext, so the pilot key's enabled state is recomputed from Mode
        /// whenever the panel activates.
        /// </summary>
        void OnActiveContext(object sender, EventArgs e)
        {
            if (m_data.SafeGet<IEnumParameter>("Mode").Value.Equals(DTMBModeParamStateFactory.enumMode.CARR3780))
            {
                m_PilotInsertionFlag.Enabled = false;
            }
            else
            {
                m_PilotInsertionFlag.Enabled = true;
            }

        }
    }
}
