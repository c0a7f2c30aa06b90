// Stand-in for KS.Common.DriveInfo (outside KS library that can't be had): maps a medium (volume name) to the drive
// holding it now, built on System.IO.DriveInfo. On Linux/Mono a drive is a mount point and its medium is the mount
// point's name ("/" for the root), so a stick mounted as /media/a/MUSIC has the medium MUSIC wherever it is mounted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace KS.Common
{
    public static class DriveInfo
    {
        private class Drive
        {
            public string Root;     // with trailing separator
            public string Label;
            public DriveType Type;
        }

        private static List<Drive> mDrives = new List<Drive>();
        private static readonly bool mUnix = Path.DirectorySeparatorChar == '/';

        private static string Label(System.IO.DriveInfo d)
        {
            if (!mUnix)
                return d.VolumeLabel;
            string name = Path.GetFileName(d.Name.TrimEnd('/'));
            return name == "" ? "/" : name;
        }

        /// <summary>Reads the ready drives and their media again.</summary>
        public static void DetectDrives()
        {
            var list = new List<Drive>();
            foreach (System.IO.DriveInfo d in System.IO.DriveInfo.GetDrives())
            {
                try
                {
                    if (d.IsReady)
                        list.Add(new Drive { Root = d.Name.BackSlash(true), Label = Label(d), Type = d.DriveType });
                }
                catch (Exception)
                {
                }
            }
            mDrives = list;
        }

        /// <summary>Detects the drives and returns the roots of the fixed ones.</summary>
        public static string[] GetFixedDrives()
        {
            DetectDrives();
            return mDrives.Where(d => d.Type == DriveType.Fixed).Select(d => d.Root).ToArray();
        }

        // The drive whose root is the longest prefix of path (null if none).
        private static Drive DriveOf(List<Drive> drives, string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            path = path.BackSlash(true);
            var cmp = mUnix ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            return drives.Where(d => path.StartsWith(d.Root, cmp)).OrderByDescending(d => d.Root.Length).FirstOrDefault();
        }

        /// <summary>The stored path moved onto the drive that holds medium now; "" when the medium is not there.</summary>
        public static string GetFullPath(string path, string medium)
        {
            if (string.IsNullOrEmpty(path))
                return "";
            if (path.StartsWith(@"\\"))
                return path;
            var drives = mDrives;
            if (string.IsNullOrEmpty(medium))
                return DriveOf(drives, path) == null ? "" : path;
            Drive drive = drives.FirstOrDefault(d => string.Equals(d.Label, medium, StringComparison.OrdinalIgnoreCase));
            if (drive == null)
                return "";
            Drive current = DriveOf(drives, path);
            if (current == drive)
                return path;
            string rest;
            if (path.Length >= 3 && path[1] == ':')
                rest = path.Substring(3);
            else if (medium == "/")
                rest = path.TrimStart('/');
            else
            {
                // The part below the old mount point: after the first path element named like the medium.
                string[] parts = path.Split('/');
                int i = Array.FindIndex(parts, p => string.Equals(p, medium, StringComparison.OrdinalIgnoreCase));
                if (i < 0)
                    return "";
                rest = string.Join("/", parts, i + 1, parts.Length - i - 1);
            }
            return drive.Root + rest;
        }

        /// <summary>True when a ready fixed or removable drive has no name or shares it with another one.</summary>
        public static bool HasEmptyOrDuplicateVolumeNames
        {
            get
            {
                var labels = mDrives.Where(d => d.Type == DriveType.Fixed || d.Type == DriveType.Removable).Select(d => d.Label ?? "").ToList();
                return labels.Any(l => l == "") || labels.Distinct(StringComparer.OrdinalIgnoreCase).Count() != labels.Count;
            }
        }

        /// <summary>True for a removable disk (also one reported as fixed: USB disks); any path on the drive is accepted.</summary>
        public static bool IsRemovableDiskPath(string path)
        {
            var all = new List<Drive>();
            foreach (System.IO.DriveInfo d in System.IO.DriveInfo.GetDrives())
                all.Add(new Drive { Root = d.Name.BackSlash(true), Type = d.DriveType });
            Drive drive = DriveOf(all, path);
            if (drive == null)
                return false;
            if (drive.Type == DriveType.Removable)
                return true;
            if (!mUnix)
                return false;
            if (drive.Root.StartsWith("/media/") || drive.Root.StartsWith("/run/media/"))
                return true;
            try
            {
                // The device mounted there, e.g. /dev/sdb1, and the "removable" flag of its disk (sdb).
                string mount = drive.Root == "/" ? "/" : drive.Root.TrimEnd('/');
                string device = File.ReadAllLines("/proc/mounts").Select(l => l.Split(' ')).Where(f => f.Length > 1 && f[1] == mount && f[0].StartsWith("/dev/")).Select(f => f[0]).LastOrDefault();
                if (device == null)
                    return false;
                string dev = Path.GetFileName(device);
                string disk = File.Exists("/sys/class/block/" + dev + "/partition") ? dev.TrimEnd("0123456789".ToCharArray()) : dev;
                if (!File.Exists("/sys/block/" + disk + "/removable"))
                    disk = disk.TrimEnd('p');
                return File.Exists("/sys/block/" + disk + "/removable") && File.ReadAllText("/sys/block/" + disk + "/removable").Trim() == "1";
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The medium (volume name) in the drive holding driveRoot; "" when none is ready there.</summary>
        public static string DriveLetter2Medium(string driveRoot)
        {
            Drive drive = DriveOf(mDrives, driveRoot);
            return drive == null ? "" : drive.Label ?? "";
        }
    }
}
