using System;
using System.Windows.Forms;

namespace GetOSInfo
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new GetOSInfoForm1());
		}
	}
}
