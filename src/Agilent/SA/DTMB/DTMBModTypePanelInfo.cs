using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using System.Resources;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.DTMB
{   
	/// <summary>
	/// This Class implements the Modulation Type panel for required Soft Keys information in a whole.
	/// </summary>
	internal class DTMBModTypePanelInfo : SoftPanelInfo
	{
        protected IOneOfNSelectionSoftKeyInfo m_QAM4NR;
        protected IOneOfNSelectionSoftKeyInfo m_QAM4;
        protected IOneOfNSelectionSoftKeyInfo m_QAM16;
        protected IOneOfNSelectionSoftKeyInfo m_QAM32;
        protected IOneOfNSelectionSoftKeyInfo m_QAM64;

                /// <summary>
                /// This constructor takes the IDataDictionary containing the IParameters that the Modulation Type panel will use
                /// </summary>
                /// <param name="data">The IDataDictionary object containing the IParameters the panel will use</param>

		public DTMBModTypePanelInfo( IDataDictionary data ) : base(data)
		{
			// The soft keys must exist before BindData puts them into the OneOfN list.
			InitializeComponent();
			// Bind data to the combo boxes
			BindData();
		}




		/// <summary>
		/// Positions 0 to 4 follow the order of the list built in BindData. Each key carries its
		/// matching enumModType value as ButtonData and starts with UserEnabled set to false.
		/// </summary>
		private void InitializeComponent()
		{
			// Obtain resource manager for this panel info.
            ResourceManager resmgrThis = new ResourceManager(typeof(DTMBModTypePanelInfo));
            this.HelpContext = 30857;

            // Create soft keys
            m_QAM4NR = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_QAM4NR);
            m_QAM4 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_QAM4);
            m_QAM16 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_QAM16);
            m_QAM32 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_QAM32);
            m_QAM64 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_QAM64);

			// Initialize soft keys
            m_QAM4NR.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.NormalAction;
            m_QAM4NR.LabelText1 = resmgrThis.GetString("QAM4NRLabelText1");
            m_QAM4NR.Name = "4QAMNR";
            m_QAM4NR.UserEnabled = false;
            m_QAM4NR.ButtonData = DTMBModeParamStateFactory.enumModType.ModType4QAMNR;
            m_QAM4NR.Click = new EventHandler(this.QAM4NR_Clicked);
            m_QAM4NR.Position = 0;

            m_QAM4.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.NormalAction;
            m_QAM4.LabelText1 = resmgrThis.GetString("QAM4LabelText1");
            m_QAM4.Name = "4QAM";
            m_QAM4.UserEnabled = false;
            m_QAM4.ButtonData = DTMBModeParamStateFactory.enumModType.ModType4QAM;
            m_QAM4.Click = new EventHandler(this.QAM4_Clicked);
            m_QAM4.Position = 1;

            m_QAM16.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.NormalAction;
            m_QAM16.LabelText1 = resmgrThis.GetString("QAM16LabelText1");
            m_QAM16.Name = "16QAM";
            m_QAM16.UserEnabled = false;
            m_QAM16.ButtonData = DTMBModeParamStateFactory.enumModType.ModType16QAM;
            m_QAM16.Click = new EventHandler(this.QAM16_Clicked);
            m_QAM16.Position = 2;

            m_QAM32.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.NormalAction;
            m_QAM32.LabelText1 = resmgrThis.GetString("QAM32LabelText1");
            m_QAM32.Name = "32QAM";
            m_QAM32.UserEnabled = false;
            m_QAM32.ButtonData = DTMBModeParamStateFactory.enumModType.ModType32QAM;
            m_QAM32.Click = new EventHandler(this.QAM32_Clicked);
            m_QAM32.Position = 3;

            m_QAM64.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.NormalAction;
            m_QAM64.LabelText1 = resmgrThis.GetString("QAM64LabelText1");
            m_QAM64.Name = "64QAM";
            m_QAM64.UserEnabled = false;
            m_QAM64.ButtonData = DTMBModeParamStateFactory.enumModType.ModType64QAM;
            m_QAM64.Click = new EventHandler(this.QAM64_Clicked);
            m_QAM64.Position = 4;
            
			// Add soft keys to panel
			this.Add(m_QAM4NR);
			this.Add(m_QAM4);
			this.Add(m_QAM16);
			this.Add(m_QAM32);
			this.Add(m_QAM64);
		
			// Set panel properties
            this.Title = resmgrThis.GetString("Title");
            this.Name = "Demod Type";

		}    

		/// <summary>
		/// The five keys are bound as one group to the "ModType" enum parameter, in the same order
		/// as their positions.
		/// </summary>
		private void BindData()
		{	
			// Create OneOfNInfoList with the buttons to bind
            Agilent.SA.Application.OneOfNInfoList oneOfNInfoListModType = new OneOfNInfoList(new IOneOfNSelectionInfo[]{m_QAM4NR, m_QAM4, m_QAM16, m_QAM32, m_QAM64});
			// Bind the button list to the modulation type parameter
            oneOfNInfoListModType.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("ModType");
			// Add list to collection
			OneOfNInfoListCollection.Add(oneOfNInfoListModType);
			
		}

		/// <summary>
        /// Returns the SoftKeyInfo for the QAM4NR button
		/// </summary>
        public IOneOfNSelectionSoftKeyInfo QAM4NRButton
		{
			get
			{
				return m_QAM4NR;	
			}
		}

        /// <summary>
        /// Returns the SoftKeyInfo for the QAM4 button
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo QAM4Button
        {
            get
            {
                return m_QAM4;
            }
        } 

        /// <summary>
        /// Returns the SoftKeyInfo for the QAM16 button
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo QAM16Button
        {
            get
            {
                return m_QAM16;
            }
        } 

        /// <summary>
        /// Returns the SoftKeyInfo for the QAM32 button
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo QAM32Button
        {
            get
            {
                return m_QAM32;
            }
        } 

        /// <summary>
        /// Returns the SoftKeyInfo for the QAM64 button
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo QAM64Button
        {
            get
            {
                return m_QAM64;
            }
        } 

        /// <summary>
        /// Each handler only returns to the previous panel; none of them writes ModType.
        /// </summary>
        private void QAM4NR_Clicked(object sender, EventArgs e)
        {
            this.Previous();
        }
        private void QAM4_Clicked(object sender, EventArgs e)
        {
            this.Previous();
        }
        private void QAM16_Clicked(object sender, EventArgs e)
        {
            this.Previous();
        }
        private void QAM32_Clicked(object sender, EventArgs e)
        {
            this.Previous();
        }
        private void QAM64_Clicked(object sender, EventArgs e)
        {
            this.Previous();
        }
	}
    
}
