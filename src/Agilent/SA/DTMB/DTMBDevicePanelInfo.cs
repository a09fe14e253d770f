/*
 * Builds a two-key soft panel for picking either Transmitter or Exciter as the "Device Type" enum
 * parameter. The constructor first creates and sets up both keys, then groups them in a one-of-N
 * list bound to that parameter. Each key's ButtonData pairs it with its enumDeviceType value.
 * Pressing either key returns to the parent panel.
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
	internal class DTMBDevicePanelInfo : SoftPanelInfo
	{

		protected IOneOfNSelectionSoftKeyInfo _transmitterKeyInfo;

		protected IOneOfNSelectionSoftKeyInfo _exciterKeyInfo;
		

        public DTMBDevicePanelInfo(IDataDictionary data)
            : base(data)
        {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // BindData must come after InitializeComponent, because the one-of-N list is built
            // from the key fields that InitializeComponent assigns.
            BindData();
		}

		/// <summary>
		/// Each setting is made through a cast to the interface that declares it; Position 0 and 1
		/// give the two keys their slots on the panel.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager res_mgr = new ResourceManager(typeof(DTMBDevicePanelInfo));
            HelpContext = 30853;
			_transmitterKeyInfo = SoftKeyInfoFactory.CreateInstance(_transmitterKeyInfo);
			_exciterKeyInfo = SoftKeyInfoFactory.CreateInstance(_exciterKeyInfo);

			// 
			// _transmitterKeyInfo
			// 
			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)(_transmitterKeyInfo)).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Label;
			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)(_transmitterKeyInfo)).LabelText1 = res_mgr.GetString("_transmitterKeyInfo_LabelText1");
			((Agilent.SA.Application.ISoftKeyInfo)(_transmitterKeyInfo)).Name = "_transmitterKeyInfo";

			((Agilent.SA.Application.ISoftKeyInfo)(_transmitterKeyInfo)).UserEnabled = false;
			((Agilent.SA.Application.IOneOfNSelectionInfo)(_transmitterKeyInfo)).ButtonData = Agilent.SA.Measurements.DTMBModeParamStateFactory.enumDeviceType.Transmitter;
			((Agilent.SA.Application.ISoftKeyInfo)(_transmitterKeyInfo)).Click = new System.EventHandler(TransmitterKeyInfo_Clicked);
			((Agilent.SA.Application.ISoftKeyInfo)(_transmitterKeyInfo)).Position = 0;
			// 
			// _exciterKeyInfo
			// 
			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)(_exciterKeyInfo)).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Label;
			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)(_exciterKeyInfo)).LabelText1 = res_mgr.GetString("_exciterKeyInfo_LabelText1");
			((Agilent.SA.Application.ISoftKeyInfo)(_exciterKeyInfo)).Name = "_exciterKeyInfo";
			((Agilent.SA.Application.ISoftKeyInfo)(_exciterKeyInfo)).UserEnabled = false;
			((Agilent.SA.Application.IOneOfNSelectionInfo)(_exciterKeyInfo)).ButtonData = Agilent.SA.Measurements.DTMBModeParamStateFactory.enumDeviceType.Exciter;
			((Agilent.SA.Application.ISoftKeyInfo)(_exciterKeyInfo)).Click = new System.EventHandler(ExciterKeyInfo_Clicked);
			((Agilent.SA.Application.ISoftKeyInfo)(_exciterKeyInfo)).Position = 1;
			// 
			// Add all IDataMngrSKeyInfo SoftKeys to the Panel
			//
			this.Add(_transmitterKeyInfo);
			this.Add(_exciterKeyInfo);
			// 
			// panel base information
			// 
			this.Title = res_mgr.GetString("Title");
            this.Name = "Device Type";
            this.ActiveContext = new EventHandler(OnActiveContext);

		}


		private void BindData()
		{
            OneOfNInfoList infoList = new OneOfNInfoList(_transmitterKeyInfo, _exciterKeyInfo);

            infoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Device Type");
            this.OneOfNInfoListCollection.Add(infoList);
		}
		
		public IOneOfNSelectionSoftKeyInfo TransmitterButton 
		{
			get { return _transmitterKeyInfo; }
		}
		public IOneOfNSelectionSoftKeyInfo ExciterButton 
		{
			get { return _exciterKeyInfo; }
		}

        void OnActiveContext(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// SCR 00054. On SoftKey press, leave the button and go to parent panel.
        /// </summary>
        void TransmitterKeyInfo_Clicked(object sender, System.EventArgs e)
        {
            Previous();
        }

        /// <summary>
        /// SCR 00054. On SoftKey press, leave the button and go to parent panel.
        /// </summary>
        void ExciterKeyInfo_Clicked(object sender, System.EventArgs e)
        {
            Previous();
        }

    }
}
