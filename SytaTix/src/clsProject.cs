/*
 * Holds the program settings as properties and moves them to and from the registry, with one key
 * name per property. Reset puts in the defaults, ReadSettings lays each stored value over the
 * current one, and WriteSettings stores them back, so Reset has to run before ReadSettings for its
 * defaults to fill settings that were never saved. Booleans are stored as integers through
 * Bool2Int and read back with SafeBool, and the player choice is stored as its enum number.
 * IsInMP3Path tests a path against the music folder setting.
 */
using System;
using System.IO;
using KS.Common;

namespace SytaTix
{
    /// <summary>
    /// The program settings (database, music folder, player, audio device, album art, power and
    /// ID3 options), kept in the registry through Program.GetMySetting/SaveMySetting.
    /// </summary>
    public class clsProject
    {
        /// <summary>
        /// Saved as its number (Internal 0, WinAmp 1, Other 2), so reordering or inserting members
        /// changes what the stored settings mean.
        /// </summary>
        public enum enuPlayers
        {
            Internal,
            WinAmp,
            Other
        }

        public string DBPath { get; set; }
        public string MP3SearchPath { get; set; }
        public enuPlayers Player { get; set; }
        public string WinampPath { get; set; }
        public string PlayerCommandline { get; set; }
        // Argument templates for the other player; "$FILE" is replaced by the file path.
        public string PlayerParamsPlay { get; set; }
        public string PlayerParamsEnqueue { get; set; }
        // BASS or ASIO device name and ASIO channel name; "" means the default device.
        public string AudioDevice { get; set; }
        public string AsioChannel { get; set; }
        public bool AutoDownloadAlbumArt { get; set; }
        public string AlbumArtToolPath { get; set; }
        public bool DisableSystemSleep { get; set; }
        public bool DisableSystemScreensaver { get; set; }
        // "V1" or "V2": the ID3 version used for files that have no tag yet.
        public string ReadID3Version { get; set; }

        public void Reset()
        {
            DBPath = "";
            MP3SearchPath = "";
            Player = enuPlayers.Internal;
            WinampPath = "";
            PlayerCommandline = "";
            // The default puts the path in quotes, so a path with spaces reaches the player as one
            // argument.
            PlayerParamsPlay = "\"$FILE\"";
            PlayerParamsEnqueue = "";
            AudioDevice = "";
            AsioChannel = "";
            AutoDownloadAlbumArt = false;
            AlbumArtToolPath = "";
            DisableSystemSleep = true;
            DisableSystemScreensaver = false;
            ReadID3Version = "V2";
        }

        /// <summary>
        /// Reads every setting; a missing value keeps the current one (the Reset defaults).
        /// </summary>
        public void ReadSettings()
        {
            // Each read passes the current value as its fallback, so the result for a missing key
            // depends on what Reset or an earlier read left.
            DBPath = Program.GetMySetting("DBPath", DBPath).SafeString();
            MP3SearchPath = Program.GetMySetting("MP3SearchPath", MP3SearchPath).SafeString();
            // The cast does not check the range: a stored 7 gives an enuPlayers value that matches
            // none of the three members.
            Player = (enuPlayers)Program.GetMySetting("Player", (int)Player).SafeInt();
            WinampPath = Program.GetMySetting("WinampPath", WinampPath).SafeString();
            PlayerCommandline = Program.GetMySetting("PlayerCommandline", PlayerCommandline).SafeString();
            PlayerParamsPlay = Program.GetMySetting("PlayerParamsPlay", PlayerParamsPlay).SafeString();
            PlayerParamsEnqueue = Program.GetMySetting("PlayerParamsEnqueue", PlayerParamsEnqueue).SafeString();
            AudioDevice = Program.GetMySetting("AudioDevice", AudioDevice).SafeString();
            AsioChannel = Program.GetMySetting("AsioChannel", AsioChannel).SafeString();
            // The fallback goes in as 0 or 1 and comes back through SafeBool, the same integer
            // form that WriteSettings stores.
            AutoDownloadAlbumArt = Program.GetMySetting("AutoDownloadAlbumArt", AutoDownloadAlbumArt.Bool2Int()).SafeBool();
            AlbumArtToolPath = Program.GetMySetting("AlbumArtToolPath", AlbumArtToolPath).SafeString();
            DisableSystemSleep = Program.GetMySetting("DisableSystemSleep", DisableSystemSleep.Bool2Int()).SafeBool();
            DisableSystemScreensaver = Program.GetMySetting("DisableSystemScreensaver", DisableSystemScreensaver.Bool2Int()).SafeBool();
            ReadID3Version = Program.GetMySetting("ReadID3Version", ReadID3Version).SafeString();
        }

        /// <summary>
        /// Key names must stay identical to those in ReadSettings, or a saved value is not found
        /// and the fallback is read instead.
        /// </summary>
        public void WriteSettings()
        {
            Program.SaveMySetting("DBPath", DBPath);
            Program.SaveMySetting("MP3SearchPath", MP3SearchPath);
            Program.SaveMySetting("Player", (int)Player);
            Program.SaveMySetting("WinampPath", WinampPath);
            Program.SaveMySetting("PlayerCommandline", PlayerCommandline);
            Program.SaveMySetting("PlayerParamsPlay", PlayerParamsPlay);
            Program.SaveMySetting("PlayerParamsEnqueue", PlayerParamsEnqueue);
            Program.SaveMySetting("AudioDevice", AudioDevice);
            Program.SaveMySetting("AsioChannel", AsioChannel);
            Program.SaveMySetting("AutoDownloadAlbumArt", AutoDownloadAlbumArt.Bool2Int());
            Program.SaveMySetting("AlbumArtToolPath", AlbumArtToolPath);
            Program.SaveMySetting("DisableSystemSleep", DisableSystemSleep.Bool2Int());
            Program.SaveMySetting("DisableSystemScreensaver", DisableSystemScreensaver.Bool2Int());
            Program.SaveMySetting("ReadID3Version", ReadID3Version);
        }

        public bool IsRemovableDiskPath(string path)
        {
            return KS.Common.DriveInfo.IsRemovableDiskPath(path);
        }

        /// <summary>
        /// True when path lies in the music folder or below it.
        /// </summary>
        public bool IsInMP3Path(string path)
        {
            string root = MP3SearchPath;
            if (root == "" || path == null)
                return false;
            // The trailing separator keeps sibling folders apart: with the music folder C:\Music,
            // the path C:\Music2\a.mp3 fails against C:\Music\ while C:\Music\Rock\a.mp3 passes.
            // The folder path itself, written without a separator, does not count as inside.
            if (root[root.Length - 1] != Path.DirectorySeparatorChar)
                root += Path.DirectorySeparatorChar;
            // Where the separator is a backslash the comparison ignores case, so D:\MUSIC\x.mp3
            // matches D:\Music\; elsewhere case must match exactly.
            StringComparison cmp = (Path.DirectorySeparatorChar == '\\') ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return path.StartsWith(root, cmp);
        }
    }
}
