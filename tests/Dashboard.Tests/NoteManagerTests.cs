/*
 * Tests the note component as a ComponentContainer with PinLocation "None" loads it. The
 * constructor copies the component's DLL into "Downloaded Components" and lists it in prefs.xml,
 * and Dispose undoes both and deletes notemanager.dat. Each test seeds or inspects that file with
 * WriteDat and ReadDat, builds the component with LoadComponent, and drives its private handlers
 * by reflection through Call. Notes gives the on-screen order by sorting note controls by Top,
 * while the file keeps its own order, so tests can compare the two.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using QuaviLor.Dashboard;
using Xunit;

namespace QuaviLor.Dashboard.Tests
{
	/// <summary>
	/// Note Manager 3 as the program loads it: installed in "Downloaded Components", listed in
	/// prefs.xml and built by a None ComponentContainer; driven through its child controls.
	/// </summary>
	public class NoteManagerTests : IDisposable
	{
		const string strDll = "QuaviLor.Dashboard.NoteManager2.dll";
		string strDat = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dashboard", "ComponentPrefs", "notemanager.dat");
		string strInstalled = Path.Combine(Application.StartupPath, "Downloaded Components", strDll);
		Form frmHost;

		public NoteManagerTests()
		{
			FileRegistryChecks.CheckDirectories();
			Directory.CreateDirectory(Path.GetDirectoryName(strInstalled));
			File.Copy(Path.Combine(Application.StartupPath, "..", "components", strDll), strInstalled);
			// Lists the DLL under the None pin so the container built in LoadComponent finds and
			// loads it.
			SetInstalled(true);
		}

		public void Dispose()
		{
			// Releases the last host form, then removes the prefs entry, the installed copy and
			// the note file so the next test starts with no notes; File.Delete does nothing when a
			// file is absent.
			if (frmHost != null)
				frmHost.Dispose();
			SetInstalled(false);
			File.Delete(strInstalled);
			File.Delete(strDat);
		}

		[Fact]
		public void AddedNoteIsSavedAndComesBack()
		{
			Control cmp = LoadComponent();
			foreach (Control c in cmp.Controls)
				if (c is TextBox)
					c.Text = "Buy milk";
			// Pressing Enter in the add box, with a null sender, adds the typed text; the file
			// then records it at priority 2 (Normal), and a freshly loaded component reads it
			// back.
			Call(cmp, "_addEdit_KeyDown", null, new KeyEventArgs(Keys.Enter));
			Assert.Equal(new[] { "Buy milk/2" }, ReadDat());
			Assert.Equal(new[] { "Buy milk" }, Notes(LoadComponent()));
		}

		[Fact]
		public void NotesStackUrgentHighNormalLow()
		{
			// Written out of order as d Low, c Normal, a Urgent, b High; the display must sort
			// them by priority into a, b, c, d.
			WriteDat("d/3", "c/2", "a/0", "b/1");
			Control cmp = LoadComponent();
			Assert.Equal(new[] { "a", "b", "c", "d" }, Notes(cmp));
			// Four 18-pixel rows under the title, then the 20-pixel add row.
			Assert.Equal(20 + 4 * 18 + 20, cmp.Height);
		}

		[Fact]
		public void EditingInNoteFormChangesTextAndPriority()
		{
			WriteDat("a/2", "b/2");
			Control cmp = LoadComponent();
			Timer tmDialog = new Timer();
			tmDialog.Interval = 100;
			// The double-click opens NoteForm and blocks until it closes, so this Windows Forms
			// timer, ticking in that dialog's message loop, fills it in and closes it; OpenForms
			// is copied because closing a form changes the collection.
			tmDialog.Tick += delegate
			{
				foreach (Form frm in new System.Collections.ArrayList(Application.OpenForms))
					if (frm.GetType().Name == "NoteForm")
					{
						tmDialog.Stop();
						foreach (Control c in frm.Controls)
						{
							if (c is TextBox)
								c.Text = "b2";
							if (c is ComboBox)
								((ComboBox)c).SelectedIndex = 0;
						}
						frm.Close();
					}
			};
			tmDialog.Start();
			Call(NoteControl(cmp, "b"), "OnDoubleClick", EventArgs.Empty);
			// The file keeps the original order with b edited in place, while the display moves b2
			// above a because Urgent sorts first.
			Assert.Equal(new[] { "a/2", "b2/0" }, ReadDat());
			Assert.Equal(new[] { "b2", "a" }, Notes(cmp));
		}

		[Fact]
		public void DeletingRemovesTheNoteFromTheFile()
		{
			WriteDat("a/2", "b/1");
			Control cmp = LoadComponent();
			// The delete menu handler takes a null sender; afterwards both the file and the
			// displayed list hold only b.
			Call(NoteControl(cmp, "a"), "DeleteMenuClick", null, EventArgs.Empty);
			Assert.Equal(new[] { "b/1" }, ReadDat());
			Assert.Equal(new[] { "b" }, Notes(cmp));
		}

		void SetInstalled(bool bInstalled)
		{
			PrefsClass pc = new PrefsClass();
			PrefsSerializer.Deserialize(ref pc);
			// Removing first leaves a single entry whether or not an earlier run left one behind.
			pc.igNonePin.RemoveFeature(strDll);
			if (bInstalled)
				pc.igNonePin.AddFeature(strDll, 100, "Note Manager 3");
			PrefsSerializer.Serialize(ref pc);
		}

		/// <summary>
		/// A fresh host form and None container; returns the note component it loaded.
		/// </summary>
		Control LoadComponent()
		{
			// Only one host exists at a time; the previous one is disposed so its component does
			// not linger.
			if (frmHost != null)
				frmHost.Dispose();
			frmHost = new Form();
			frmHost.Show();
			ComponentContainer cc = new ComponentContainer();
			cc.PinLocation = "None";
			frmHost.Controls.Add(cc);
			cc.LoadApp();
			foreach (Control c in cc.Controls)
				if (c.GetType().Name == "NoteManagerControl")
					return c;
			// Null when the container loaded no NoteManagerControl, so callers then fail on their
			// first use of it.
			return null;
		}

		static void Call(object o, string strMethod, params object[] aArgs)
		{
			// GetMethod yields null for an unknown name, which gives a NullReferenceException; an
			// exception inside the handler comes out wrapped in TargetInvocationException.
			o.GetType().GetMethod(strMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, aArgs);
		}

		static string NoteText(Control nc)
		{
			// The control's Data property holds a note object whose own Data property is the note
			// text.
			object objNote = nc.GetType().GetProperty("Data").GetValue(nc, null);
			return (string)objNote.GetType().GetProperty("Data").GetValue(objNote, null);
		}

		static Control NoteControl(Control cmp, string strText)
		{
			foreach (Control c in cmp.Controls)
				if (c.GetType().Name == "NoteControl" && NoteText(c) == strText)
					return c;
			return null;
		}

		/// <summary>
		/// The note texts, top to bottom.
		/// </summary>
		static string[] Notes(Control cmp)
		{
			// Keyed by Top so Values come out top to bottom; two note controls at the same Top
			// would make Add throw on the duplicate key.
			SortedList<int, string> slNotes = new SortedList<int, string>();
			foreach (Control c in cmp.Controls)
				if (c.GetType().Name == "NoteControl")
					slNotes.Add(c.Top, NoteText(c));
			return new List<string>(slNotes.Values).ToArray();
		}

		/// <summary>
		/// The file's notes as "text/priority" (Urgent 0, High 1, Normal 2, Low 3).
		/// </summary>
		List<string> ReadDat()
		{
			List<string> alNotes = new List<string>();
			using (BinaryReader br = new BinaryReader(File.OpenRead(strDat)))
			{
				// Skips the header, which is the 17 bytes of "DASHBOARDNOTELIST" in UTF-8 followed
				// by the 16 bytes WriteDat fills with zeros.
				br.ReadBytes(17 + 16);
				// Next comes a count, then for each note an Int32 byte length, that many UTF-8
				// bytes and an Int32 priority; "a/2" is stored as 1, the byte of "a", then 2.
				for (int n = br.ReadInt32(); n > 0; n--)
				{
					string strText = Encoding.UTF8.GetString(br.ReadBytes(br.ReadInt32()));
					alNotes.Add(strText + "/" + br.ReadInt32());
				}
			}
			return alNotes;
		}

		void WriteDat(params string[] aNotes)
		{
			using (BinaryWriter bw = new BinaryWriter(File.Create(strDat)))
			{
				bw.Write(Encoding.UTF8.GetBytes("DASHBOARDNOTELIST"));
				bw.Write(new byte[16]);
				bw.Write(aNotes.Length);
				foreach (string strNote in aNotes)
				{
					// Takes the text before the first slash and the number after it, so a text
					// containing "/" cannot be written this way.
					byte[] abText = Encoding.UTF8.GetBytes(strNote.Split('/')[0]);
					// Write(byte[]) adds no length of its own, so the length is written explicitly
					// first.
					bw.Write(abText.Length);
					bw.Write(abText);
					bw.Write(int.Parse(strNote.Split('/')[1]));
				}
			}
		}
	}
}
