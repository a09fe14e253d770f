/*
 * Main runs on a single-threaded apartment thread, as Windows Forms needs, and hands its arguments
 * to DoMain along with this class and DTMBMainForm.
 */
using System;

using Agilent.SA.Measurements;
using Agilent.Sa.SystemBase;

namespace Agilent.SA.DTMB
{
	internal class DTMBApplicationMain:ApplicationMainBase
	{
		[STAThread]
		static void Main(string[] args)
		{
			DoMain<DTMBApplicationMain, DTMBMainForm>(args);
		}
	}
}
