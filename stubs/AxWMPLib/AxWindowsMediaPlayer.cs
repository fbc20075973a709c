// Stand-in for the media-player ActiveX control (a device), which cannot run here: it keeps the
// playlists, the current media and playlist and the play state, moves the position in real time
// while playing and raises the control's events, but plays no sound and shows no picture.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using WMPLib;

namespace AxWMPLib
{
	public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);
	public delegate void _WMPOCXEvents_MediaChangeEventHandler(object sender, _WMPOCXEvents_MediaChangeEvent e);

	/// <summary>
	/// Raised with PlayStateChange.
	/// </summary>
	public class _WMPOCXEvents_PlayStateChangeEvent
	{
	}

	/// <summary>
	/// Raised with MediaChange.
	/// </summary>
	public class _WMPOCXEvents_MediaChangeEvent
	{
	}

	/// <summary>
	/// The player control. PlayStateChange is raised whenever the play state changes, MediaChange
	/// whenever the current media changes. Setting currentMedia or currentPlaylist starts playing.
	/// </summary>
	public class AxWindowsMediaPlayer : Control, ISupportInitialize
	{
		public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;
		public event _WMPOCXEvents_MediaChangeEventHandler MediaChange;

		private IWMPPlaylistCollection pcPlaylists = new IWMPPlaylistCollection();
		private IWMPControls ctlControls;
		private IWMPPlaylist plCurrent = new IWMPPlaylist("");
		private IWMPMedia mCurrent;
		private WMPPlayState psState = WMPPlayState.wmppsStopped;
		/// <summary>
		/// Position in seconds when the stopwatch last started; the stopwatch adds the time played since.
		/// </summary>
		private double fPosition = 0;
		private Stopwatch swPlaying = new Stopwatch();
		private Timer tmEnd = new Timer();

		public AxWindowsMediaPlayer()
		{
			ctlControls = new IWMPControls(this);
			BackColor = Color.Black;
			ForeColor = Color.White;
			tmEnd.Interval = 200;
			tmEnd.Tick += new EventHandler(tmEnd_Tick);
			tmEnd.Start();
		}

		public AxHost.State OcxState { get; set; }

		public void BeginInit() { }

		public void EndInit() { }

		public IWMPControls Ctlcontrols
		{
			get { return ctlControls; }
		}

		public IWMPPlaylistCollection playlistCollection
		{
			get { return pcPlaylists; }
		}

		public WMPPlayState playState
		{
			get { return psState; }
		}

		public IWMPMedia newMedia(string strPath)
		{
			return new IWMPMedia(strPath);
		}

		/// <summary>
		/// Media outside the current playlist replaces it with an unnamed playlist of that one item.
		/// </summary>
		public IWMPMedia currentMedia
		{
			get { return mCurrent; }
			set
			{
				if (plCurrent.IndexOf(value) < 0)
				{
					plCurrent = new IWMPPlaylist("");
					plCurrent.appendItem(value);
				}
				Load(value, true);
			}
		}

		public IWMPPlaylist currentPlaylist
		{
			get { return plCurrent; }
			set
			{
				plCurrent = value;
				Load(value.count > 0 ? value[0] : null, value.count > 0);
			}
		}

		#region Player state
		/// <summary>
		/// Makes mMedia current at position 0, then plays it or stops.
		/// </summary>
		internal void Load(IWMPMedia mMedia, bool bPlay)
		{
			bool bChanged = mMedia != mCurrent;
			mCurrent = mMedia;
			SetPosition(0);
			if (bChanged)
			{
				Invalidate();
				if (MediaChange != null)
					MediaChange(this, new _WMPOCXEvents_MediaChangeEvent());
			}
			SetState(bPlay && mMedia != null ? WMPPlayState.wmppsPlaying : WMPPlayState.wmppsStopped);
		}

		/// <summary>
		/// Moves nStep items along the current playlist, keeping the play state; nothing past either end.
		/// </summary>
		internal void Step(int nStep)
		{
			int nIndex = plCurrent.IndexOf(mCurrent) + nStep;
			if (mCurrent != null && nIndex >= 0 && nIndex < plCurrent.count)
				Load(plCurrent[nIndex], psState == WMPPlayState.wmppsPlaying);
		}

		internal double GetPosition()
		{
			return fPosition + swPlaying.Elapsed.TotalSeconds;
		}

		internal void SetPosition(double fSeconds)
		{
			fPosition = fSeconds;
			swPlaying.Reset();
			if (psState == WMPPlayState.wmppsPlaying)
				swPlaying.Start();
		}

		internal void SetState(WMPPlayState psNew)
		{
			if (psNew == WMPPlayState.wmppsPlaying && mCurrent == null)
				return;
			fPosition = GetPosition();
			swPlaying.Reset();
			if (psNew == WMPPlayState.wmppsPlaying)
				swPlaying.Start();
			if (psNew == WMPPlayState.wmppsStopped)
				fPosition = 0;
			if (psNew == psState)
				return;
			psState = psNew;
			if (PlayStateChange != null)
				PlayStateChange(this, new _WMPOCXEvents_PlayStateChangeEvent());
		}

		/// <summary>
		/// At the end of the media: MediaEnded, then the next item of the playlist, or Stopped.
		/// </summary>
		private void tmEnd_Tick(object sender, EventArgs e)
		{
			if (psState != WMPPlayState.wmppsPlaying || mCurrent.duration <= 0 || GetPosition() < mCurrent.duration)
				return;
			SetState(WMPPlayState.wmppsMediaEnded);
			int nNext = plCurrent.IndexOf(mCurrent) + 1;
			if (nNext < plCurrent.count)
				Load(plCurrent[nNext], true);
			else
				SetState(WMPPlayState.wmppsStopped);
		}
		#endregion

		/// <summary>
		/// In place of the video: the media's name on black.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (mCurrent == null)
				return;
			StringFormat sfCentre = new StringFormat();
			sfCentre.Alignment = StringAlignment.Center;
			sfCentre.LineAlignment = StringAlignment.Center;
			e.Graphics.DrawString(mCurrent.name, Font, Brushes.White, ClientRectangle, sfCentre);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				tmEnd.Dispose();
			base.Dispose(disposing);
		}
	}
}
