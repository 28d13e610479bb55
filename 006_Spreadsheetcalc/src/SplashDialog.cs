/*
 * Builds a fixed-layout AWT dialog, shows it centered on the screen, and starts a DetectionThread
 * when the user dismisses it. ShowSplash creates an owner frame, constructs the dialog, stores it
 * in the static instance that GetInstance returns, and can swap in server-license error text
 * before display. Pressing OK and closing the window both route to StartDetection, while presses
 * on the website label reach an empty handler.
 */
using System;
using com.ms.vjsharp;
using com.ms.vjsharp.lang;

namespace Spreadsheet.calc {
	internal class SplashDialog: java.awt.Dialog {
		/// <summary>
		/// Set only by ShowSplash, so it stays null until that has run.
		/// </summary>
		private static SplashDialog instance;
		internal static bool detected;
		internal java.awt.Panel mainPanel;
		internal LogoPanel logo;
		internal java.awt.Label versionLabel;
		internal java.awt.Label companyLabel;
		internal java.awt.Button okButton;
		internal java.awt.Label copyrightLabel;
		internal java.awt.Label titleLabel;
		internal java.awt.Label knowledgeLabel;
		internal java.awt.Label dynamicsLabel;
		internal java.awt.Label websiteLabel;
		internal java.awt.Label registerLabel;
		
		/// <summary>
		/// With a null layout, every component is placed only by its setBounds rectangle; the
		/// dialog starts hidden and ShowSplash makes it visible.
		/// </summary>
		protected internal SplashDialog(java.awt.Frame owner):
			base(owner)
		{
			#region formInitialize
			this.mainPanel = new java.awt.Panel();
			this.logo = new LogoPanel();
			this.versionLabel = new java.awt.Label();
			this.companyLabel = new java.awt.Label();
			this.okButton = new java.awt.Button();
			this.copyrightLabel = new java.awt.Label();
			this.titleLabel = new java.awt.Label();
			this.knowledgeLabel = new java.awt.Label();
			this.dynamicsLabel = new java.awt.Label();
			this.websiteLabel = new java.awt.Label();
			this.registerLabel = new java.awt.Label();
			this.setLayout(null);
			this.setBackground(new java.awt.Color(204,238,255));
			this.setForeground(java.awt.Color.black);
			// Font style 0 is plain, 1 bold and 3 bold italic; label alignment 1 is centered and 2
			// is right-aligned.
			this.setFont(new java.awt.Font("SansSerif",0,12));
			this.setSize(430,270);
			this.setVisible(false);
			this.mainPanel.setLayout(null);
			this.add(this.mainPanel);
			this.mainPanel.setBackground(java.awt.Color.white);
			this.mainPanel.setBounds(10,14,408,240);
			this.logo.setLayout(null);
			this.mainPanel.add(this.logo);
			this.logo.setBounds(88,114,44,44);
			this.versionLabel.setText("Version 4.0.0");
			this.versionLabel.setAlignment(1);
			this.mainPanel.add(this.versionLabel);
			this.versionLabel.setBounds(62,44,274,16);
			this.companyLabel.setText("Performance Technologies");
			this.companyLabel.setAlignment(2);
			this.mainPanel.add(this.companyLabel);
			this.companyLabel.setForeground(new java.awt.Color(51,153,204));
			this.companyLabel.setFont(new java.awt.Font("SansSerif",1,10));
			this.companyLabel.setBounds(182,146,140,16);
			this.okButton.setLabel("OK");
			this.mainPanel.add(this.okButton);
			this.okButton.setBackground(new java.awt.Color(51,153,204));
			this.okButton.setForeground(java.awt.Color.white);
			this.okButton.setBounds(334,212,67,22);
			this.copyrightLabel.setText("Copyright 2000-2004, Brightfield Labs, Inc.");
			this.mainPanel.add(this.copyrightLabel);
			this.copyrightLabel.setBounds(72,178,275,16);
			this.titleLabel.setText("PrilaTro Demo");
			this.titleLabel.setAlignment(1);
			this.mainPanel.add(this.titleLabel);
			this.titleLabel.setFont(new java.awt.Font("SansSerif",1,40));
			this.titleLabel.setBounds(2,4,408,44);
			this.knowledgeLabel.setText("Brightfield");
			this.mainPanel.add(this.knowledgeLabel);
			this.knowledgeLabel.setForeground(new java.awt.Color(51,102,153));
			this.knowledgeLabel.setFont(new java.awt.Font("SansSerif",1,40));
			this.knowledgeLabel.setBounds(84,72,238,44);
			this.dynamicsLabel.setText("Labs");
			this.dynamicsLabel.setAlignment(2);
			this.mainPanel.add(this.dynamicsLabel);
			this.dynamicsLabel.setForeground(new java.awt.Color(51,153,204));
			this.dynamicsLabel.setFont(new java.awt.Font("SansSerif",3,40));
			this.dynamicsLabel.setBounds(84,110,238,44);
			this.websiteLabel.setText("http://www.brightfieldlabs.example");
			this.mainPanel.add(this.websiteLabel);
			this.websiteLabel.setBounds(6,220,210,16);
			this.registerLabel.setText("Register now at:");
			this.mainPanel.add(this.registerLabel);
			this.registerLabel.setBounds(6,202,320,18);
			this.setResizable(false);
			this.setTitle("PrilaTro Demo Version");
			#endregion
			// Each listener checks the event source, so it reacts only to its own component.
			SplashDialog.OkClickListener okListener = new SplashDialog.OkClickListener(this);
			okButton.addActionListener(okListener);
			SplashDialog.WebsiteClickListener websiteListener = new SplashDialog.WebsiteClickListener(this);
			websiteLabel.addMouseListener(websiteListener);
			SplashDialog.WindowCloseListener closeListener = new SplashDialog.WindowCloseListener(this);
			addWindowListener(closeListener);
		}
		/// <summary>
		/// Returns the dialog from the latest ShowSplash call; each call replaces it.
		/// </summary>
		internal static SplashDialog GetInstance()
		{
			return instance;
		}
		internal static void RunDetection(SplashDialog dialog)
		{
			dialog.StartDetection();
		}
		/// <summary>
		/// Each call starts a new DetectionThread, so repeated OK presses or close attempts start
		/// more than one.
		/// </summary>
		private void StartDetection()
		{
			DetectionThread detectionThread = new DetectionThread(this);
			detectionThread.start();
		}
		internal virtual void OnActionPerformed(java.awt.@event.ActionEvent e)
		{
			StartDetection();
		}
		/// <summary>
		/// Rewrites the title and two labels in place; ShowSplash calls it before the dialog
		/// becomes visible.
		/// </summary>
		private void ShowServerLicenseError()
		{
			setTitle("PrilaTro Server Detection Error");
			titleLabel.setText("PrilaTro Developer");
			registerLabel.setText("Server License required to run PrilaTro on server.");
		}
		protected internal static void ShowSplash(bool serverError)
		{
			// This frame is never shown; it parents the dialog and supplies the Toolkit for the
			// screen size and the beep.
			java.awt.Frame frame = new java.awt.Frame();
			SplashDialog dialog = new SplashDialog(frame);
			instance = dialog;
			if (serverError)
				instance.ShowServerLicenseError();
			// Centers the dialog: on a 1024 x 768 screen the 430 x 270 dialog gets x = 512 - 215 =
			// 297 and y = 384 - 135 = 249.
			int x =
				frame.getToolkit().getScreenSize().width / 2
				- instance.getSize().width / 2;
			int y =
				frame.getToolkit().getScreenSize().height / 2
				- instance.getSize().height / 2;
			frame.getToolkit().beep();
			instance.setLocation(x,y);
			instance.setVisible(true);
		}
		/// <summary>
		/// Calls paint directly, skipping the default AWT update that clears the background first.
		/// </summary>
		public override void update(java.awt.Graphics g)
		{
			paint(g);
		}
		/// <summary>
		/// Presses on the website label end here and have no effect.
		/// </summary>
		internal virtual void OnMousePressed(java.awt.@event.MouseEvent e)
		{
		}
		
		internal class WindowCloseListener: java.awt.@event.WindowAdapter {
			private SplashDialog dialog;
			internal WindowCloseListener(SplashDialog dialog)
			{
				this.dialog = dialog;
			}
			/// <summary>
			/// Closing starts detection, but this handler neither hides nor disposes the dialog.
			/// </summary>
			public override void windowClosing(java.awt.@event.WindowEvent e)
			{
				object source = e.getSource();
				if (source == dialog)
					SplashDialog.RunDetection(dialog);
			}
		}
		
		internal class OkClickListener: java.awt.@event.ActionListener {
			private SplashDialog dialog;
			internal OkClickListener(SplashDialog dialog)
			{
				this.dialog = dialog;
			}
			public virtual void actionPerformed(java.awt.@event.ActionEvent e)
			{
				object source = e.getSource();
				if (source == dialog.okButton)
					dialog.OnActionPerformed(e);
			}
			public override string ToString()
			{
				return ObjectImpl.jloToString(this);
			}
			public virtual object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
		}
		
		internal class WebsiteClickListener: java.awt.@event.MouseAdapter {
			private SplashDialog dialog;
			internal WebsiteClickListener(SplashDialog dialog)
			{
				this.dialog = dialog;
			}
			public override void mousePressed(java.awt.@event.MouseEvent e)
			{
				object source = e.getSource();
				if (source == dialog.websiteLabel)
					dialog.OnMousePressed(e);
			}
		}
	}
}
