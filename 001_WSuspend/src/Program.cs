using System;
using System.Windows.Forms;

namespace WSuspend
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new WSuspendForm1());
		}
	}
}
