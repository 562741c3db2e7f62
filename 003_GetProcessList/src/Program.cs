using System;
using System.Windows.Forms;

namespace GetProcessList {
	static class Program {
		[STAThread]
		static void Main() {
			Application.Run(new GetProcessList1());
		}
	}
}
