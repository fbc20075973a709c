/*
 * Compiles DUL files into DLLs and caches the results by file content. GetComponentBinary hashes a
 * DUL file and looks the hash up in a list that is saved as XML under the user's application-data
 * folder. A match returns the stored DLL path. Otherwise the file is parsed and compiled into a
 * folder named by file name and hash, and the new entry is added and saved. While compiling, a
 * topmost dialog without a close box shows the component's title. Constructing DulComponents loads
 * the saved list, or writes the initial one if the XML file is absent.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using QuaviLor.Dul;

namespace QuaviLor.Dashboard
{
	public class DulCompilingForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;

		public string ComponentName
		{
			// Write-only; it replaces the designer's placeholder text, so set it before the form
			// is shown.
			set { label1.Text = value + " is a DUL component, and must be compiled. This may take a moment. Please wait."; }
		}

		public DulCompilingForm()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DulCompilingForm));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(48, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(416, 40);
			this.label1.TabIndex = 1;
			this.label1.Text = "Command Line is a DUL component, and must be compiled. This may take a moment. Pl" +
				"ease wait.";
			// 
			// DulCompilingForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(472, 50);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "DulCompilingForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Compiling Component";
			this.TopMost = true;
			this.ResumeLayout(false);

		}

	}

	public class DulComponents
	{
		private InnerDulComponents data = new InnerDulComponents();
		public InnerDulComponents Data { get { return data; } }

		public DulComponents()
		{
			String strFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dashboard\\DulComponents\\dulcomponents.xml";

			if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(strFile)))
				System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(strFile));

			// Writing the current data when the file is missing ensures later Deserialize calls
			// find a file.
			if (System.IO.File.Exists(strFile))
				this.Deserialize();
			else
				this.Serialize();
		}
		
		// XML serialization
		public void Serialize()
		{
			String strFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dashboard\\DulComponents\\dulcomponents.xml";
			DulComponentsSerializer.Serialize(ref data, strFile);
		}

		// XML deserializtion
		public void Deserialize()
		{
			String strFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dashboard\\DulComponents\\dulcomponents.xml";
			DulComponentsSerializer.Deserialize(ref data, strFile);
		}

		public static String GetHashValue(String strFile)
		{
			System.IO.StreamReader sr = new System.IO.StreamReader(strFile);
			String strBuffer = sr.ReadToEnd();
			sr.Close();

			// UTF-8 gives every char its bytes (one byte each for ASCII).
			byte[] aBuffer = System.Text.Encoding.UTF8.GetBytes(strBuffer);

			System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
			byte[] aMD5Output = md5.ComputeHash(aBuffer);

			// Slashes are removed because CreateComponentBinary uses this 24-character Base64 text
			// as a directory name, so the result may be shorter.
			return Convert.ToBase64String(aMD5Output).Replace("/", "").Replace("\\", "");
		}

		/// <summary>
		/// Returns a cached DLL path when an entry's hash equals this file's content hash; the
		/// first match wins. A null list or no match leads to compiling.
		/// </summary>
		public String GetComponentBinary(String strDulFile)
		{
			String strHashValue = GetHashValue(strDulFile);

			if (this.data.Components == null)
				return CreateComponentBinary(strDulFile, strHashValue);

			for (int i = 0; i < this.data.Components.Length; i++)
			{
				DulComponentClass component = this.data.Components[i];
				if (component.Hash == strHashValue)
					return component.ComponentBinary;
			}

			return CreateComponentBinary(strDulFile, strHashValue);
		}

		private String CreateComponentBinary(String strDulFile, String strHash)
		{
			// For a DUL file named Cmd.dul this gives ...\DulComponents\Cmd.dul\<hash>\Cmd.dll, so
			// each edited version gets its own folder.
			String strBinary = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dashboard\\DulComponents\\" + System.IO.Path.GetFileName(strDulFile) + "\\" + strHash + "\\" + System.IO.Path.GetFileNameWithoutExtension(strDulFile) + ".dll";
			MultiDulFile therule = new MultiDulFile();

			try
			{
				therule.Deserialize(strDulFile);
			}
			catch (System.InvalidOperationException)
			{
				System.Windows.Forms.MessageBox.Show("An error occurred loading this component. There is a syntax error in the DUL file.", "Load Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				// An empty string tells the caller that nothing was compiled.
				return "";
			}

			DulCompilingForm form = new DulCompilingForm();
			form.ComponentName = therule.theData.Version.AssemblyTitle;

			form.Show();
			// The window is painted before the blocking compile holds the UI thread (under Mono it
			// is mapped and painted only once its messages are handled).
			Application.DoEvents();
			form.Refresh();

			if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(strBinary)))
				System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(strBinary));

			// If CreateAssembly throws, nothing is recorded or saved and the exception propagates
			// after the dialog closes.
			try
			{
				DulCreator dulc = new DulCreator();
				dulc.Debug = true;
				dulc.ProjectFile = strDulFile;
				dulc.OutputFile = strBinary;
				dulc.CreateAssembly();

				// Add the "DLL".
				DulComponentClass component = new DulComponentClass();
				component.ComponentBinary = strBinary;
				component.Hash = strHash;

				this.data.AddComponent(component);

				// Serialize to the XML file.
				this.Serialize();
			}
			finally
			{
				form.Close();
			}

			return strBinary;
		}
	}
}
