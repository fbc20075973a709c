// Stand-in for the media-player type library (a device), which cannot run here: media items read
// from their files, playlists kept in memory, and the controls that move the player's state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using AxWMPLib;

namespace WMPLib
{
	public enum WMPPlayState
	{
		wmppsUndefined = 0,
		wmppsStopped = 1,
		wmppsPaused = 2,
		wmppsPlaying = 3,
		wmppsMediaEnded = 8
	}

	/// <summary>
	/// A media item: its name is the file name, its duration in seconds comes from the file's
	/// header where the format states one (WAV, AVI), else 0.
	/// </summary>
	public class IWMPMedia
	{
		private string strSource;
		private double fDuration;

		internal IWMPMedia(string strPath)
		{
			strSource = strPath;
			try
			{
				using (BinaryReader brFile = new BinaryReader(File.OpenRead(strPath)))
				{
					if (Encoding.ASCII.GetString(brFile.ReadBytes(4)) != "RIFF")
						return;
					brFile.ReadInt32();
					string strForm = Encoding.ASCII.GetString(brFile.ReadBytes(4));
					if (strForm != "WAVE" && strForm != "AVI ")
						return;
					int nByteRate = 0;
					// Chunks: 4-byte id, 4-byte size, data padded to an even length.
					while (brFile.BaseStream.Position + 8 <= brFile.BaseStream.Length)
					{
						string strChunk = Encoding.ASCII.GetString(brFile.ReadBytes(4));
						int nSize = brFile.ReadInt32();
						long nNext = brFile.BaseStream.Position + nSize + (nSize & 1);
						// A list's chunks are read as if they followed its 4-byte type.
						if (strChunk == "LIST")
							nNext = brFile.BaseStream.Position + 4;
						else if (strChunk == "fmt ")
						{
							brFile.ReadBytes(8);
							nByteRate = brFile.ReadInt32();
						}
						else if (strChunk == "data" && nByteRate > 0)
						{
							fDuration = (double)nSize / nByteRate;
							return;
						}
						else if (strChunk == "avih")
						{
							// Microseconds per frame, then (12 bytes on) the number of frames.
							double fFrameSeconds = brFile.ReadInt32() / 1000000.0;
							brFile.ReadBytes(12);
							fDuration = fFrameSeconds * brFile.ReadInt32();
							return;
						}
						brFile.BaseStream.Position = nNext;
					}
				}
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}

		public string name
		{
			get { return Path.GetFileNameWithoutExtension(strSource); }
		}

		public string sourceURL
		{
			get { return strSource; }
		}

		public double duration
		{
			get { return fDuration; }
		}

		/// <summary>
		/// The attributes the file gives: Title, SourceURL and Duration; others are empty.
		/// </summary>
		public string getItemInfo(string strAttribute)
		{
			switch (strAttribute)
			{
				case "Title":
					return name;
				case "SourceURL":
					return sourceURL;
				case "Duration":
					return fDuration.ToString();
			}
			return "";
		}
	}

	/// <summary>
	/// A named list of media items.
	/// </summary>
	public class IWMPPlaylist
	{
		private string strName;
		private List<IWMPMedia> alItems = new List<IWMPMedia>();

		internal IWMPPlaylist(string strPlaylistName)
		{
			strName = strPlaylistName;
		}

		public string name
		{
			get { return strName; }
		}

		public int count
		{
			get { return alItems.Count; }
		}

		public IWMPMedia this[int nIndex]
		{
			get { return alItems[nIndex]; }
		}

		internal int IndexOf(IWMPMedia mItem)
		{
			return alItems.IndexOf(mItem);
		}

		public void appendItem(IWMPMedia mItem)
		{
			alItems.Add(mItem);
		}

		public void removeItem(IWMPMedia mItem)
		{
			alItems.Remove(mItem);
		}

		/// <summary>
		/// Only "SortAttribute" is kept: it sorts the items by that attribute of each item (stable).
		/// </summary>
		public void setItemInfo(string strAttribute, string strValue)
		{
			if (strAttribute == "SortAttribute")
				alItems = alItems.OrderBy(m => m.getItemInfo(strValue), StringComparer.CurrentCultureIgnoreCase).ToList();
		}
	}

	/// <summary>
	/// Playlists returned by a lookup.
	/// </summary>
	public class IWMPPlaylistArray
	{
		private List<IWMPPlaylist> alPlaylists;

		internal IWMPPlaylistArray(List<IWMPPlaylist> alFound)
		{
			alPlaylists = alFound;
		}

		public int count
		{
			get { return alPlaylists.Count; }
		}

		public IWMPPlaylist Item(int nIndex)
		{
			return alPlaylists[nIndex];
		}
	}

	/// <summary>
	/// The player's library of playlists, kept in memory.
	/// </summary>
	public class IWMPPlaylistCollection
	{
		private List<IWMPPlaylist> alPlaylists = new List<IWMPPlaylist>();

		internal IWMPPlaylistCollection()
		{
		}

		public IWMPPlaylistArray getAll()
		{
			return new IWMPPlaylistArray(new List<IWMPPlaylist>(alPlaylists));
		}

		public IWMPPlaylistArray getByName(string strName)
		{
			return new IWMPPlaylistArray(alPlaylists.FindAll(p => p.name == strName));
		}

		public IWMPPlaylist newPlaylist(string strName)
		{
			IWMPPlaylist plNew = new IWMPPlaylist(strName);
			alPlaylists.Add(plNew);
			return plNew;
		}

		public void remove(IWMPPlaylist plPlaylist)
		{
			alPlaylists.Remove(plPlaylist);
		}
	}

	/// <summary>
	/// Transport controls of one player.
	/// </summary>
	public class IWMPControls
	{
		private AxWindowsMediaPlayer wmpPlayer;

		internal IWMPControls(AxWindowsMediaPlayer wmpOwner)
		{
			wmpPlayer = wmpOwner;
		}

		public void play()
		{
			wmpPlayer.SetState(WMPPlayState.wmppsPlaying);
		}

		public void pause()
		{
			if (wmpPlayer.playState == WMPPlayState.wmppsPlaying)
				wmpPlayer.SetState(WMPPlayState.wmppsPaused);
		}

		public void stop()
		{
			wmpPlayer.SetState(WMPPlayState.wmppsStopped);
		}

		public void next()
		{
			wmpPlayer.Step(1);
		}

		public void previous()
		{
			wmpPlayer.Step(-1);
		}

		/// <summary>
		/// Plays an item of the current playlist from its start.
		/// </summary>
		public void playItem(IWMPMedia mItem)
		{
			if (wmpPlayer.currentPlaylist.IndexOf(mItem) < 0)
				throw new ArgumentException("The item is not in the current playlist.");
			wmpPlayer.Load(mItem, true);
		}

		/// <summary>
		/// Seconds from the start of the current media.
		/// </summary>
		public double currentPosition
		{
			get { return wmpPlayer.GetPosition(); }
			set { wmpPlayer.SetPosition(value); }
		}
	}
}
