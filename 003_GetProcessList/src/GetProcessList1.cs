/*
 * Building the form gathers host details, then appends one line for each process whose owner can
 * be read to ProcessList.log beside the executable, and ends the program before the form can be
 * shown. InitialProcess must run before GetRunningProcess, because the log path is built from the
 * AppDirectory field it sets. RecordDebugLog prefixes every line with the local time and writes it
 * in Shift_JIS.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

namespace GetProcessList {
	public class GetProcessList1 : Form {
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "GetProcessList1";
			this.Text = "GetProcessList";
			this.ResumeLayout(false);
		}

		private string RecordLogFlag = "";
		private string OSBitVersion = "32";
		private int LocalPort = 17777;
		private string LocalComputerName = "";
		private string LocalIPAddress = "";
		private string LogonUserName = "";
		private string RemoteIPAddress = "";
		private string AppDirectory = "";
		private string SystemDirectory = "";

		public GetProcessList1() {
			InitializeComponent();
			InitialProcess();
			// Environment.Exit below ends the program once this returns, so the whole run happens
			// inside the constructor.
			GetRunningProcess();

			//All end.
			Environment.Exit(0); //プログラム終了

		}
		#region "Settings"
		public void InitialProcess() {
			//OS Version
			if (IntPtr.Size == 8) {
				OSBitVersion = "64";
			} else {
				OSBitVersion = "32";
			}
			//Logon User Name
			LogonUserName = System.Environment.UserName;

			//Local Computer Name
			LocalComputerName = Dns.GetHostName();

			//application directory
			AppDirectory = Path.GetDirectoryName(Application.ExecutablePath);

			SystemDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);

		}
		public void RecordDebugLog(string WriteFilePath, string WriteData) {
			DateTime dt = DateTime.Now;
			string DateTimeData = dt.ToString("yyyy/MM/dd,HH:mm:ss.fff");
			// Any failure to open or write the file is swallowed, so that line is silently lost.
			try {
				WriteData = DateTimeData + "," + WriteData;

				StreamWriter writer;
				// The file is opened in append mode and closed again on each call.
				writer = new StreamWriter(WriteFilePath, true, System.Text.Encoding.GetEncoding("shift_jis"));
				writer.WriteLine(WriteData);
				writer.Close();
			} catch {
			}
		}
		#endregion

		private void GetRunningProcess() {

			// The previous run's log is deleted first, so the file holds only this run's
			// processes.
			System.IO.File.Delete(AppDirectory + @"\ProcessList.log");


			string query = "Select * from Win32_Process";
			ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
			ManagementObjectCollection processList = searcher.Get();
			foreach (ManagementObject obj in processList) {
				try {
					//Getprocessownerにわたすための配列準備
					String[] argList = new string[] { string.Empty, string.Empty };
					//Getprocessownerの戻り値はuintになってる。0は所有者の取得に成功したことを意味する。
					int returnVal = Convert.ToInt32(obj.InvokeMethod("GetOwner", argList));
					//0がきたらログに書き込みまーす
					if (returnVal == 0) {
						string APID = obj["ProcessId"].ToString();
						string AppSessID = obj["SessionId"].ToString();
						// Processes without a readable ExecutablePath make ToString throw, and the
						// catch below skips them.
						string AppPath = obj["ExecutablePath"].ToString();
						string AppName = obj["Name"].ToString();
						// GetOwner fills argList in place, with the user name in slot 0 and the
						// domain in slot 1.
						string UserName = argList[0];
						string UserDomain = argList[1];
						string WriteData = AppName + "," + AppPath + "," + APID + "," + AppSessID + "," + UserName + "," + UserDomain;

						RecordDebugLog(AppDirectory + @"\ProcessList.log", WriteData);
					}
				} catch {
				}
			}
		}
	}
}
