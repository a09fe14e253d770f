/*
 * Builds a three-key soft panel where each key stands for one enumHeaderType value (Header420,
 * Header595 or Header945). The keys are bound as one group to the "Header Type" enum parameter
 * from the data dictionary. The constructor runs InitializeComponent to create and configure the
 * keys, then BindData to group them, so that order must hold. Unlike the device and mode panels,
 * these keys are created with UserEnabled set to true. Pressing any of them goes back to the
 * parent panel.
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
	internal class DTMBHeaderTypePanelInfo : SoftPanelInfo
	{
        protected IOneOfNSelectionSoftKeyInfo m_Header420;

		protected IOneOfNSelectionSoftKeyInfo m_Header595;

		protected IOneOfNSelectionSoftKeyInfo m_Header945;


		public DTMBHeaderTypePanelInfo(IDataDictionary data)
            : base(data)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			BindData();
		}

        
        /// <summary>
        /// CreateInstance is given each still-null field and returns the key object stored back
        /// into it; Positions 0, 1 and 2 fix each key's slot.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager res_mgr = new ResourceManager(typeof(DTMBHeaderTypePanelInfo));
            HelpContext = 30855;
			// Create Instances of all IDataMngrSKeyInfo SoftKeys
            m_Header420 = SoftKeyInfoFactory.CreateInstance(m_Header420);
            m_Header595 = SoftKeyInfoFactory.CreateInstance(m_Header595);
            m_Header945 = SoftKeyInfoFactory.CreateInstance(m_Header945);

			// 
			// m_Header420
			// 
			this.m_Header420.ButtonStyle = ImmediateActionStyle.Label;
			this.m_Header420.LabelText1 = res_mgr.GetString("Header420LabelText1");
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_Header420)).Name = "Header420";
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_Header420)).UserEnabled = true;
			((Agilent.SA.Application.IOneOfNSelectionInfo)(this.m_Header420)).ButtonData = Agilent.SA.Measurements.DTMBModeParamStateFactory.enumHeaderType.Header420;
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_Header420)).Click = new System.EventHandler(this.Header420_Clicked);
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_Header420)).Position = 0;
			// 
			// m_Header595
			// 
			this.m_Header595.ButtonStyle = ImmediateActionStyle.Label;
			this.m_Header595.LabelText1 = res_mgr.GetString("Header595LabelText1");
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_Header595)).Name = "Header595";
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_Header595)).UserEnabled = true;
			((Agilent.SA.Application.IOneOfNSelectionInfo)(this.m_Header595)).ButtonData = Agilent.SA.Measurements.DTMBModeParamStateFactory.enumHeaderType.Header595;
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_Header595)).Click = new System.EventHandler(this.Header595_Clicked);
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_Header595)).Position = 1;
			// 
			// m_Header945
			// 
			this.m_Header945.ButtonStyle = ImmediateActionStyle.Label;
			this.m_Header945.LabelText1 = res_mgr.GetString("Header945LabelText1");
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_Header945)).Name = "Header945";
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_Header945)).UserEnabled = true;
			((Agilent.SA.Application.IOneOfNSelectionInfo)(this.m_Header945)).ButtonData = Agilent.SA.Measurements.DTMBModeParamStateFactory.enumHeaderType.Header945;
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_Header945)).Click = new System.EventHandler(this.Header945_Clicked);
			((Agilent.SA.Application.ISoftKeyInfo)(this.m_Header945)).Position = 2;
			// 
			// Add all IDataMngrSKeyInfo SoftKeys to the Panel
			//
			this.Add(m_Header420);
			this.Add(m_Header595);
			this.Add(m_Header945);

			// 
			// panel base information
			// 
			this.Title = res_mgr.GetString("Title");
            this.Name = "Header Type";
        }

		private void BindData()
		{
            // Grouping the three keys lets the bound parameter pick one of them, matched through
            // the ButtonData set on each key.
            OneOfNInfoList infoList = new OneOfNInfoList(m_Header420,
                                                               m_Header595,
                                                               m_Header945);

            infoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Header Type");
            this.OneOfNInfoListCollection.Add(infoList);
		}
		
        public IOneOfNSelectionSoftKeyInfo Header420Button 
        {
			get { return m_Header420; }
		}
        public IOneOfNSelectionSoftKeyInfo Header595Button 
        {
			get { return m_Header595; }
		}
        public IOneOfNSelectionSoftKeyInfo Header945Button 
        {
			get { return m_Header945; }
		}

        #region Event handlers

        /// <summary>
        /// SCR 00054. On SoftKey press, leave the button and go to parent panel.
        /// </summary>
        void Header420_Clicked(object sender, System.EventArgs e)
        {
            Previous();
        }

        /// <summary>
        /// SCR 00054. On SoftKey press, leave the button and go to parent panel.
        /// </summary>
        void Header595_Clicked(object sender, System.EventArgs e)
        {
            Previous();
        }

        /// <summary>
        /// SCR 00054. On SoftKey press, leave the button and go to parent panel.
        /// </summary>
        void Header945_Clicked(object sender, System.EventArgs e)
        {
            Previous();
        }

        #endregion
    }
}
