/*
 * Builds a help URL from a context key and opens it with Program.OpenURL: the index command for
 * CTX_HelpIndex, otherwise the topics command plus the key's number.
 */
using System;
using System.Windows.Forms;

namespace SytaTix
{
	internal sealed class modHelp
	{
		public enum HelpCommands 
		{
			HelpTopics = 0x0001,	// Help window displays all help topics
			HelpIndex = 0x0003		// Help window displays the index
		}
		public enum HelpKeys
		{
			CTX_HelpIndex,
			CTX_Copy,
			CTX_Delete,
			CTX_Edit,
			CTX_Export,
			CTX_Group,
			CTX_Options,
			CTX_Play,
			CTX_ScanFiles,
			CTX_Search,
			CTX_Sort,
			CTX_DupeSearch
		}

		public static string GetHelpURL(HelpKeys cHelpKey)
		{
			string hurl;
			if (cHelpKey == HelpKeys.CTX_HelpIndex)
			{
				hurl = SytaTix.Properties.Resources.C_HelpURL + "?CMD=" + Convert.ToInt32(HelpCommands.HelpIndex).ToString();
			}
			else
			{
				// CTX_Copy is 1, so this adds "?CMD=1&KEY=1". Keys are numbered from zero in
				// declaration order, so reordering HelpKeys changes every URL.
				hurl = SytaTix.Properties.Resources.C_HelpURL + "?CMD=" + Convert.ToInt32(HelpCommands.HelpTopics).ToString() + "&KEY=" + Convert.ToInt32(cHelpKey).ToString();
			}
			return hurl;
		}

		public static void ShowHelp(HelpKeys cHelpKey)
		{
			Program.OpenURL(GetHelpURL(cHelpKey));
		}
	}
}
