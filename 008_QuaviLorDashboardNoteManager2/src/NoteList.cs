/*
 * Keeps notes in memory and saves or loads them as one binary file. The file starts with a 17-byte
 * text tag and the assembly's four version numbers as four-byte integers. Then comes a four-byte
 * note count, followed by each note's record as written by Note.SerializeData. Deserialize first
 * creates the file from the current list if it is missing, then replaces the list with the file's
 * contents.
 */
using System;
using System.IO;
using System.Collections;
using System.Reflection;

namespace QuaviLor.Dashboard.NoteManager2
{
	/// <summary>
	/// Summary description for NoteList.
	/// </summary>
	internal class NoteList
	{
		public int Count
		{
			get { return _notes.Count; }
		}
		
		public Note this[int Index]
		{
			get { return (Note)_notes[Index]; }
			set { _notes[Index] = value; }
		}
			
		private ArrayList _notes = new ArrayList();

		public NoteList()
		{
			
		}

		public void AddNote(string Data, NotePriority priority)
		{
			Note n = new Note();
			n.Data = Data;
			n.Priority = priority;
			_notes.Add(n);
		}

		public void AddNote(Note data)
		{
			_notes.Add(data);
		}

		/// <summary>
		/// Removes only the first note whose text equals Data exactly (ordinal ==). Later
		/// duplicates stay.
		/// </summary>
		public void RemoveNote(string Data)
		{
			for(int i = 0; i < _notes.Count; i++)
				if(((Note)_notes[i]).Data == Data)
				{
					_notes.RemoveAt(i);
					break;
				}
		}
		
		/// <summary>
		/// Returns the position of the first exact text match, or -1 when no note matches.
		/// </summary>
		public int FindNoteIndex(string Data)
		{
			for(int i = 0; i < _notes.Count; i++)
				if(((Note)_notes[i]).Data == Data)
					return i;
			return -1;
		}

		public void Serialize()
		{
			// The default file sits under the user's application-data folder. Its directory must
			// already exist, because FileMode.Create creates only the file.
			Serialize(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) 
				+ "\\Dashboard\\ComponentPrefs\\notemanager.dat");
		}

		public void Serialize(string Filename)
		{
			Assembly a = Assembly.GetExecutingAssembly();
			byte[] DHeader = System.Text.Encoding.UTF8.GetBytes("DASHBOARDNOTELIST");
			byte[] DMajor	= BitConverter.GetBytes(a.GetName().Version.Major);
			byte[] DMinor	= BitConverter.GetBytes(a.GetName().Version.Minor);
			byte[] DBuild	= BitConverter.GetBytes(a.GetName().Version.Build);
			byte[] DRev		= BitConverter.GetBytes(a.GetName().Version.Revision);

			FileStream fs = new FileStream(Filename, FileMode.Create, FileAccess.Write);
			// 17 tag bytes plus 16 version bytes make a 33-byte header, so the note count starts
			// at offset 33.
			fs.Write(DHeader, 0, 17);
			fs.Write(DMajor, 0, 4);
			fs.Write(DMinor, 0, 4);
			fs.Write(DBuild, 0, 4);
			fs.Write(DRev, 0, 4);
			SerializeData(fs);
			fs.Close();
		}

		public void Deserialize()
		{
			Deserialize(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) 
				+ "\\Dashboard\\ComponentPrefs\\notemanager.dat");
		}

		public void Deserialize(string Filename)
		{
			// A missing file is first written from the current list, so the read then returns that
			// same list. An empty list gives a count of zero.
			if(!File.Exists(Filename))
				Serialize(Filename);

			byte[] DHeader	= new byte[17];
			byte[] DMajor	= new byte[4];
			byte[] DMinor	= new byte[4];
			byte[] DBuild	= new byte[4];
			byte[] DRev		= new byte[4];
			FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read);
			fs.Read(DHeader, 0, 17);
			fs.Read(DMajor, 0, 4);
			fs.Read(DMinor, 0, 4);
			fs.Read(DBuild, 0, 4);
			fs.Read(DRev, 0, 4);
			// Only build and revision are passed on. Major and minor are read just to move past
			// them.
			int Build	= BitConverter.ToInt32(DBuild, 0);
			int Rev		= BitConverter.ToInt32(DRev, 0);
			try
			{
				DeserializeData(fs, Build, Rev);
			}
			finally
			{
				fs.Close();
			}
		}
					
		public void SerializeData(FileStream fs)
		{
			// The count is written before the records so DeserializeData knows how many records to
			// read.
			byte[] DCount = BitConverter.GetBytes(_notes.Count);
			fs.Write(DCount, 0, 4);

			for(int i = 0; i < _notes.Count; i++)
				((Note)_notes[i]).SerializeData(fs);
		}

		public void DeserializeData(FileStream fs, int nBuild, int nRev)
		{								
			byte[] DCount = new byte[4];
			fs.Read(DCount, 0, 4);
			int count = BitConverter.ToInt32(DCount, 0);
			// Existing notes are discarded first, so afterwards the list holds only what the file
			// contains.
			_notes.Clear();
			for(int i = 0; i < count; i++)
			{
				Note n = new Note();
				n.DeserializeData(fs, nBuild, nRev);
				_notes.Add(n);
			}
		}
	}

	/// <summary>
	/// Values 0 to 3 are what Note writes to files and what NoteForm's list positions follow, so
	/// reordering this enum changes both.
	/// </summary>
	enum NotePriority
	{
		Urgent,
		High,
		Normal,
		Low
	}
}
