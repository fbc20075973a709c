/*
 * Holds one note's text and priority, and writes or reads them as one binary record. The record is
 * a four-byte text length, the UTF-8 text bytes, then the priority as a four-byte integer.
 */
using System;
using System.IO;

namespace QuaviLor.Dashboard.NoteManager2
{
	/// <summary>
	/// Summary description for Note.
	/// </summary>
	internal class Note
	{
		public string Data
		{
			get { return _data; }
			set { _data = value; }
		}
		
		public NotePriority Priority
		{
			get { return _priority; }
			set { _priority = value; }
		}
		
		private string _data = "";
		private NotePriority _priority = NotePriority.Normal;
		
		public Note()
		{
			
		}
		
		public void SerializeData(FileStream fs)
		{
			// Bytewise get the data
			byte[] Data = System.Text.Encoding.UTF8.GetBytes(_data);
			byte[] DPriority = BitConverter.GetBytes(Convert.ToInt32(_priority));
			// The length counts UTF-8 bytes, not characters, so a text of "é" is written with a
			// length of 2.
			byte[] DLength = BitConverter.GetBytes(Data.Length);

			// Write it all
			fs.Write(DLength, 0, 4);
			fs.Write(Data, 0, Data.Length);
			fs.Write(DPriority, 0, 4);
		}
		
		/// <summary>
		/// The stream must be positioned at the start of a record written by SerializeData. It is
		/// left just past the priority, so the next record can be read straight after.
		/// </summary>
		public void DeserializeData(FileStream fs, int nBuild, int nRev)
		{
			byte[] Bytes = new byte[4]; // Temp integer holder
			byte[] BPriority = new byte[4]; // Priority

			fs.Read(Bytes, 0, 4); // Length
			byte[] Data = new byte[BitConverter.ToInt32(Bytes, 0)]; 
			fs.Read(Data, 0, Data.Length); 
			fs.Read(BPriority, 0, 4); 
			
			_data = System.Text.Encoding.UTF8.GetString(Data);
			// The integer maps back by enum order: 0 is Urgent, 1 High, 2 Normal and 3 Low.
			_priority = (NotePriority)BitConverter.ToInt32(BPriority, 0);
		}
	}
}
