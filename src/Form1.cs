/*
 * Builds and edits a table of folders and files under a chosen root folder and turns it into
 * installer component XML. A disk scan (GetTreeFolder) or a saved text file (getDataFromFile)
 * yields a list of CFolder objects, each holding its CFile children, which populateDataToTable
 * writes into dgvComponents as a folder row followed by its file rows. getDataFromTable reads the
 * grid back into the same shape, filling blank ids, GUIDs, file ids and sources and inheriting
 * settings from parent folders; save, reload, Auto Gen and both XML exports all go through it.
 * Paths in the grid carry the root variable text in place of the on-disk root, so rootFolder and
 * tbRootVar must agree with the rows when a reload runs. Ticking a folder's include box pushes the
 * same value to everything under it through a one-shot timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace WixInstaller
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Field delimiter for the saved text format; getDataFromFile tells folder lines from file
        /// lines only by how many fields a line splits into on this character.
        /// </summary>
        private const string SEPARATOR = "|";
        /// <summary>
        /// Path of the text file last chosen in Save As or Open; saveData writes to it.
        /// </summary>
        private string fileSaved;
        /// <summary>
        /// Absolute root on disk; GetTreeFolder replaces this text with tbRootVar's text in every
        /// stored path.
        /// </summary>
        private string rootFolder;
        private string currentDir;
        /// <summary>
        /// Set while timer1_Tick propagates an include value, so the propagation cannot start a
        /// second time while it is running.
        /// </summary>
        private bool isCellTimerChecking;
        /// <summary>
        /// Cell recorded by dgvComponents_CellLeave for timer1_Tick to read; -1 means nothing is
        /// pending.
        /// </summary>
        private int lastRowIndex = -1;
        private int lastColIndex = -1;

        public Form1()
        {
            // InitializeComponent must run first, since it creates tbRootVar used on the next
            // lines.
            InitializeComponent();
            currentDir = Directory.GetCurrentDirectory();
            // Pre-fills the root variable from Helper, so a scan made before the user edits it
            // already stores paths with this variable.
            tbRootVar.Text = new Helper().GetDeliveryLocationVar();            
        }

        /// <summary>
        /// Scans a newly chosen folder and shows it with the id, GUID, file id and source cells
        /// empty; Auto Gen or an export fills them later.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            rootFolder = folderBrowserDialog1.SelectedPath;
            tbRootFolder.Text = rootFolder;
            if (!string.IsNullOrEmpty(rootFolder))
            {
                IList<CFolder> folderList = new List<CFolder>();
                GetTreeFolder(rootFolder, folderList);

                populateDataToTable(folderList);
            }
        }

        /// <summary>
        /// Clears the grid and writes each folder's row before its files' rows, so a file row
        /// always follows its own folder row; getDataFromTable relies on this order to attach
        /// files. Columns by index: 0 path, 1 name, 2 component id, 3 GUID, 4 directory, 5 feature,
        /// 6 condition, 7 file id, 8 source, 9 include, 10 is-folder; folder rows leave 3, 7 and 8
        /// empty.
        /// </summary>
        private void populateDataToTable(IList<CFolder> folderList)
        {
            dgvComponents.Rows.Clear();
            int row = 0;
            int folderNo = 0;
            int fileTotalNo = 0;
            foreach (CFolder folder in folderList)
            {
                dgvComponents.Rows.Add();
                folderNo++;
                dgvComponents.Rows[row].Cells[0].Value = folder.Path;
                dgvComponents.Rows[row].Cells[1].Value = folder.Name;
                dgvComponents.Rows[row].Cells[2].Value = folder.Id;
                dgvComponents.Rows[row].Cells[4].Value = folder.Directory;
                dgvComponents.Rows[row].Cells[5].Value = folder.Feature;
                dgvComponents.Rows[row].Cells[6].Value = folder.Condition;
                dgvComponents.Rows[row].Cells[9].Value = folder.IsInclude;
                // Column 10 is the only marker that tells folder rows from file rows when the grid
                // is read back.
                dgvComponents.Rows[row].Cells[10].Value = true;
                row++;

                foreach (CFile f in folder.FileComponents)
                {
                    dgvComponents.Rows.Add();
                    fileTotalNo++;

                    dgvComponents.Rows[row].Cells[0].Value = f.Path;
                    dgvComponents.Rows[row].Cells[1].Value = f.Name;
                    dgvComponents.Rows[row].Cells[2].Value = f.Id;
                    dgvComponents.Rows[row].Cells[3].Value = f.GuidStr;
                    dgvComponents.Rows[row].Cells[4].Value = f.Directory;
                    dgvComponents.Rows[row].Cells[5].Value = f.Feature;
                    dgvComponents.Rows[row].Cells[6].Value = f.Condition;
                    dgvComponents.Rows[row].Cells[7].Value = f.FileId;
                    dgvComponents.Rows[row].Cells[8].Value = f.Source;
                    dgvComponents.Rows[row].Cells[9].Value = f.IsInclude;
                    dgvComponents.Rows[row].Cells[10].Value = false;
                    row++;
                }
            }

            // For example, a root with one subfolder and three files anywhere below it shows
            // "Folder No: 2; File No: 3".
            this.toolStripStatusLabel1.Text = "Root Folder: " + this.rootFolder + "; Folder No: " + folderNo + "; File No: " + fileTotalNo;
        }

        /// <summary>
        /// Walks the tree depth-first, adding each folder before recursing into its subfolders, so
        /// every parent precedes its children in folderList. Files get their directory's path,
        /// which matches the containing folder's own Path and is the key used later to attach files
        /// to folders.
        /// </summary>
        private void GetTreeFolder(string dir, IList<CFolder> folderList)
        {
            DirectoryInfo folder = new DirectoryInfo(dir);

            CFolder cFolder = new CFolder();
            cFolder.Name = folder.Name;
            // Paths are stored with the root folder replaced by the root variable. This makes
            // saved data and generated ids independent of where the tree lies on disk. The match
            // is case-sensitive, so the root folder must match the real path's casing.
            cFolder.Path = folder.FullName.Replace(rootFolder, tbRootVar.Text);
            cFolder.FileComponents = new List<CFile>();
            cFolder.IsInclude = true;
            folderList.Add(cFolder);

            // Only names, paths and the include flag are set here; ids and other settings stay
            // unset until getDataFromTable or a reload copies them in.
            FileInfo[] files = folder.GetFiles();
            foreach (FileInfo file in files)
            {
                CFile cFile = new CFile();
                cFile.Name = file.Name;
                cFile.Path = file.DirectoryName.Replace(rootFolder, tbRootVar.Text);
                cFile.IsInclude = true;
                cFolder.FileComponents.Add(cFile);
            }

            DirectoryInfo[] folders = folder.GetDirectories();
            foreach (DirectoryInfo dirInfo in folders)
            {
                GetTreeFolder(dirInfo.FullName, folderList);
            }
        }

        /// <summary>
        /// Rounds the grid through getDataFromTable and back, which keeps every filled cell and
        /// fills the blank ones.
        /// </summary>
        private void btnAutoGen_Click(object sender, EventArgs e)
        {
            // rootFolder is refreshed from the text box for the status line and for the first line
            // of a later save.
            rootFolder = tbRootFolder.Text.TrimEnd('\\');
            IList<CFolder> folderList = getDataFromTable();
            populateDataToTable(folderList);
        }
        
        /// <summary>
        /// Rebuilds the folder list from the grid rows in order. Folder rows become CFolder
        /// entries; file rows are attached to the folder whose Path matches theirs ignoring case,
        /// so a file row with no earlier matching folder row is left out of the result. Blank cells
        /// are filled: file rows get component id, GUID, file id and source, folder rows get an id
        /// from their path, and blank feature and condition, plus directory for files, are taken
        /// from the parent.
        /// </summary>
        private IList<CFolder> getDataFromTable()
        {
            IList<CFolder> folderList = new List<CFolder>();
            int rowNo = dgvComponents.Rows.Count;
            Helper help = new Helper();
            // Lowercased ids drawn so far in this call, so two default ids differing only in case
            // count as a clash.
            HashSet<string> idSet = new HashSet<string>();
            for (int i = 0; i < rowNo; i++)
            {
                string path = dgvComponents.Rows[i].Cells[0].Value.ToString();
                string name = dgvComponents.Rows[i].Cells[1].Value.ToString();
                string id = string.Empty;
                // Names over 68 characters are cut to their last 40 characters plus 10 hex digits
                // of a fresh GUID before the suffix below, so a 90-character name gives a
                // 50-character stem.
                if (name.Length > 68)
                {
                    id = name.Substring(name.Length - 40) + Guid.NewGuid().ToString().Replace("-", "").Substring(0, 10);
                }
                string defaultId = string.IsNullOrEmpty(id) ? name : id;
                // Hyphens become underscores and spaces are dropped, then "_" and the first 8
                // characters of a new GUID are appended: "my-file v2.dll" becomes "my_filev2.dll_"
                // followed by 8 hex digits. Every row draws one, folders included, though only
                // file rows use it.
                defaultId = defaultId.Replace("-", "_").Replace(" ", "") + "_" + Guid.NewGuid().ToString().Substring(0, 8).ToLower();
                // On a clash the id is cut to at most 50 characters and 10 more hex digits are
                // appended, repeating until it is not in idSet.
                while (idSet.Contains(defaultId.ToLower()))
                {
                    int maxLength = defaultId.Length > 50 ? 50 : defaultId.Length;
                    defaultId = defaultId.Substring(0, maxLength) + Guid.NewGuid().ToString().Replace("-", "").Substring(0, 10);
                }
                idSet.Add(defaultId.ToLower());
                // A null cell, such as one left empty by a scan, becomes an empty string so the
                // fill-if-blank checks below treat it as blank.
                string CmpId = dgvComponents.Rows[i].Cells[2].Value == null ? string.Empty : dgvComponents.Rows[i].Cells[2].Value.ToString();
                string GuidStr = dgvComponents.Rows[i].Cells[3].Value == null ? string.Empty : dgvComponents.Rows[i].Cells[3].Value.ToString();
                string Directory = dgvComponents.Rows[i].Cells[4].Value == null ? string.Empty : dgvComponents.Rows[i].Cells[4].Value.ToString();
                string Feature = dgvComponents.Rows[i].Cells[5].Value == null ? string.Empty : dgvComponents.Rows[i].Cells[5].Value.ToString();
                string Condition = dgvComponents.Rows[i].Cells[6].Value == null ? string.Empty : dgvComponents.Rows[i].Cells[6].Value.ToString();
                string FileId = dgvComponents.Rows[i].Cells[7].Value == null ? string.Empty : dgvComponents.Rows[i].Cells[7].Value.ToString();
                string Source = dgvComponents.Rows[i].Cells[8].Value == null ? string.Empty : dgvComponents.Rows[i].Cells[8].Value.ToString();
                // Convert.ToBoolean gives false for a null cell and parses the "True"/"False"
                // strings the include column may hold.
                bool IsInclude = Convert.ToBoolean(dgvComponents.Rows[i].Cells[9].Value);
                bool IsFolder = Convert.ToBoolean(dgvComponents.Rows[i].Cells[10].Value);

                if (!IsFolder)
                {
                    if (string.IsNullOrEmpty(CmpId))
                    {
                        // Component id and file id are both built on the same defaultId, each with
                        // its own Helper prefix in front.
                        CmpId = help.GetComponentIdPrefix() + defaultId;
                    }
                    if (string.IsNullOrEmpty(GuidStr))
                    {
                        // New GUIDs are uppercase and wrapped in braces, in the form
                        // "{XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX}".
                        GuidStr = "{" + Guid.NewGuid().ToString().ToUpper() + "}";
                    }
                    if (string.IsNullOrEmpty(FileId))
                    {
                        FileId = help.GetFileIdPrefix() + defaultId;
                    }
                    if (string.IsNullOrEmpty(Source))
                    {
                        // The default source is the row path plus the file name, with every "x86",
                        // "X86", "x64" and "X64" replaced by Helper's build-architecture variable:
                        // a.dll in "<root var>\bin\x64" gets "<root var>\bin\<arch var>\a.dll".
                        // The replacement applies anywhere in the string, file name included.
                        Source = path + "\\" + name;
                        String buildArchVar=new Helper().GetBuildArchVar();
                        Source=Source.Replace("x86",buildArchVar).Replace("X86", buildArchVar).Replace("x64", buildArchVar).Replace("X64",buildArchVar);
                    }
                    CFile cFile = new CFile();
                    cFile.Id = CmpId;
                    cFile.Name = name;
                    cFile.GuidStr = GuidStr;
                    cFile.Directory = Directory;
                    cFile.Feature = Feature;
                    cFile.Condition = Condition;
                    cFile.FileId = FileId;
                    cFile.Source = Source;
                    cFile.IsInclude = IsInclude;
                    cFile.Path = path;

                    // The folder row must come earlier in the grid, as populateDataToTable
                    // arranges; otherwise cFolder is null and this file is not added anywhere.
                    CFolder cFolder = GetCFolder(folderList, cFile.Path);
                    if (cFolder != null)
                    {
                        cFolder.FileComponents.Add(cFile);
                        // Inheritance only fills blanks, so a value typed in the file row wins.
                        // Since folders inherit feature and condition from their parent, those can
                        // reach files several levels down; directory comes only from the file's
                        // own folder.
                        if (string.IsNullOrEmpty(Directory) && !string.IsNullOrEmpty(cFolder.Directory))
                        {
                            cFile.Directory = cFolder.Directory;
                        }
                        if (string.IsNullOrEmpty(Feature) && !string.IsNullOrEmpty(cFolder.Feature))
                        {
                            cFile.Feature = cFolder.Feature;
                        }
                        if (string.IsNullOrEmpty(Condition) && !string.IsNullOrEmpty(cFolder.Condition))
                        {
                            cFile.Condition = cFolder.Condition;
                        }
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(CmpId))
                    {
                        // Default folder id is the path with the root variable removed, outer
                        // backslashes trimmed, inner ones turned into underscores, hyphens into
                        // underscores and spaces removed: "<root var>\bin\my-dir x" becomes
                        // "bin_my_dirx". The root row's path equals the variable, so its default
                        // id is empty.
                        CmpId = path.Replace(tbRootVar.Text, "").Trim('\\').Replace("\\", "_");
                        CmpId = CmpId.Replace("-", "_").Replace(" ", "");
                    }
                    CFolder cFolder = new CFolder();
                    cFolder.Id = CmpId;
                    cFolder.Name = name;
                    cFolder.Path = path;
                    cFolder.Directory = Directory;
                    cFolder.Feature = Feature;
                    cFolder.Condition = Condition;
                    cFolder.IsInclude = IsInclude;
                    cFolder.FileComponents = new List<CFile>();

                    // The parent is found by cutting the path at its last backslash; it must
                    // already have been read, which holds for rows listed parents-first as
                    // GetTreeFolder produces them.
                    int lastIndex = path.LastIndexOf("\\");
                    string parentPath = lastIndex >= 0 ? path.Substring(0, lastIndex) : path;
                    CFolder cParentFolder = GetCFolder(folderList, parentPath);
                    if (cParentFolder != null)
                    {
                        // Folders inherit only feature and condition from their parent, not
                        // directory.
                        if (string.IsNullOrEmpty(Feature) && !string.IsNullOrEmpty(cParentFolder.Feature))
                        {
                            cFolder.Feature = cParentFolder.Feature;
                        }
                        if (string.IsNullOrEmpty(Condition) && !string.IsNullOrEmpty(cParentFolder.Condition))
                        {
                            cFolder.Condition = cParentFolder.Condition;
                        }
                    }

                    // Adding after the parent lookup keeps a path with no backslash, whose
                    // parentPath is itself, from matching its own entry.
                    folderList.Add(cFolder);
                }
            }
            return folderList;
        }

        /// <summary>
        /// Linear search by path, ignoring case through ToLower; returns the first match or null.
        /// Each call scans the whole list, so attaching many rows costs work proportional to rows
        /// times folders.
        /// </summary>
        private CFolder GetCFolder(IList<CFolder> folderList, string path)
        {
            foreach (CFolder folder in folderList)
            {
                if (folder.Path.ToLower().Equals(path.ToLower()))
                {
                    return folder;
                }
            }
            return null;
        }

        /// <summary>
        /// Same linear search by file name within one folder's files, ignoring case with the
        /// invariant culture.
        /// </summary>
        private CFile GetCFile(IList<CFile> fileList, string name)
        {
            foreach (CFile file in fileList)
            {
                if (file.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return file;
                }
            }
            return null;
        }

        /// <summary>
        /// Rescans the disk while keeping edited settings: the grid is read first, which also fills
        /// its blank ids, then each scanned folder copies id and settings from the entry with the
        /// same path, and each scanned file from the same-named file in that folder. Items new on
        /// disk come back with blank cells, and rows whose path is no longer found on disk are
        /// dropped.
        /// </summary>
        private void btnReload_Click(object sender, EventArgs e)
        {
            // Trimming a trailing backslash keeps the separator after the root variable: with root
            // "D:\work\" untrimmed, "D:\work\bin" would become "<var>bin" instead of "<var>\bin".
            rootFolder = tbRootFolder.Text.TrimEnd('\\');
            if (!Directory.Exists(rootFolder))
            {
                MessageBox.Show("Invalid root folder", "Error!");
                return;
            }
            if (!string.IsNullOrEmpty(rootFolder))
            {
                // The current settings are read from the grid before populateDataToTable replaces
                // its rows below.
                IList<CFolder> existingFolderList = getDataFromTable();
                IList<CFolder> newFolderList = new List<CFolder>();
                GetTreeFolder(rootFolder, newFolderList);

                foreach (CFolder newFolder in newFolderList)
                {
                    // Matching uses stored paths that contain the root variable, so changing
                    // tbRootVar between the last scan and a reload keeps folders from matching and
                    // their settings are not carried over.
                    CFolder existingFolder = GetCFolder(existingFolderList, newFolder.Path);
                    if (existingFolder != null)
                    {
                        newFolder.Id = existingFolder.Id;
                        newFolder.Directory = existingFolder.Directory;
                        newFolder.Feature = existingFolder.Feature;
                        newFolder.Condition = existingFolder.Condition;
                        newFolder.IsInclude = existingFolder.IsInclude;
                        IList<CFile> oldFileList = existingFolder.FileComponents;
                        IList<CFile> newFileList = newFolder.FileComponents;
                        foreach (CFile newFile in newFileList)
                        {
                            CFile existingFile = GetCFile(oldFileList, newFile.Name);
                            if (existingFile != null)
                            {
                                newFile.Id = existingFile.Id;
                                newFile.GuidStr = existingFile.GuidStr;
                                newFile.Directory = existingFile.Directory;
                                newFile.Feature = existingFile.Feature;
                                newFile.Condition = existingFile.Condition;
                                newFile.FileId = existingFile.FileId;
                                newFile.Source = existingFile.Source;
                                newFile.IsInclude = existingFile.IsInclude;
                            }
                        }
                    }
                }

                populateDataToTable(newFolderList);
            }   
        }

        /// <summary>
        /// Saves the grid as a pipe-separated text file that Open can read back.
        /// </summary>
        private void saveAsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            saveFileDialog1.Filter = "Text Files | *.txt";
            saveFileDialog1.DefaultExt = "txt";
            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            fileSaved = saveFileDialog1.FileName;
            if (!string.IsNullOrEmpty(fileSaved))
            {
                saveData();
                MessageBox.Show("Saved to " + fileSaved);
            }
        }

        private void saveData()
        {
            string folderFormat = "{0}" + SEPARATOR + "{1}" + SEPARATOR + "{2}" + SEPARATOR + "{3}" + SEPARATOR + "{4}" + SEPARATOR + "{5}" + SEPARATOR + "{6}";
            string fileFormat = "{0}" + SEPARATOR + "{1}" + SEPARATOR + "{2}" + SEPARATOR + "{3}" + SEPARATOR + "{4}" + SEPARATOR + "{5}" + SEPARATOR + "{6}" + SEPARATOR + "{7}" + SEPARATOR + "{8}" + SEPARATOR + "{9}";
            IList<CFolder> folderList = getDataFromTable();
            StringBuilder sb = new StringBuilder();
            sb.Append(rootFolder).Append(Environment.NewLine);
            sb.Append(tbRootVar.Text).Append(Environment.NewLine);
            foreach (CFolder f in folderList)
            {
                // Booleans are written as "True" or "False", which getDataFromFile compares
                // ignoring case.
                string line = string.Format(folderFormat, f.Path, f.Name, f.Id, f.Directory, f.Feature, f.Condition, f.IsInclude);
                sb.Append(line).Append(Environment.NewLine);
                foreach (CFile file in f.FileComponents)
                {
                    line = string.Format(fileFormat, file.Path, file.Name, file.Id, file.GuidStr, file.Directory, file.Feature, file.Condition, file.FileId, file.Source, file.IsInclude);
                    sb.Append(line).Append(Environment.NewLine);
                }
            }
            // Replaces any existing file at that path.
            File.WriteAllText(fileSaved, sb.ToString());
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "Text Files | *.txt";
            openFileDialog1.DefaultExt = "txt";
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            fileSaved = openFileDialog1.FileName;
            if (string.IsNullOrEmpty(fileSaved))
            {
                return;
            }
            try
            {
                string[] lines = File.ReadAllLines(fileSaved);
                // A file with fewer than two lines has no header and is ignored without a message.
                if (lines.Length < 2)
                {
                    return;
                }
                // The header restores root folder and root variable so that Reload matches the
                // stored paths.
                rootFolder = lines[0];
                tbRootFolder.Text = rootFolder;
                tbRootVar.Text = lines[1];
                // Read or parse errors, such as a missing file, land in the catch below and are
                // shown as a message.
                IList<CFolder> folderList = getDataFromFile(lines);
                populateDataToTable(folderList);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Reads the lines after the two-line header and tells records apart only by field count:
        /// 5, 6 or 7 fields make a folder, 9 or 10 a file, and any other count is skipped. The
        /// shorter forms carry no directory, and 5- or 6-field folder lines carry no include flag,
        /// leaving IsInclude unset. Each file joins the earlier folder with its Path, ignoring
        /// case; a file line with no such folder is dropped.
        /// </summary>
        private IList<CFolder> getDataFromFile(string[] lines)
        {
            IList<CFolder> folderList = new List<CFolder>();
            for (int i = 2; i < lines.Length; i++)
            {
                // Split keeps empty fields between adjacent separators, so blank values hold their
                // position: "p|n|id||f|c|True" gives 7 fields.
                string[] values = lines[i].Split(SEPARATOR.ToCharArray());

                if (values.Length == 5)
                {
                    CFolder f = new CFolder();
                    f.Path = values[0];
                    f.Name = values[1];
                    f.Id = values[2];
                    f.Feature = values[3];
                    f.Condition = values[4];
                    f.FileComponents = new List<CFile>();
                    folderList.Add(f);
                }

                if (values.Length == 6)
                {
                    CFolder f = new CFolder();
                    f.Path = values[0];
                    f.Name = values[1];
                    f.Id = values[2];
                    f.Directory = values[3];
                    f.Feature = values[4];
                    f.Condition = values[5];
                    f.FileComponents = new List<CFile>();
                    folderList.Add(f);
                }

                if (values.Length == 7)
                {
                    CFolder f = new CFolder();
                    f.Path = values[0];
                    f.Name = values[1];
                    f.Id = values[2];
                    f.Directory = values[3];
                    f.Feature = values[4];
                    f.Condition = values[5];
                    f.IsInclude = values[6].Equals("true",StringComparison.InvariantCultureIgnoreCase);
                    f.FileComponents = new List<CFile>();
                    folderList.Add(f);
                }

                if (values.Length == 9)
                {
                    CFile file = new CFile();
                    file.Path = values[0];
                    file.Name = values[1];
                    file.Id = values[2];
                    file.GuidStr = values[3];
                    file.Feature = values[4];
                    file.Condition = values[5];
                    file.FileId = values[6];
                    file.Source = values[7];
                    file.IsInclude = values[8].Equals("true", StringComparison.InvariantCultureIgnoreCase);
                    CFolder parent = GetCFolder(folderList, file.Path);
                    if (parent != null)
                    {
                        parent.FileComponents.Add(file);
                    }
                }

                if (values.Length == 10)
                {
                    CFile file = new CFile();
                    file.Path = values[0];
                    file.Name = values[1];
                    file.Id = values[2];
                    file.GuidStr = values[3];
                    file.Directory = values[4];
                    file.Feature = values[5];
                    file.Condition = values[6];
                    file.FileId = values[7];
                    file.Source = values[8];
                    file.IsInclude = values[9].Equals("true", StringComparison.InvariantCultureIgnoreCase);
                    CFolder parent = GetCFolder(folderList, file.Path);
                    if (parent != null)
                    {
                        parent.FileComponents.Add(file);
                    }
                }


            }
            return folderList;
        }

        /// <summary>
        /// Exports one block per folder that is included or has a directory, feature or condition
        /// set, using CFolder.ToString, followed by the directory structure Helper builds from the
        /// trimmed root folder and the root variable.
        /// </summary>
        private void generateComponentsXMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveFileDialog1.Filter = "XML Files | *.xml";
            saveFileDialog1.DefaultExt = "xml";
            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            String dest = saveFileDialog1.FileName;
            if (string.IsNullOrEmpty(dest))
            {
                return;
            }
            // getDataFromTable fills blank ids here too, so a grid never run through Auto Gen
            // still exports, with ids drawn fresh for this export.
            IList<CFolder> folderList = getDataFromTable();
            StringBuilder sb = new StringBuilder();
            foreach (CFolder folder in folderList)
            {
                if (folder.IsInclude || !string.IsNullOrEmpty(folder.Directory) || !string.IsNullOrEmpty(folder.Feature) || !string.IsNullOrEmpty(folder.Condition))
                {
                    sb.Append(folder.ToString()).Append(Environment.NewLine);
                }
            }
            sb.Append("<!-- Folder / Directory structure -->").Append(Environment.NewLine);
            sb.Append(new Helper().PrintDirectoryStructure(tbRootFolder.Text.TrimEnd('\\'),tbRootVar.Text,folderList));
            File.WriteAllText(dest, sb.ToString());
            MessageBox.Show("Completed");
        }

        /// <summary>
        /// Second export layout: for each qualifying folder a comment naming its id followed by its
        /// included files rendered by To2ndTemplate against that id, then one DirectoryRef element
        /// per folder, then the same directory structure as the first export.
        /// </summary>
        private void generateComponentsXMLToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            saveFileDialog1.Filter = "XML Files | *.xml";
            saveFileDialog1.DefaultExt = "xml";
            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            String dest = saveFileDialog1.FileName;
            if (string.IsNullOrEmpty(dest))
            {
                return;
            }
            IList<CFolder> folderList = getDataFromTable();
            StringBuilder sb = new StringBuilder();
            StringBuilder dirRefList = new StringBuilder();
            StringBuilder dirList = new StringBuilder();

            dirRefList.Append("<!-- DirectoryRef List -->").Append(Environment.NewLine);
            foreach (CFolder folder in folderList)
            {
                // Same folder filter as the first export; a folder not marked for inclusion still
                // counts when it has a directory, feature or condition.
                if (folder.IsInclude || !string.IsNullOrEmpty(folder.Directory) || !string.IsNullOrEmpty(folder.Feature) || !string.IsNullOrEmpty(folder.Condition))
                {
                    dirRefList.Append("<DirectoryRef Id=\"" + folder.Id + "\"/>").Append(Environment.NewLine);
                    dirList.Append(Environment.NewLine).Append("<!-- " + folder.Id + " -->").Append(Environment.NewLine);
                    foreach (CFile file in folder.FileComponents)
                    {
                        if (file.IsInclude)
                        {
                            dirList.Append(file.To2ndTemplate(folder.Id)).Append(Environment.NewLine);
                        }
                    }
                }                
            }
            // The file entries are written before the DirectoryRef list even though the loop
            // builds both together.
            sb.Append(dirList.ToString());
            sb.Append(dirRefList.ToString());
            sb.Append("<!-- Folder / Directory structure -->").Append(Environment.NewLine);
            sb.Append(new Helper().PrintDirectoryStructure(tbRootFolder.Text.TrimEnd('\\'), tbRootVar.Text, folderList));
            File.WriteAllText(dest, sb.ToString());
            MessageBox.Show("Completed");
        }

        /// <summary>
        /// Closes the form from the File menu.
        /// </summary>
        private void extToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Only a folder row's include cell (column 9, with column 10 true) starts propagation.
        /// CellLeave is raised before the grid commits the edit, so the row and column are recorded
        /// and the value is read on timer1's next tick instead.
        /// </summary>
        private void dgvComponents_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 9 && Convert.ToBoolean(dgvComponents.Rows[e.RowIndex].Cells[10].Value))
            {
                lastColIndex = e.ColumnIndex;
                lastRowIndex = e.RowIndex;
                timer1.Start();
            }
        }

        /// <summary>
        /// Stopping first makes the timer fire once per CellLeave. The include value is read from
        /// the recorded cell and copied to the other rows at or under its path, after which the
        /// pending cell is cleared.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Stop();
            if (!this.isCellTimerChecking)
            {
                isCellTimerChecking = true;
                if (lastColIndex == 9)
                {
                    bool value = Convert.ToBoolean(dgvComponents.Rows[lastRowIndex].Cells[lastColIndex].Value);
                    // curPath is compared to other rows case-sensitively, unlike the path matching
                    // in GetCFolder.
                    String curPath = dgvComponents.Rows[lastRowIndex].Cells[0].Value.ToString();
                    for (int i = 0; i < dgvComponents.Rows.Count; i++)
                    {
                        // Every row whose path is the folder's path or lies under it takes the
                        // folder's include value. This covers its files and all nested folders.
                        String rowPath = dgvComponents.Rows[i].Cells[0].Value.ToString();
                        if ((rowPath.Equals(curPath) || rowPath.StartsWith(curPath + Path.DirectorySeparatorChar)) && i != lastRowIndex)
                        {
                            dgvComponents.Rows[i].Cells[9].Value = value;
                        }
                    }
                    lastColIndex = -1;
                    lastRowIndex = -1;
                }
                isCellTimerChecking = false;
            }
        }
    }
}
