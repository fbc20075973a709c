/*
 * Copies the media component and its AxWMPLib dependency from ../components into the component
 * folder. It writes prefs.xml with that single component at height 68 and loads it on a shown
 * form. Tests drop generated files on the control through its protected drag handlers. They read
 * play state, progress and buttons from private fields by reflection and answer modal dialogs from
 * timers. Each instance gets its own temp folder for media files, which Dispose deletes with the
 * copied DLLs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace QuaviLor.Dashboard.Tests
{
	/// <summary>
	/// Media Player 10 on the media-player stand-in, loaded from prefs.xml by a ComponentContainer
	/// on a shown form and driven through its own handlers and child controls.
	/// </summary>
	public class MediaPlayerTests : IDisposable
	{
		/// <summary>
		/// Index 0 is the component listed in prefs.xml; both DLLs are copied in and deleted again.
		/// </summary>
		private static readonly string[] astrDlls = { "QuaviLor.Dashboard.MediaPlayer10.dll", "AxWMPLib.dll" };
		private string strComponentDir = Path.Combine(Application.StartupPath, "Downloaded Components");
		private string strTemp = Path.Combine(Path.GetTempPath(), "wmptest-" + Guid.NewGuid().ToString("N"));
		private Form frmHost = new Form();
		private Control wmp10;

		public MediaPlayerTests()
		{
			Directory.CreateDirectory(strComponentDir);
			Directory.CreateDirectory(strTemp);
			foreach (string strDll in astrDlls)
				File.Copy(Path.Combine(Application.StartupPath, "..", "components", strDll), Path.Combine(strComponentDir, strDll), true);
			Directory.CreateDirectory(Path.GetDirectoryName(PrefsSerializer.PrefsFile));
			PrefsClass pc = new PrefsClass();
			pc.igNonePin.AddFeature(astrDlls[0], 68, "Media Player 10");
			PrefsSerializer.Serialize(ref pc);

			ComponentContainer cc = new ComponentContainer();
			cc.PinLocation = "None";
			frmHost.Controls.Add(cc);
			frmHost.Show();
			Assert.Empty(cc.LoadApp());
			// The component type lives in a DLL loaded at run time, so it is found by name.
			wmp10 = cc.Controls.Cast<Control>().First(c => c.GetType().Name == "WmpControl");
		}

		public void Dispose()
		{
			frmHost.Dispose();
			foreach (string strDll in astrDlls)
				File.Delete(Path.Combine(strComponentDir, strDll));
			Directory.Delete(strTemp, true);
		}

		private static object Field(object o, string strName)
		{
			return o.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private string PlayState()
		{
			// The private wmp field holds the player. Its playState enum prints as its name, e.g.
			// "wmppsPlaying".
			object wmp = Field(wmp10, "wmp");
			return wmp.GetType().GetProperty("playState").GetValue(wmp).ToString();
		}

		private Button TransportButton(string strText)
		{
			// Buttons are found by caption, so changing a caption breaks the lookup.
			return ((Control)Field(wmp10, "buttonsPanel1")).Controls.OfType<Button>().First(b => b.Text == strText);
		}

		/// <summary>
		/// A file dropped as Mono's X11 drag and drop hands it over: FileDrop plus FileNameW.
		/// </summary>
		private void Drop(string strFile)
		{
			DataObject d = new DataObject(DataFormats.FileDrop, new string[] { strFile });
			d.SetData("FileNameW", strFile);
			DragEventArgs e = new DragEventArgs(d, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
			typeof(Control).GetMethod("OnDragEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wmp10, new object[] { e });
			// The drop is only sent once DragEnter has granted Copy.
			Assert.Equal(DragDropEffects.Copy, e.Effect);
			typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wmp10, new object[] { e });
		}

		/// <summary>
		/// A mono 8 kHz 8-bit WAV of nSeconds.
		/// </summary>
		private string Wav(string strName, int nSeconds)
		{
			string strFile = Path.Combine(strTemp, strName);
			using (BinaryWriter bw = new BinaryWriter(File.Create(strFile)))
			{
				// The RIFF size is 36 header bytes plus the data. The fmt chunk is 16 bytes: PCM,
				// one channel, 8000 Hz, byte rate 8000, block align 1, 8 bits. IWMPMedia skips the
				// first 8 fmt bytes to reach the byte rate, so 3 seconds give 24000 / 8000 = 3.0
				// s.
				bw.Write("RIFF".ToCharArray()); bw.Write(36 + 8000 * nSeconds); bw.Write("WAVEfmt ".ToCharArray());
				bw.Write(16); bw.Write((short)1); bw.Write((short)1); bw.Write(8000); bw.Write(8000); bw.Write((short)1); bw.Write((short)8);
				bw.Write("data".ToCharArray()); bw.Write(8000 * nSeconds); bw.Write(new byte[8000 * nSeconds]);
			}
			return strFile;
		}

		private static void Pump(int nMilliseconds)
		{
			// Pumping messages lets the component's timers run while the test waits.
			DateTime dtEnd = DateTime.Now.AddMilliseconds(nMilliseconds);
			while (DateTime.Now < dtEnd)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		/// <summary>
		/// Runs aHandle on the next modal form (not frmNot) from a timer.
		/// </summary>
		private static void OnDialog(Form frmNot, Action<Form> aHandle)
		{
			// Polls every 500 ms. It disposes itself before calling aHandle, so the handler runs
			// once, on the newest modal form that is not frmNot; a null frmNot matches any modal
			// form.
			Timer t = new Timer();
			t.Interval = 500;
			t.Tick += delegate
			{
				Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x != frmNot && x.Modal);
				if (f == null)
					return;
				t.Dispose();
				aHandle(f);
			};
			t.Start();
		}

		[Fact]
		public void DroppedWavPlaysAndVideoGrowsTheComponent()
		{
			// A 3-second WAV starts playing; audio keeps the component at 68 pixels.
			Drop(Wav("song.wav", 3));
			Assert.Equal("wmppsPlaying", PlayState());
			Assert.True(TransportButton("||").Visible);
			Assert.Equal(68, wmp10.Height);

			string strVideo = Path.Combine(strTemp, "clip.avi");
			// An empty file is enough. ReadBytes returns no bytes, so the RIFF check fails and the
			// duration stays 0.
			File.WriteAllText(strVideo, "");
			Drop(strVideo);
			Assert.Equal(192, wmp10.Height);

			// Upper-case .WAV is still audio, and the height returns to 68.
			Drop(Wav("LOUD.WAV", 1));
			Assert.Equal(68, wmp10.Height);
		}

		[Fact]
		public void NonMediaFileIsRefusedWithItsMessage()
		{
			string strFile = Path.Combine(strTemp, "notes.txt");
			File.WriteAllText(strFile, "text");
			string strCaption = null;
			// Registered before Drop, because the refusal message box is modal and Drop does not
			// return until it closes.
			OnDialog(null, f => { strCaption = f.Text; f.Close(); });
			Drop(strFile);
			Assert.NotNull(strCaption);
			Assert.Equal("wmppsStopped", PlayState());
		}

		[Fact]
		public void StopOrTheEndOfTheTitleResetsTheProgress()
		{
			Drop(Wav("song.wav", 3));
			// 1.5 s into a 3-second song, the progress must be above 0.
			Pump(1500);
			Control pc = (Control)Field(wmp10, "progressControl1");
			Assert.True((int)pc.GetType().GetProperty("Value").GetValue(pc) > 0);
			TransportButton("[]").PerformClick();
			Assert.Equal(0, (int)pc.GetType().GetProperty("Value").GetValue(pc));
			Assert.True(TransportButton(">").Visible);

			// A title that plays to its end does the same.
			Drop(Wav("short.wav", 1));
			// 1.8 s gives the 1-second title time to reach its end.
			Pump(1800);
			Assert.Equal("wmppsStopped", PlayState());
			Assert.Equal(0, (int)pc.GetType().GetProperty("Value").GetValue(pc));
			Assert.True(TransportButton(">").Visible);
		}

		[Fact]
		public void PlaylistsDialogAddsAndRemovesTracksAndPlaylists()
		{
			string strSong = Wav("song.wav", 1);
			string strAfterAdd = null, strAfterRemove = null, strAfterDelete = null;
			// Registered before ShowPreferences, which blocks in the modal playlists dialog. Every
			// step runs inside the handler, and the results are kept in strings that are asserted
			// once the dialog closes.
			OnDialog(frmHost, frmPl =>
			{
				try
				{
					ListBox lb = frmPl.Controls.OfType<ListBox>().First();
					ComboBox dd = frmPl.Controls.OfType<ComboBox>().First();
					Func<string, Button> btn = s => frmPl.Controls.OfType<Button>().First(b => b.Text == s);
					Control pnNew = frmPl.Controls["pnPL"];
					btn("Add PL").PerformClick();
					pnNew.Controls.OfType<TextBox>().First().Text = "Road Trip";
					pnNew.Controls.OfType<Button>().First(b => b.Text == "Add").PerformClick();
					// Registered before "+" opens the file dialog; its focused combo box takes the
					// file name.
					OnDialog(frmPl, fd =>
					{
						fd.Controls.OfType<ComboBox>().First(c => c.Focused).Text = strSong;
						fd.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
					});
					btn("+").PerformClick();
					strAfterAdd = dd.Text + ":" + string.Join(",", lb.Items.Cast<object>());
					lb.SelectedIndex = 0;
					btn("-").PerformClick();
					strAfterRemove = string.Join(",", lb.Items.Cast<object>());
					// The confirmation box is answered before Del PL opens it. "&" is stripped
					// from the mnemonic caption.
					OnDialog(frmPl, fmb => fmb.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick());
					btn("Del PL").PerformClick();
					strAfterDelete = dd.Items.Count.ToString();
				}
				finally
				{
					// Closing in finally lets ShowPreferences return even when a step throws.
					frmPl.Close();
				}
			});
			((QuaviLor.Dashboard.Components.ComponentControl)wmp10).ShowPreferences();
			Assert.Equal("Road Trip:song ()", strAfterAdd);
			Assert.Equal("", strAfterRemove);
			Assert.Equal("0", strAfterDelete);
		}
	}
}
