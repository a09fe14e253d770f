/*
 * Builds a soft panel with one key per enumMode value, CARR1 and CARR3780, bound as a one-of-N
 * group to the "Mode" enum parameter. InitializeComponent creates the keys and BindData then
 * groups them, so the constructor must keep that order. Both keys are created with UserEnabled
 * false. Either key press returns to the parent panel.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using System;
using System.ComponentModel;
using System.Resources;
namespace Agilent.SA.DTMB
{
	internal class DTMBModePanelInfo : SoftPanelInfo
	{
        protected IOneOfNSelectionSoftKeyInfo m_1Carr;

		protected IOneOfNSelectionSoftKeyInfo m_3780Carr;


		public DTMBModePanelInfo(IDataDictionary data)
            : base(data)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			BindData();
		}

        
        /// <summary>
        /// The 3780-carrier key uses the Striped style and carries supplemental text, while the
        /// single-carrier key is a plain label.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager res_mgr = new ResourceManager(typeof(DTMBModePanelInfo));
            HelpContext = 30856;
			// Create Instances of all IDataMngrSKeyInfo SoftKeys
            m_1Carr = SoftKeyInfoFactory.CreateInstance(m_1Carr);
            m_3780Carr = SoftKeyInfoFactory.CreateInstance(m_3780Carr);

			// 
			// m_1Carr
			// 
			this.m_1Carr.ButtonStyle = ImmediateActionStyle.Label;
			this.m_1Carr.LabelText1 = res_mgr.GetString("Carrier1LabelText1");
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_1Carr)).Name = "1 Carrier";
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_1Carr)).UserEnabled = false;
			((Agilent.SA.Application.IOneOfNSelectionInfo)(this.m_1Carr)).ButtonData = Agilent.SA.Measurements.DTMBModeParamStateFactory.enumMode.CARR1;
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_1Carr)).Click = new System.EventHandler(this.Carr1_Clicked);
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_1Carr)).Position = 0;
			// 
			// m_3780Carr
			// 
            this.m_3780Carr.ButtonStyle = ImmediateActionStyle.Striped;
			this.m_3780Carr.LabelText1 = res_mgr.GetString("Carrier3780LabelText1");            
            this.m_3780Carr.SupplementalText = res_mgr.GetString("Carrier3780SupplementalText");
            ((Agilent.SA.Application.ISoftKeyInfo)(this.m_3780Carr)).Name = "3780 Carrier";
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_3780Carr)).UserEnabled = false;
			((Agilent.SA.Application.IOneOfNSelectionInfo)(this.m_3780Carr)).ButtonData = Agilent.SA.Measurements.DTMBModeParamStateFactory.enumMode.CARR3780;
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_3780Carr)).Click = new System.EventHandler(this.Carr3780_Clicked);
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_3780Carr)).Position = 1;
			// 
			// Add all IDataMngrSKeyInfo SoftKeys to the Panel
			//
			this.Add(m_1Carr);
			this.Add(m_3780Carr);

			// 
			// panel base information
			// 
			this.Title = res_mgr.GetString("Title");
            this.Name = "Mode";
        }

		private void BindData()
		{
            OneOfNInfoList infoList = new OneOfNInfoList(m_1Carr,
                                                               m_3780Carr);

            infoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Mode");
            this.OneOfNInfoListCollection.Add(infoList);
		}
		
        public IOneOfNSelectionSoftKeyInfo Carrier1Button 
        {
			get { return m_1Carr; }
		}
        public IOneOfNSelectionSoftKeyInfo Carrier3780Button 
        {
			get { return m_3780Carr; }
		}

        #region Event handlers

        /// <summary>
        /// SCR 00054. On SoftKey press, leave the button and go to parent panel.
        /// </summary>
        void Carr1_Clicked(object sender, System.EventArgs e)
        {
            Previous();
        }

        /// <summary>
        /// SCR 00054. On SoftKey press, leave the button and go to parent panel.
        /// </summary>
        void Carr3780_Clicked(object sender, System.EventArgs e)
        {
            Previous();
        }

        #endregion
    }
}
