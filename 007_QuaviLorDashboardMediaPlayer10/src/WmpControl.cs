/*
 * Wraps a Windows Media Player ActiveX control as a dashboard component with a button panel, a
 * progress bar and drag-and-drop file loading. A file dropped on the control or on most of its
 * children is filtered by extension, switches the layout to audio (68 pixels high) or video (192
 * pixels high), and starts playing. A one-second timer turns the playback position into a
 * percentage for the progress bar, and moving the bar turns that percentage back into a position
 * in seconds. Media-change events compare the media name against the last one announced, so the
 * pop-up notification appears once per new item.
 */
using QuaviLor.Dashboard.Components;
using QuaviLor.Dashboard.Components.Attributes;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuaviLor.Dashboard.MediaPlayer10;

namespace QuaviLor.Dashboard.MediaPlayer10
{
	/// <summary>
	/// InitialHeight(68) matches the audio layout height that SetForAudio resizes to.
	/// </summary>
	[ComponentIcon("wmp10.bmp"), InitialHeight(68), ComponentTitle("Media Player 10"), HasPrefs]
	public class WmpControl : ComponentControl
	{
		private AxWMPLib.AxWindowsMediaPlayer wmp;
		private ButtonsPanel buttonsPanel1;
		private QuaviLor.Dashboard.MediaPlayer10.ProgressControl progressControl1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label tbMediaInfo;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Name of the media last announced by ShowMediaInfo; wmp_MediaChange compares against it
        /// so repeated events for the same item do not redo layout or notification.
        /// </summary>
        private string strCurrentMedia = "";
        private System.ComponentModel.IContainer components;
        
		public WmpControl()
		{
			InitializeComponent();

		}
        
        protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The Playlists dialog is modal: auto-hide is halted before it opens and resumed only
		/// after it has closed and been disposed.
		/// </summary>
		public override void ShowPreferences()
		{
			base.ShowPreferences ();
			this.HaltAutoHide();
			Playlists p = new Playlists( wmp );
			p.Location = base.CalculateFormLocation ( p.Width, p.Height);
			p.TextColor = this.v2colTitleColor;
			p.InitializeForm();
			p.ShowDialog( this );
			p.Dispose();
			this.ResumeAutoHide();
		}

		public override void InitializeControl()
		{
			base.InitializeControl ();
			base.AddContextMenuItem("Show Media Info", new EventHandler(ShowMediaInfo ));
			base.AddContextMenuItem("-", null);
		}

		public override void ComponentMaximized()
		{
			base.ComponentMaximized ();
			this.progressControl1.Visible = true;
			this.buttonsPanel1.Visible = true;
			this.pictureBox2.Visible = true;
		}

		/// <summary>
		/// Minimizing hides the progress bar, buttons and picture box; ComponentMaximized shows the
		/// same three again.
		/// </summary>
		public override void ComponentMinimized()
		{
			base.ComponentMinimized ();
			this.progressControl1.Visible = false;
			this.buttonsPanel1.Visible = false;
			this.pictureBox2.Visible = false;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WmpControl));
			this.wmp = new AxWMPLib.AxWindowsMediaPlayer();
			this.buttonsPanel1 = new ButtonsPanel();
			this.progressControl1 = new QuaviLor.Dashboard.MediaPlayer10.ProgressControl();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.tbMediaInfo = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.wmp)).BeginInit();
			this.SuspendLayout();
			// 
			// wmp
			// 
			this.wmp.AllowDrop = true;
			this.wmp.Enabled = true;
			this.wmp.Location = new System.Drawing.Point(8, 21);
			this.wmp.Name = "wmp";
			this.wmp.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("wmp.OcxState")));
			this.wmp.Size = new System.Drawing.Size(140, 115);
			this.wmp.TabIndex = 17;
			this.wmp.Visible = false;
			this.wmp.PlayStateChange += new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(this.wmp_PlayStateChange);
			this.wmp.MediaChange += new AxWMPLib._WMPOCXEvents_MediaChangeEventHandler(this.wmp_MediaChange);
			// 
			// buttonsPanel1
			// 
			this.buttonsPanel1.AllowDrop = true;
			this.buttonsPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)
				| System.Windows.Forms.AnchorStyles.Bottom)));
			this.buttonsPanel1.BackColor = System.Drawing.Color.Transparent;
			this.buttonsPanel1.Location = new System.Drawing.Point(8, 155);
			this.buttonsPanel1.Name = "buttonsPanel1";
			this.buttonsPanel1.Size = new System.Drawing.Size(112, 32);
			this.buttonsPanel1.TabIndex = 18;
			this.buttonsPanel1.BackButtonClicked += new System.EventHandler(this.buttonsPanel1_BackButtonClicked);
			this.buttonsPanel1.ForwardButtonClicked += new System.EventHandler(this.buttonsPanel1_ForwardButtonClicked);
			this.buttonsPanel1.DragEnter += new System.Windows.Forms.DragEventHandler(this.tbMediaInfo_DragEnter);
			this.buttonsPanel1.DragDrop += new System.Windows.Forms.DragEventHandler(this.tbMediaInfo_DragDrop);
			this.buttonsPanel1.PlayButtonClicked += new System.EventHandler(this.buttonsPanel1_PlayButtonClicked);
			this.buttonsPanel1.PauseButtonClicked += new System.EventHandler(this.buttonsPanel1_PauseButtonClicked);
			this.buttonsPanel1.StopButtonClicked += new System.EventHandler(this.buttonsPanel1_StopButtonClicked);
			// 
			// progressControl1
			// 
			this.progressControl1.AllowDrop = true;
			this.progressControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)
				| System.Windows.Forms.AnchorStyles.Bottom)));
			this.progressControl1.Location = new System.Drawing.Point(8, 144);
			this.progressControl1.Name = "progressControl1";
			this.progressControl1.Size = new System.Drawing.Size(136, 8);
			this.progressControl1.TabIndex = 19;
			this.progressControl1.Text = "progressControl1";
			this.progressControl1.Value = 0;
			this.progressControl1.DragEnter += new System.Windows.Forms.DragEventHandler(this.tbMediaInfo_DragEnter);
			this.progressControl1.DragDrop += new System.Windows.Forms.DragEventHandler(this.tbMediaInfo_DragDrop);
			this.progressControl1.ValueChanged += new QuaviLor.Dashboard.MediaPlayer10.ValueChangedHandler(this.progressControl1_ValueChanged);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(124, 158);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(23, 22);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox2.TabIndex = 20;
			this.pictureBox2.TabStop = false;
			// 
			// tbMediaInfo
			// 
			this.tbMediaInfo.AllowDrop = true;
			this.tbMediaInfo.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(96)));
			this.tbMediaInfo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbMediaInfo.ForeColor = System.Drawing.Color.White;
			this.tbMediaInfo.Image = ((System.Drawing.Image)(resources.GetObject("tbMediaInfo.Image")));
			this.tbMediaInfo.Location = new System.Drawing.Point(8, 21);
			this.tbMediaInfo.Name = "tbMediaInfo";
			this.tbMediaInfo.Size = new System.Drawing.Size(140, 115);
			this.tbMediaInfo.TabIndex = 21;
			this.tbMediaInfo.Visible = false;
			this.tbMediaInfo.DragEnter += new System.Windows.Forms.DragEventHandler(this.tbMediaInfo_DragEnter);
			this.tbMediaInfo.DragDrop += new System.Windows.Forms.DragEventHandler(this.tbMediaInfo_DragDrop);
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// WmpControl
			// 
			this.AllowDrop = true;
			this.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.progressControl1);
			this.Controls.Add(this.buttonsPanel1);
			this.Controls.Add(this.tbMediaInfo);
			this.Controls.Add(this.wmp);
			this.Name = "WmpControl";
			this.Size = new System.Drawing.Size(156, 192);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.tbMediaInfo_DragEnter);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.tbMediaInfo_DragDrop);
			((System.ComponentModel.ISupportInitialize)(this.wmp)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonsPanel1_BackButtonClicked(object sender, System.EventArgs e)
		{
			this.wmp.Ctlcontrols.previous();
		}

		private void buttonsPanel1_ForwardButtonClicked(object sender, System.EventArgs e)
		{
			this.wmp.Ctlcontrols.next();
		}

		private void buttonsPanel1_PauseButtonClicked(object sender, System.EventArgs e)
		{
			this.wmp.Ctlcontrols.pause();
		}

		private void buttonsPanel1_PlayButtonClicked(object sender, System.EventArgs e)
		{
			this.wmp.Ctlcontrols.play();
		}

		/// <summary>
		/// tbMediaInfo and wmp share the same location and size, so bringing the label to the front
		/// covers the video area once playback stops.
		/// </summary>
		private void buttonsPanel1_StopButtonClicked(object sender, System.EventArgs e)
		{
			this.wmp.Ctlcontrols.stop();
			this.tbMediaInfo.BringToFront ();
			this.buttonsPanel1.EnablePlayButton ();

		}

		/// <summary>
		/// Hides both label and player so only the bottom-anchored progress bar and buttons remain
		/// in the shrunken component.
		/// </summary>
		private void SetForAudio ()
		{
			this.tbMediaInfo.Hide ();
			this.wmp.Hide ();
			this.ResizeComponentTo ( 68 );
		}

		/// <summary>
		/// Resizes before showing, then raises the player above the label it overlaps.
		/// </summary>
		private void SetForVideo ()
		{
			this.ResizeComponentTo ( 192 );
			this.tbMediaInfo.Show ();
			this.wmp.Show ();
			this.wmp.BringToFront ();
		}

		private void tbMediaInfo_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Only drags carrying "FileNameW" data get the Copy effect; any other drag keeps the
			// default effect and cannot be dropped.
			if (e.Data.GetDataPresent("FileNameW"))
				e.Effect = DragDropEffects.Copy ;
		}

		private void tbMediaInfo_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent("FileNameW"))
			{
				string[] ss = (string[])e.Data.GetData(DataFormats.FileDrop);
				// When several files are dropped, only the first is used.
				string fileName = ss[0];
				string strExtension = Path.GetExtension ( fileName).ToLower();
				// Extensions are compared in lower case, so ".MP3" plays as ".mp3" does.
				if ( strExtension == ".mp3" |
					strExtension == ".wav" |
					strExtension == ".mpg" |
					strExtension == ".mpeg" |
					strExtension == ".m1v" |
					strExtension == ".mp2" |
					strExtension == ".mpa" |
					strExtension == ".mpe" |
					strExtension == ".asf" |
					strExtension == ".avi" |
					strExtension == ".wmx" |
					strExtension == ".wma" |
					strExtension == ".wm" |
					strExtension == ".wmv" )
				{
					// Of the accepted extensions, only .mp3, .wav and .wma use the audio layout;
					// every other one uses the video layout.
					if ( strExtension == ".mp3" |
						strExtension == ".wav" |
						strExtension == ".wma" )
						this.SetForAudio();
					else
						this.SetForVideo ();
					// The dropped file replaces the current media outright and plays immediately,
					// so the panel switches to its pause button.
					WMPLib.IWMPMedia mPlay = this.wmp.newMedia(fileName);
					this.wmp.currentMedia = mPlay;
					this.wmp.Ctlcontrols.play ();
					this.buttonsPanel1.EnablePauseButton();
				}
				else
				{
					MessageBox.Show( "That is not a valid media file.", "Codename: Dashboard", MessageBoxButtons.OK, MessageBoxIcon.Information );
				}
			}
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			this.UpdatePlayInfo ();
		}

		private void UpdatePlayInfo ()
		{
			// COM errors from the player are swallowed so a timer tick never throws; the next tick
			// simply tries again.
			try
			{
				if ( this.wmp.currentMedia == null )
					return;

				// For example, 30 s into a 120 s item gives 25. A zero duration yields infinity or
				// NaN; infinity fails the range check, and NaN needs the separate IsNaN test
				// because comparisons with NaN are always false.
				double fPercent = (this.wmp.Ctlcontrols.currentPosition / this.wmp.currentMedia.duration) * 100;
				if ( fPercent < int.MinValue | fPercent > int.MaxValue )
					return;
				if ( double.IsNaN ( fPercent ))
					return;
				int iPercent = System.Convert.ToInt32( fPercent );
				this.progressControl1.Value = iPercent;
			}
			catch (System.Runtime.InteropServices.COMException )
			{
				
			}
			catch (System.Runtime.InteropServices.InvalidComObjectException )
			{}
		}

		private void wmp_PlayStateChange(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e)
		{
			// Both a stop and a natural end reset the bar to 0, restore the play button and cover
			// the video area.
			if ( this.wmp.playState == WMPLib.WMPPlayState.wmppsStopped | this.wmp.playState == WMPLib.WMPPlayState.wmppsMediaEnded )
			{
				this.progressControl1.Value = 0;
				this.buttonsPanel1.EnablePlayButton();
				this.tbMediaInfo.BringToFront ();
			}
		}

		/// <summary>
		/// Inverse of UpdatePlayInfo: a NewValue of 25 on a 120 s item seeks to 30 s. With no media
		/// loaded the bar is forced back to 0.
		/// </summary>
		private void progressControl1_ValueChanged ( object sender, int NewValue )
		{
			if ( this.wmp.currentMedia == null )
				this.progressControl1.Value = 0;
			else
			{
				double fPercentage = NewValue;
				fPercentage = fPercentage / 100.0;
				fPercentage = fPercentage * this.wmp.currentMedia.duration;
				this.wmp.Ctlcontrols.currentPosition = fPercentage;
			}
		}

		private void wmp_MediaChange(object sender, AxWMPLib._WMPOCXEvents_MediaChangeEvent e)
		{
            if (this.wmp.currentMedia == null)
                return;
            if (this.wmp.currentMedia.name != strCurrentMedia)
            {
                // Only rooted local paths change the layout; other sources keep the current layout
                // but still trigger the notification.
                if ( Path.IsPathRooted ( this.wmp.currentMedia.sourceURL ))
				{
					string strExtension = Path.GetExtension ( this.wmp.currentMedia.sourceURL).ToLower();
					if ( strExtension == ".mp3" |
						strExtension == ".wav" |
						strExtension == ".wma" )
						this.SetForAudio();
					else
						this.SetForVideo ();
				}
				this.ShowMediaInfo(null, null);

			}
		}

		private void ShowMediaInfo ( object o, EventArgs e )
		{
			if ( this.wmp.currentMedia == null )
				return ;
			this.buttonsPanel1.EnablePauseButton();
			this.strCurrentMedia = this.wmp.currentMedia.name;
			// The notification takes its background colour from the pixel at the horizontal middle
			// of the top row of the component background bitmap.
			Color colBG = this.v2bmpComponentBackground.GetPixel( this.v2bmpComponentBackground.Width/2, 0 );
			Notification n = new Notification ();
			n.BackgroundColor = colBG;
			n.ParentWidth = this.ParentForm.Width;
			n.ShowWindow( this.wmp.currentMedia.name, 5000, null ) ;
		}
	}

	/// <summary>
	/// Signature of ProgressControl.ValueChanged; progressControl1_ValueChanged reads NewValue as a
	/// percentage of the media duration.
	/// </summary>
	public delegate void ValueChangedHandler ( object sender, int NewValue );
}
