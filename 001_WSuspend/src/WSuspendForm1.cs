using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WSuspend
{
	public class WSuspendForm1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button Suspend;
		private System.Windows.Forms.Button Hibernate;

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.Suspend = new System.Windows.Forms.Button();
			this.Hibernate = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Suspend
			// 
			this.Suspend.Location = new System.Drawing.Point(54, 16);
			this.Suspend.Name = "Suspend";
			this.Suspend.Size = new System.Drawing.Size(75, 23);
			this.Suspend.TabIndex = 0;
			this.Suspend.Text = "スリープ";
			this.Suspend.UseVisualStyleBackColor = true;
			this.Suspend.Click += new System.EventHandler(this.Suspend_Click);
			// 
			// Hibernate
			// 
			this.Hibernate.Location = new System.Drawing.Point(54, 50);
			this.Hibernate.Name = "Hibernate";
			this.Hibernate.Size = new System.Drawing.Size(75, 23);
			this.Hibernate.TabIndex = 1;
			this.Hibernate.Text = "休止状態";
			this.Hibernate.UseVisualStyleBackColor = true;
			this.Hibernate.Click += new System.EventHandler(this.Hibernate_Click);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(185, 90);
			this.Controls.Add(this.Hibernate);
			this.Controls.Add(this.Suspend);
			this.Name = "Form1";
			this.Text = "WSuspend";
			this.ResumeLayout(false);

		}
		#endregion
		
		public WSuspendForm1()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			
			InitializeComponent();
		
			// Element 0 is the program path, so a length of two means exactly one switch was
			// given.
			string[] cmds = System.Environment.GetCommandLineArgs();
			if(cmds.Length == 2){
				string cmd = cmds[1];
				// The match is exact and case-sensitive, so "/suspend" reaches the exit below.
				if(cmd == "/SUSPEND"){
				SuspendClient();
				}
			else if(cmd == "/HIBERNATE"){
				HibernateClient();
				}
			else{
				System.Environment.Exit(0);
				}
		System.Environment.Exit(0);
			}

		}

		/// <summary>
		/// スリープ状態に遷移
		/// </summary>
		public void SuspendClient(){
			// With force false, running applications are asked before the state change. With the
			// last argument false, wake events stay enabled.
			System.Windows.Forms.Application.SetSuspendState(
				System.Windows.Forms.PowerState.Suspend,false,false);
		}

		/// <summary>
		/// 休止状態に遷移
		/// </summary>
		public void HibernateClient(){
			System.Windows.Forms.Application.SetSuspendState(
				System.Windows.Forms.PowerState.Hibernate,false,false);
		}
		
		void Suspend_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Application.SetSuspendState(
			System.Windows.Forms.PowerState.Suspend,false,false);
			// Ends the process once the call returns, so the window does not stay open.
			System.Environment.Exit(0);
			
		}
		
		void Hibernate_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Application.SetSuspendState(
				System.Windows.Forms.PowerState.Hibernate,false,false);
			System.Environment.Exit(0);
			
		}
	}

}
