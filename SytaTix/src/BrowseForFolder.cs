using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SytaTix
{
	/// <summary>
	/// Derives from FolderNameEditor only to reach its nested FolderBrowser class.
	/// </summary>
	public class BrowseForFolder:FolderNameEditor 
	{
		FolderBrowser bDialog;

		public BrowseForFolder()
		{
			bDialog = new FolderBrowser();	
		}

		/// <summary>
		/// Each call resets title, start location and style, so one instance can be reused. A
		/// cancelled dialog gives "".
		/// </summary>
		public string browseDialog(string sTitle, IWin32Window OwnerHwnd)
		{
			bDialog.Description = sTitle;
			bDialog.StartLocation = FolderBrowserFolder.MyComputer;
			bDialog.Style = FolderBrowserStyles.RestrictToDomain;

			if (bDialog.ShowDialog(OwnerHwnd) != DialogResult.OK)
				return "";
			return bDialog.DirectoryPath;
		}  //End browseDialog
		
		~BrowseForFolder() 
		{
			bDialog.Dispose();
		}  //End finalize

	}  //End class
}  //End namespace
