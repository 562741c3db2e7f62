/*
 * Collects facts about the running Windows installation and copies them as strings into the
 * RegData keys of a client application and a manager application, then ends the process. The
 * constructor runs the steps in a fixed order: InitializeComponent builds an empty form,
 * InitialProcess fills shared fields with the process bitness, the host name and values read from
 * the two keys, and GetOSInformation queries WMI Win32_OperatingSystem, derives major and minor
 * version numbers and an edition name, and writes the results to each key whose application path
 * was found. Every registry step swallows any exception, and every WMI query swallows
 * ManagementException, so a failed step leaves its field at the default and the next step still
 * runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Management;

namespace GetOSInfo
{
	/// <summary>
	/// Description of GetOSInfoForm1.
	/// </summary>
	public class GetOSInfoForm1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Nothing is added to this container in InitializeComponent, so it stays null and Dispose
		/// checks for that before disposing it.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set from the process pointer size in InitialProcess; its value, "32" or "64", selects
		/// which form of registry path every read and write below uses.
		/// </summary>
		string OSBitVersion = "32";
		/// <summary>
		/// Default kept when the client key has no usable Port value.
		/// </summary>
		int LocalPort = 17777;
		string LocalComputerName = "";
		string LocalIPAddress = "";
		string AppDirectory = "";
		/// <summary>
		/// AppDir read from the client key; GetOSInformation writes to the client key only when
		/// this is not the empty string.
		/// </summary>
		string ApplicationPathClient = "";
		/// <summary>
		/// AppDir read from the manager key; it gates the writes to the manager key in the same
		/// way.
		/// </summary>
		string ApplicationPathManager = "";
		
		/// <summary>
		/// Filled by GetOSInformation; each starts empty, so a failed query leaves an empty string,
		/// and that empty string is what gets written to the registry.
		/// </summary>
		string osBuildNumber = "";
		string osCaption = "";
		string osCodeSet = "";
		string osCSDVersion = "";
		string osInstallDate = "";
		string osOperatingSystemSKU = "";
		string osArchitecture = "";
		string osProductType = "";
		string osServicePackMajorVersion = "";
		string osServicePackMinorVersion = "";
		string osVersion = "";
		/// <summary>
		/// Taken from the first two dot-separated parts of osVersion; both stay empty when
		/// osVersion is empty.
		/// </summary>
		string osMajorVersion = "";
		string osMinorVersion = "";
		/// <summary>
		/// Copy of OSBitVersion made in InitialProcess; this is the value stored under
		/// OSBitVersion.
		/// </summary>
		string osBitVersion = "";
		string osEdition = "";
		/// <summary>
		/// Never reassigned, so OSKind is always written as WinNT.
		/// </summary>
		string osKind = "WinNT";
		
		public GetOSInfoForm1()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

			// InitialProcess must run before GetOSInformation, because the write phase needs
			// OSBitVersion to build the key paths and needs the two application paths to decide
			// which keys to update. Environment.Exit then ends the process from inside the
			// constructor, so no message loop ever shows the form.
			InitialProcess();

			// OSの情報を取得する
			GetOSInformation();
			
			// 終了する
			System.Environment.Exit(0);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Gives the form a zero-height client area and a title and creates no controls, because
		/// the form only hosts the work done in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// GetOSInfoForm1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(115, 0);
			this.Name = "GetOSInfoForm1";
			this.Text = "GetOSInfo";
			this.ResumeLayout(false);
		}

		// 初期処理
		public void InitialProcess()
		{
			// IntPtr.Size is the pointer size of this process: 8 in a 64-bit process and 4 in a
			// 32-bit one. OSBitVersion therefore reports the bitness of the process, not a
			// property read from the OS.
			if( IntPtr.Size == 8 )
			{
				OSBitVersion = "64";
			}
			else
			{
				OSBitVersion = "32";
			}
		
			// Kept separately as the OS field that is written out, while OSBitVersion keeps
			// driving the path choice.
			osBitVersion = OSBitVersion;
			
			// 本機のコンピュータ名を取得する
			LocalComputerName = Dns.GetHostName();

			// レジストリからクライアントの情報を取得する
			try
			{
				// A 64-bit process names the Wow6432Node path directly to reach the 32-bit view of
				// HKLM\SOFTWARE. A 32-bit process uses the plain path, which WOW64 redirects to
				// the same place on 64-bit Windows. Every later read and write repeats this same
				// choice.
				string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WClient\\RegData";
				if( OSBitVersion == "32" )
				{
					keyname = "SOFTWARE\\SOLRINEX\\WClient\\RegData";
				}
				
				// OpenSubKey opens read-only and returns null when the key is absent; the GetValue
				// call then throws, and the empty catch leaves ApplicationPathClient as the empty
				// string.
				Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyname);
				string keyvalue_name = "AppDir";
				// If the key exists but has no AppDir value, GetValue returns null, and the field
				// becomes null rather than empty.
				string keyvalue = (string)rKey.GetValue(keyvalue_name);
				ApplicationPathClient = keyvalue;
				
				rKey.Close();
			}
			catch
			{
			}
			
			// レジストリから管理ツールの情報を取得する
			try
			{
				string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WController\\RegData";
				if( OSBitVersion == "32" )
				{
					keyname = "SOFTWARE\\SOLRINEX\\WController\\RegData";
				}

				// Same pattern for the manager key; when this key is absent,
				// ApplicationPathManager stays empty and the manager writes are skipped.
				Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyname);
				string keyvalue_name = "AppDir";
				string keyvalue = (string)rKey.GetValue(keyvalue_name);
				ApplicationPathManager = keyvalue;
				
				rKey.Close();
			}
			catch
			{
			}
			
			//. クライアントから管理ツールへNetAdptInfoから取得した値を連携するにはReceivePortが必要である
			try
			{
				string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WClient\\RegData";
				if( OSBitVersion == "32" )
				{
					keyname = "SOFTWARE\\SOLRINEX\\WClient\\RegData";
				}

				Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyname);
				string keyvalue_name = "Port";
				object keyvalue_object = rKey.GetValue(keyvalue_name);
				rKey.Close();
				// The cast needs Port to be stored as a string value, so a DWORD throws here. A
				// missing value passes as null and int.Parse throws below. Either way the default
				// 17777 set above is kept.
				string keyvalue = (string)keyvalue_object;
				
				// A stored string such as "18000" parses to 18000; text that is not a whole number
				// throws, and the default is kept.
				LocalPort = int.Parse(keyvalue);
			}
			catch
			{
			}
			
			//. クライアントから管理ツールへNetAdptInfoから取得した値を連携するには管理ツールIPAdress(クライアントの【設定値の編集】の対象のIPアドレス)が必要である
			try
			{
				string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WClient\\RegData";
				if( OSBitVersion == "32" )
				{
					keyname = "SOFTWARE\\SOLRINEX\\WClient\\RegData";
				}

				// As with AppDir, a missing key leaves LocalIPAddress empty, and a key that lacks
				// this value makes it null.
				Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyname);
				string keyvalue_name = "ReferenceIPAddress";
				string keyvalue = (string)rKey.GetValue(keyvalue_name);
				
				LocalIPAddress = keyvalue;
				rKey.Close();
			}
			catch
			{
			}
			
			// アプリケーションのパスを取得する
			AppDirectory = Application.ExecutablePath;
			// GetDirectoryName strips the executable file name, leaving the folder that holds it.
			AppDirectory = System.IO.Path.GetDirectoryName(AppDirectory);
			
			// ログファイルの出力元を作成する
			string WriteFile = AppDirectory + "\\NetAdptInfo.log";
		}

		//
		// デバッグログレコード作成
		//
		public void RecordDebugLog(string WriteFilePath, string WriteData)
		{
			// Appends one line to the given file, prefixed with the current local time.
			DateTime timestamp = DateTime.Now;
			// In this custom format, the slash and the colon are replaced by the culture's date
			// and time separators, and the comma makes date and time separate fields ahead of the
			// data.
			string timestamp_string = timestamp.ToString("yyyy/MM/dd,HH:mm:ss.fff");
			WriteData = timestamp_string + "," + WriteData;
			
			// The true argument appends to the file and creates it if absent; each call opens and
			// closes the file to write its single line.
			StreamWriter sw = new StreamWriter(WriteFilePath, true);
			sw.WriteLine(WriteData);
			sw.Close();
		}
		
		//
		// OSの情報を取得する
		//
		public void GetOSInformation()
		{
			// ビルド番号
			try
			{
				// Each property is fetched by its own Win32_OperatingSystem query, so one failing
				// query loses only that field.
				ManagementObjectSearcher searcher;
				searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_OperatingSystem");
				// The loop assigns on every returned instance, so if several came back, the last
				// one would win.
				foreach (ManagementObject queryObj in searcher.Get())
				{
					// The indexer yields null when the property has no value; it is turned into
					// the empty string so later comparisons and writes see text.
					osBuildNumber = (string)queryObj["BuildNumber"];
					if( osBuildNumber == null )
					{
						osBuildNumber = "";
					}
				}
			}
			catch (ManagementException)
			{
			}

			// 製品名
			try
			{
				ManagementObjectSearcher searcher;
				searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_OperatingSystem");
				foreach (ManagementObject queryObj in searcher.Get())
				{
					osCaption = (string)queryObj["Caption"];
					if( osCaption == null )
					{
						osCaption = "";
					}
				}
			}
			catch (ManagementException)
			{
			}

			// CodeSet
			try
			{
				ManagementObjectSearcher searcher;
				searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_OperatingSystem");
				foreach (ManagementObject queryObj in searcher.Get())
				{
					osCodeSet = (string)queryObj["CodeSet"];
					if( osCodeSet == null )
					{
						osCodeSet = "";
					}
				}
			}
			catch (ManagementException)
			{
			}

			// インストールされているサービスパック
			try
			{
				ManagementObjectSearcher searcher;
				searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_OperatingSystem");
				foreach (ManagementObject queryObj in searcher.Get())
				{
					osCSDVersion = (string)queryObj["CSDVersion"];
					if( osCSDVersion == null )
					{
						osCSDVersion = "";
					}
				}
			}
			catch (ManagementException)
			{
			}

			// インストール日時
			try
			{
				ManagementObjectSearcher searcher;
				searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_OperatingSystem");
				foreach (ManagementObject queryObj in searcher.Get())
				{
					// InstallDate is kept as the text WMI returns, in the CIM datetime string
					// form, not converted to a DateTime.
					osInstallDate = queryObj.GetPropertyValue("InstallDate").ToString();
					if( osInstallDate == null )
					{
						osInstallDate = "";
					}
				}
			}
			catch (ManagementException)
			{
			}

			// OS の SKU
			try
			{
				ManagementObjectSearcher searcher;
				searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_OperatingSystem");
				foreach (ManagementObject queryObj in searcher.Get())
				{
					// OperatingSystemSKU is an integer in WMI, so ToString stores its decimal
					// text.
					osOperatingSystemSKU = queryObj.GetPropertyValue("OperatingSystemSKU").ToString();
					if( osOperatingSystemSKU == null )
					{
						osOperatingSystemSKU = "";
					}
				}
			}
			catch (ManagementException)
			{
			}

			// OSアーキテクチャ (ビット数)
			try
			{
				ManagementObjectSearcher searcher;
				searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_OperatingSystem");
				foreach (ManagementObject queryObj in searcher.Get())
				{
					// OSArchitecture is read as reported by WMI, independent of the process
					// bitness held in osBitVersion.
					osArchitecture = (string)queryObj["OSArchitecture"];
					if( osArchitecture == null )
					{
						osArchitecture = "";
					}
				}
			}
			catch (ManagementException)
			{
			}

			// システム タイプ
			try
			{
				ManagementObjectSearcher searcher;
				searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_OperatingSystem");
				foreach (ManagementObject queryObj in searcher.Get())
				{
					// ProductType arrives as a number and is stored as its text, such as "1"; the
					// edition table below compares against these strings.
					osProductType = queryObj.GetPropertyValue("ProductType").ToString();
					if( osProductType == null )
					{
						osProductType = "";
					}
				}
			}
			catch (ManagementException)
			{
			}

			// セグメント プログラムの拡張バージョン番号
			try
			{
				ManagementObjectSearcher searcher;
				searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_OperatingSystem");
				foreach (ManagementObject queryObj in searcher.Get())
				{
					osServicePackMajorVersion = queryObj.GetPropertyValue("ServicePackMajorVersion").ToString();
					if( osServicePackMajorVersion == null )
					{
						osServicePackMajorVersion = "";
					}
				}
			}
			catch (ManagementException)
			{
			}

			// セグメント プログラムのマイナー バージョン番号
			try
			{
				ManagementObjectSearcher searcher;
				searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_OperatingSystem");
				foreach (ManagementObject queryObj in searcher.Get())
				{
					osServicePackMinorVersion = queryObj.GetPropertyValue("ServicePackMinorVersion").ToString();
					if( osServicePackMinorVersion == null )
					{
						osServicePackMinorVersion = "";
					}
				}
			}
			catch (ManagementException)
			{
			}

			// バージョン
			try
			{
				ManagementObjectSearcher searcher;
				searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_OperatingSystem");
				foreach (ManagementObject queryObj in searcher.Get())
				{
					// Version is a dotted string such as "6.1.7601", which the next step splits.
					osVersion = (string)queryObj["Version"];
					if( osVersion == null )
					{
						osVersion = "";
					}
				}
			}
			catch (ManagementException)
			{
			}

			// Windowsのバージョンから、osMajorVersion、osMinorVersionを設定する
			if( osVersion != "" )
			{
				// Worked trace for "6.1.7601": the first dot is at index 1, so the major version
				// is "6" and the rest is "1.7601". The next dot is also at index 1, so the minor
				// version is "1". For "10.0.19045", the first dot is at index 2, which gives "10",
				// and the rest "0.19045" gives "0".
				string versionRest = osVersion;
				int index = versionRest.IndexOf(".");
				
				osMajorVersion = versionRest.Substring(0, index);
				
				versionRest = versionRest.Substring(index+1);
				index = versionRest.IndexOf(".");
				
				// Takes the text before the second dot, so it relies on Version having at least
				// three parts, as in the traces above.
				osMinorVersion = versionRest.Substring(0, index);
			}
			
			// Windows Versionから、OSのエディションを設定する
			osEdition = "UnKnown";
			// These are independent ifs whose major, minor and product-type conditions do not
			// overlap, so at most one assignment applies. With no match, or with empty versions
			// after a failed query, UnKnown remains.
			if ((osMajorVersion == "4") && (osMinorVersion == "0"))
			{
				osEdition = "WindowsNT4.0";
			}
			if ((osMajorVersion == "5") && (osMinorVersion == "0"))
			{
				osEdition = "Windows2000";
			}
			if ((osMajorVersion == "5") && (osMinorVersion == "1"))
			{
				osEdition = "WindowsXP";
			}
			if ((osMajorVersion == "5") && (osMinorVersion == "2"))
			{
				osEdition = "WindowsServer2003";
			}
			// For 6.0, only product types "1", "2" and "3" are mapped: 1 is a workstation in WMI,
			// and 2 and 3 both map to the same server name. Any other value leaves UnKnown.
			if ((osMajorVersion == "6") && (osMinorVersion == "0") && (osProductType == "1"))
			{
				osEdition = "WindowsVista";
			}
			if ((osMajorVersion == "6") && (osMinorVersion == "0") && (osProductType == "2"))
			{
				osEdition = "WindowsServer2008";
			}
			if ((osMajorVersion == "6") && (osMinorVersion == "0") && (osProductType == "3"))
			{
				osEdition = "WindowsServer2008";
			}
			// From 6.1 on, the server branch matches any product type other than "1", so an empty
			// osProductType also lands on the server name.
			if ((osMajorVersion == "6") && (osMinorVersion == "1") && (osProductType != "1"))
			{
				osEdition = "WindowsServer2008R2";
			}
			if ((osMajorVersion == "6") && (osMinorVersion == "1") && (osProductType == "1"))
			{
				osEdition = "Windows7";
			}
			if ((osMajorVersion == "6") && (osMinorVersion == "2") && (osProductType == "1"))
			{
				osEdition = "Windows8";
			}
			if ((osMajorVersion == "6") && (osMinorVersion == "2") && (osProductType != "1"))
			{
				osEdition = "WindowsServer2012";
			}
			if ((osMajorVersion == "6") && (osMinorVersion == "3") && (osProductType == "1"))
			{
				osEdition = "Windows8.1";
			}
			if ((osMajorVersion == "6") && (osMinorVersion == "3") && (osProductType != "1"))
			{
				osEdition = "WindowsServer2012R2";
			}
			// Major 10 with minor 0 maps to Windows10 for product type "1" and to
			// WindowsServer2016 for every other type.
			if ((osMajorVersion == "10") && (osMinorVersion == "0") && (osProductType == "1"))
			{
				osEdition = "Windows10";
			}
			if ((osMajorVersion == "10") && (osMinorVersion == "0") && (osProductType != "1"))
			{
				osEdition = "WindowsServer2016";
			}

			// クライアントのレジストリにOSの情報をセットする
			if( ApplicationPathClient != "" )
			{
				// Each value gets its own try, so one failed write does not stop the rest.
				// CreateSubKey opens the key writable and creates it if absent, which needs write
				// access to HKLM.
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WClient\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WClient\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSEdition";
					string keyvalue = osEdition;
					// Stored as REG_SZ even for numeric fields such as the build number or SKU, so
					// readers always get text.
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WClient\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WClient\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					// Always the constant WinNT, since osKind is never changed.
					string keyvalue_name = "OSKind";
					string keyvalue = osKind;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WClient\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WClient\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSBitVersion";
					string keyvalue = osBitVersion;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				// Major and minor are written as derived above, and may be empty if the Version
				// query failed.
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WClient\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WClient\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSMajorVersion";
					string keyvalue = osMajorVersion;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WClient\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WClient\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSMinorVersion";
					string keyvalue = osMinorVersion;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WClient\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WClient\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					// OSSP and the later OSCSDVersion entry both receive osCSDVersion, so the two
					// values always match.
					string keyvalue_name = "OSSP";
					string keyvalue = osCSDVersion;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WClient\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WClient\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSCaption";
					string keyvalue = osCaption;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WClient\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WClient\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSArchitecture";
					string keyvalue = osArchitecture;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WClient\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WClient\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSOperatingSystemSKU";
					string keyvalue = osOperatingSystemSKU;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WClient\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WClient\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSBuildNumber";
					string keyvalue = osBuildNumber;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WClient\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WClient\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					// Same text as the OSSP value written earlier in this block.
					string keyvalue_name = "OSCSDVersion";
					string keyvalue = osCSDVersion;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WClient\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WClient\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					// Written as the raw CIM datetime text taken from WMI.
					string keyvalue_name = "OSInstallDate";
					string keyvalue = osInstallDate;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WClient\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WClient\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSProductType";
					string keyvalue = osProductType;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WClient\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WClient\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					// OSVersion keeps the full dotted string alongside the major and minor parts
					// written earlier.
					string keyvalue_name = "OSVersion";
					string keyvalue = osVersion;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
			}

			// 管理ツールのレジストリにOSの情報をセットする
			if( ApplicationPathManager != "" )
			{
				// The manager key receives the same fourteen values in the same order as the
				// client key, each in its own try, and only when the manager path was found.
				try
				{
					// The same bitness rule as for the client picks the Wow6432Node path or the
					// plain path.
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WController\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WController\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSEdition";
					string keyvalue = osEdition;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WController\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WController\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSKind";
					string keyvalue = osKind;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WController\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WController\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSBitVersion";
					string keyvalue = osBitVersion;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WController\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WController\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSMajorVersion";
					string keyvalue = osMajorVersion;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WController\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WController\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSMinorVersion";
					string keyvalue = osMinorVersion;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WController\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WController\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					// As in the client block, OSSP and OSCSDVersion both carry osCSDVersion.
					string keyvalue_name = "OSSP";
					string keyvalue = osCSDVersion;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WController\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WController\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSCaption";
					string keyvalue = osCaption;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WController\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WController\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSArchitecture";
					string keyvalue = osArchitecture;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WController\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WController\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSOperatingSystemSKU";
					string keyvalue = osOperatingSystemSKU;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WController\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WController\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSBuildNumber";
					string keyvalue = osBuildNumber;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WController\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WController\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					// Duplicates the OSSP text written above.
					string keyvalue_name = "OSCSDVersion";
					string keyvalue = osCSDVersion;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WController\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WController\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSInstallDate";
					string keyvalue = osInstallDate;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WController\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WController\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSProductType";
					string keyvalue = osProductType;
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
				
				try
				{
					string keyname = "SOFTWARE\\Wow6432Node\\SOLRINEX\\WController\\RegData";
					if( OSBitVersion == "32" )
					{
						keyname = "SOFTWARE\\SOLRINEX\\WController\\RegData";
					}

					Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyname);
					string keyvalue_name = "OSVersion";
					string keyvalue = osVersion;
					// Last write of the run; after this, control returns to the constructor, which
					// exits the process.
					rKey.SetValue(keyvalue_name, keyvalue, Microsoft.Win32.RegistryValueKind.String);
					rKey.Close();
				}
				catch
				{
				}
			}
		}
	}
}
