using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Configuration;

namespace WixInstaller
{
    /// <summary>
    /// Builds the directory part of the installer listing from settings in the application
    /// configuration.
    /// </summary>
    class Helper
    {
        /// <summary>
        /// Convenience method to get the build architecture variable.
        /// </summary>
        public string GetBuildArchVar()
        {
            return ConfigurationManager.AppSettings["BuildArchVar"];
        }
        /// <summary>
        /// Convenience method to get the delivery location variable.
        /// </summary>
        public string GetDeliveryLocationVar()
        {
            return ConfigurationManager.AppSettings["DeliveryLocationVar"];
        }
        /// <summary>
        /// Convenience method to get the component id prefix.
        /// </summary>
        public string GetComponentIdPrefix()
        {
            return ConfigurationManager.AppSettings["ComponentIdPrefix"];
        }
        /// <summary>
        /// Convenience method to get the file id prefix.
        /// </summary>
        public string GetFileIdPrefix()
        {
            return ConfigurationManager.AppSettings["FileIdPrefix"];
        }

        /// <summary>
        /// Prints the directory structure from the range rootDir parameter.
        /// </summary>
        /// <param name="rootDir">The source directory.</param>
        /// <param name="deliveryLocationVar">The deliver location variable. Default: $(var.DeliveryLocation)</param>
        /// <param name="folderList">The folder list.</param>
        public string PrintDirectoryStructure(string rootDir, string deliveryLocationVar, IList<CFolder> folderList)
        {
            int indent = 0;
            StringBuilder sb = new StringBuilder();
            PrintDir(rootDir, rootDir, deliveryLocationVar, folderList, ref indent, sb);

            return sb.ToString();
        }


        /// <summary>
        /// Prints the directory structure from the supplied path variable.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="rootDir">The root source directory.</param>
        /// <param name="deliveryLocationVar">The delivery location variable</param>
        /// <param name="folderList">The folder list.</param>
        /// <param name="indent">The indent.</param>
        private void PrintDir(string path, string rootDir, string deliveryLocationVar, IList<CFolder> folderList, ref int indent, StringBuilder sb)
        {
            CFolder folder = GetCFolder(path, rootDir, deliveryLocationVar, folderList);
            // An excluded or unlisted folder is skipped together with its whole subtree, even if a
            // child is marked for inclusion.
            if (folder == null || !folder.IsInclude)
            {
                return;
            }

            int i;
            for (i = 0; i < indent; i++) { sb.Append(" "); }

            DirectoryInfo dirInfo = new DirectoryInfo(path);
            // A folder with subfolders gets an open tag and a later close tag; a leaf gets a
            // self-closing tag. The count covers all subfolders on disk, so a folder whose
            // subfolders are all excluded still gets an open and close pair.
            if (dirInfo.GetDirectories().Length > 0)
            {
                sb.Append(string.Format("<Directory Id=\"{0}\" Name=\"{1}\">", folder.Id, folder.Name));
                // Children are written two spaces deeper; the same amount is taken back before the
                // closing tag so indent returns to its entry value.
                indent += 2;
            }
            else
            {
                sb.Append(string.Format("<Directory Id=\"{0}\" Name=\"{1}\"/>", folder.Id, folder.Name));
            }
            sb.Append(Environment.NewLine);

            foreach (DirectoryInfo subDir in dirInfo.GetDirectories())
            {
                PrintDir(subDir.FullName, rootDir, deliveryLocationVar, folderList, ref indent, sb);
            }
            if (dirInfo.GetDirectories().Length > 0)
            {
                indent -= 2;
                for (i = 0; i < indent; i++) { sb.Append(" "); }
                sb.Append("</Directory>").Append(Environment.NewLine);
            }
        }

        /// <summary>
        /// Gets the folder from the folder list from matching the path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="deliveryLocationVar">The deliver location variable.</param>
        /// <param name="rootDir">The root source directory.</param>
        /// <param name="folderList">The folder list.</param>
        /// <returns>
        /// Returns the matching record of CFolder from the folder list based on the supplied path. Returns null if no
        /// matching record is found.
        /// </returns>
        private CFolder GetCFolder(string path, string rootDir, string deliveryLocationVar, IList<CFolder> folderList)
        {
            // The root is matched by exact string comparison and maps to the first list entry, so
            // folderList must be non-empty and its first item must describe rootDir; a trailing
            // slash or different casing falls through to the search below.
            if (path == rootDir)
            {
                return folderList[0];
            }

            foreach (CFolder cFolder in folderList)
            {
                // A folder path is stored with the delivery variable in place of the root;
                // swapping it back gives a real path, compared without case. For example
                // "$(var.DeliveryLocation)\bin" with root "C:\out" matches "C:\out\bin".
                if (cFolder.Path.Replace(deliveryLocationVar, rootDir).ToLower().Equals(path.ToLower()))
                {
                    return cFolder;
                }
            }

            return null;
        }
    }
}
