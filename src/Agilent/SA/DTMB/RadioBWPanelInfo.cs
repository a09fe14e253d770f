using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using System.Resources;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.DTMB
{   
	/// <summary>
	/// This Class implements the Radio BW panel for required Soft Keys information in a whole.
	/// </summary>
	internal class RadioBWPanelInfo : SoftPanelInfo
	{
        /// <summary>
        /// These are created in InitializeComponent and are null before it runs. BW6Button and
        /// BW8Button return them as they are.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_BW6;
        protected IOneOfNSelectionSoftKeyInfo m_BW8;

                /// <summary>
                /// This constructor takes the IDataDictionary containing the IParameters that the Radio BW panel will use
                /// </summary>
                /// <param name="data">The IDataDictionary object containing the IParameters the panel will use</param>

		public RadioBWPanelInfo( IDataDictionary data ) : base(data)
		{
			// InitializeComponent must run first, because BindData puts m_BW6 and m_BW8 into the
			// Radio BW list and both are still null until InitializeComponent creates them.
			InitializeComponent();
			// Bind data to the combo boxes
			BindData();
		}

        private void InitializeComponent()
		{
			// Obtain resource manager for this panel info.
			ResourceManager resmgrThis = new ResourceManager(typeof(RadioBWPanelInfo));
            this.HelpContext = 30852;
			
			// Create soft keys
			m_BW6 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_BW6);
            m_BW8 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_BW8);

            m_BW6.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.NormalAction;
            m_BW6.LabelText1 = resmgrThis.GetString("BW6MHzLabelText1");
            m_BW6.Name = "6MHz";
            m_BW6.UserEnabled = true;
            m_BW6.ButtonData = DTMBModeParamStateFactory.enumRadioBW.RadioBW6MHz;
            m_BW6.Click = new EventHandler(this.BW6_Clicked);
            m_BW6.Position = 0;

            m_BW8.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.NormalAction;
            m_BW8.LabelText1 = resmgrThis.GetString("BW8MHzLabelText1");
            m_BW8.Name = "8MHz";
            m_BW8.UserEnabled = true;
            m_BW8.ButtonData = DTMBModeParamStateFactory.enumRadioBW.RadioBW8MHz;
            m_BW8.Click = new EventHandler(this.BW8_Clicked);
            m_BW8.Position = 1;

			// Add soft keys to panel
            this.Add(m_BW6);
            this.Add(m_BW8);
		
			// Set panel properties
			this.Title = resmgrThis.GetString("Title");
			this.Name = "Radio BW";

            this.ActiveContext = new EventHandler(OnActiveContext);
		}    

		private void BindData()
		{
            // Create OneOfNInfoList with the bandwidth options to bind to the Radio BW parameter
            Agilent.SA.Application.OneOfNInfoList RadioBWList = new Agilent.SA.Application.OneOfNInfoList(new IOneOfNSelectionInfo[] { m_BW6, m_BW8 });

            // Bind the button list to the Radio BW parameter
            RadioBWList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Radio BW");

            // Add lists to collection
            this.OneOfNInfoListCollection.Add(RadioBWList);			
		}

        /// <summary>
        /// Returns the SoftKeyInfo for the BW6 button
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo BW6Button
        {
            get
            {
                return m_BW6;
            }
        }

        /// <summary>
        /// Returns the SoftKeyInfo for the BW8 button
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo BW8Button
        {
            get
            {
                return m_BW8;
            }
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Neither click handler writes Radio BW itself; each one only goes back to the previous
        /// panel.
        /// </summary>
        private void BW6_Clicked(object sender, EventArgs e)
        {
            this.Previous();
        }
        private void BW8_Clicked(object sender, EventArgs e)
        {
            this.Previous();
        }
	}
    
}
