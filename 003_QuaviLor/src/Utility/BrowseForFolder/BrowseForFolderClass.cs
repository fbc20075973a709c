using System.Windows.Forms.Design;

namespace Utility.BrowseForFolder
{
	/// <summary>
	/// The Browse For Folder class creates its own folder browser object.
	/// </summary>
	public class BrowseForFolderClass : FolderNameEditor
	{
		/// <summary>
		/// Kept in a field so that the finalizer can dispose it.
		/// </summary>
		private System.Windows.Forms.FolderBrowserDialog myFolderBrowser;
		
		/// <summary>
		/// Creates a Browse For Folder Dialog box object and shows it.
		/// </summary>
		/// <param name="title">The string that is the title of the Browse for Folder dialog box.</param>
		/// <returns>A string that is the folder chosen.</returns>
		public string BrowseForFolder(string title) 
		{
            if (myFolderBrowser != null)
                myFolderBrowser.Dispose();
            myFolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
			myFolderBrowser.Description = title;
			// The dialog result is ignored, so Cancel returns whatever SelectedPath holds.
			myFolderBrowser.ShowDialog();

            string returnString = myFolderBrowser.SelectedPath;

            // Append the trailing "\" (if needed)
            if (returnString.Length > 0 && returnString.Substring(returnString.Length - 1, 1) != @"\")
            {
                returnString += @"\";
            }

            return returnString;
		}

		/// <summary>
		/// The finalizer runs on the finalizer thread, so disposal timing is nondeterministic.
		/// </summary>
		~BrowseForFolderClass()
		{
			if (myFolderBrowser != null)
			{
				myFolderBrowser.Dispose();
			}
		}
	}
}
