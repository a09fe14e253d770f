using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Applications;
using Agilent.SA.Measurements;

using Agilent.Sa.SystemBase;

namespace Agilent.SA.DTMB
{	
	internal class DTMBMainForm : ApplicationFormBase
	{
		private System.ComponentModel.IContainer components;

		public DTMBMainForm() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			base.Start<DTMBApplication>("DTMB (CTTB)");

		}

		protected override void CreateView()
		{
			_theAppView = new DTMBAppDisplay(Agilent.SA.InstInterfaces.InstrumentStyle.SA, _theApp);

		}

		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "DTMBMainForm";

		}
		#endregion
	}
}
