/*
 * Tests the installer form end to end through Driver: listing a delivery folder, Auto Gen of ids
 * and inherited values, Reload, saving and opening the grid as pipe-separated text, both XML
 * generators, and spreading an include change to the rows below a folder. In these tests columns 0
 * to 10 hold the path variable, name, id, GUID, Directory, Feature, Condition, File Id, Source,
 * the include flag and the folder flag. Each test builds its own Driver, whose Dispose deletes its
 * files.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WixInstaller.Tests
{
    public class JobTests
    {
        /// <summary>
        /// Braced GUID in upper-case hex, grouped 8-4-4-4-12.
        /// </summary>
        private const string GUID = @"^\{[0-9A-F]{8}-[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{12}\}$";
        /// <summary>
        /// Expected XML text is joined with the platform newline.
        /// </summary>
        private static readonly string NL = Environment.NewLine;

        [Fact]
        public void NewListsEachFolderThenItsFilesThenItsSubfolders()
        {
            using (Driver d = new Driver())
            {
                // Three levels, delivery, bin and bin/lib, each holding one file.
                string root = d.Tree("a.dll", "bin/b.exe", "bin/lib/c.txt");
                d.Click("newToolStripMenuItem_Click", root);

                // Depth-first order: a folder row, then its files, then each subfolder with its
                // own rows.
                Assert.Equal(new[] { "delivery", "a.dll", "bin", "b.exe", "lib", "c.txt" }, d.Column(1));
                // Column 10 marks the folder rows.
                Assert.Equal(new[] { "True", "False", "True", "False", "True", "False" }, d.Column(10));
                string bin = d.RootVar + Path.DirectorySeparatorChar + "bin";
                // Column 0 is the containing folder written from the root variable, so a folder
                // and its files share it; bin and b.exe both get RootVar + separator + bin.
                Assert.Equal(new[] { d.RootVar, d.RootVar, bin, bin, bin + Path.DirectorySeparatorChar + "lib", bin + Path.DirectorySeparatorChar + "lib" }, d.Column(0));
                foreach (int folder in new[] { 0, 2, 4 })
                {
                    // Folder rows have no GUID, File Id or Source, so the three empty cells join
                    // into an empty string.
                    Assert.Equal("", d.Cell(folder, 3) + d.Cell(folder, 7) + d.Cell(folder, 8));
                }
                // The counts include the root: delivery, bin and lib make 3 folders, and a.dll,
                // b.exe and c.txt make 3 files.
                Assert.Equal("Root Folder: " + root + "; Folder No: 3; File No: 3", Driver.Field<StatusStrip>(d.Form, "statusStrip1").Items[0].Text);

                d.Grid.Rows[1].Cells[5].Value = "Typed";
                // The cast makes paths an array holding one null, so the folder dialog is
                // cancelled; a bare null would pass a null array. Cancelling must leave the root
                // and the typed cell alone.
                d.Click("newToolStripMenuItem_Click", (string)null);
                Assert.Equal(root, Driver.Field<TextBox>(d.Form, "tbRootFolder").Text);
                Assert.Equal("Typed", d.Cell(1, 5));
            }
        }

        [Fact]
        public void AutoGenFillsEmptyCellsAndKeepsTypedOnes()
        {
            using (Driver d = new Driver())
            {
                d.Click("newToolStripMenuItem_Click", d.Tree("my-app x86.dll", "x64/b.exe"));
                int typed = d.Row("b.exe");
                // One value for each of columns 2 to 8, written into b.exe's row before Auto Gen
                // runs.
                object[] values = { "typed_cmp", "{TYPED}", "DIR", "Feat", "Cond", "typed_fil", "typed.exe" };
                for (int col = 2; col <= 8; col++)
                {
                    d.Grid.Rows[typed].Cells[col].Value = values[col - 2];
                }
                d.Click("btnAutoGen_Click");

                int row = d.Row("my-app x86.dll");
                // From "my-app x86.dll" the hyphen becomes an underscore and the space is dropped,
                // giving cmp_my_appx86.dll_ plus eight lower-case hex digits.
                Assert.Matches(@"^cmp_my_appx86\.dll_[0-9a-f]{8}$", d.Cell(row, 2));
                Assert.Matches(GUID, d.Cell(row, 3));
                // File Id reuses the component id without its "cmp_" prefix, so the two ids share
                // the same hex suffix.
                Assert.Equal("fil_" + d.Cell(row, 2).Substring(4), d.Cell(row, 7));
                // Source keeps the raw name but replaces x86 with $(var.BuildArch), joined to the
                // root variable with a backslash on every platform.
                Assert.Equal(d.RootVar + "\\my-app $(var.BuildArch).dll", d.Cell(row, 8));
                // Range(2, 7) covers exactly columns 2 to 8, and every typed value there must
                // survive.
                Assert.Equal(values, Enumerable.Range(2, 7).Select(col => d.Cell(typed, col)));
            }
        }

        [Fact]
        public void AutoGenInheritsFromFoldersAndMakesIdsFromPaths()
        {
            using (Driver d = new Driver())
            {
                // 70 characters: 30 n's followed by a 40-character tail.
                string longName = new string('n', 30) + "0123456789abcdefghijklmnopqrstuvwxyzABCD";
                Driver.Field<TextBox>(d.Form, "tbRootVar").Text = "$(var.R)";
                // Rows are added directly with all 11 cells, and the last two are the include and
                // folder flags. The root folder carries Directory, Feature and Condition, and the
                // long name has its own Feature.
                d.Grid.Rows.Add("$(var.R)", "R", "", "", "INSTALLDIR", "Main", "VersionNT", "", "", true, true);
                d.Grid.Rows.Add("$(var.R)", "a.txt", "", "", "", "", "", "", "", true, false);
                d.Grid.Rows.Add("$(var.R)", longName, "", "", "", "Own", "", "", "", true, false);
                d.Grid.Rows.Add("$(var.R)\\bin", "bin", "", "", "", "", "", "", "", true, true);
                d.Grid.Rows.Add("$(var.R)\\bin\\my lib", "my lib", "", "", "", "", "", "", "", true, true);
                d.Grid.Rows.Add("$(var.R)\\bin\\my lib", "b.txt", "", "", "", "", "", "", "", true, false);
                d.Click("btnAutoGen_Click");

                // Directory passes from a folder only to its own files: the root, a.txt and the
                // long name get INSTALLDIR, while bin, my lib and b.txt stay empty.
                Assert.Equal(new[] { "INSTALLDIR", "INSTALLDIR", "INSTALLDIR", "", "", "" }, d.Column(4));
                // Feature reaches every row below the root, subfolders included, but the long name
                // keeps its own Feature.
                Assert.Equal(new[] { "Main", "Main", "Own", "Main", "Main", "Main" }, d.Column(5));
                Assert.Equal(new[] { "VersionNT", "VersionNT", "VersionNT", "VersionNT", "VersionNT", "VersionNT" }, d.Column(6));
                // The root folder's id stays empty. Other folder ids are the path below the root
                // variable joined by underscores with spaces removed, so bin\my lib becomes
                // bin_mylib.
                Assert.Equal(new[] { "", "bin", "bin_mylib" }, new[] { d.Cell(0, 2), d.Cell(3, 2), d.Cell(4, 2) });
                // The long name is cut to its last 40 characters and followed by ten hex digits,
                // then the usual underscore and eight-digit suffix. The tail has no regex
                // metacharacters, so it matches literally.
                Assert.Matches("^cmp_" + longName.Substring(30) + "[0-9a-f]{10}_[0-9a-f]{8}$", d.Cell(2, 2));
            }
        }

        [Fact]
        public void ReloadKeepsTypedValuesAndFollowsTheDisk()
        {
            using (Driver d = new Driver())
            {
                string root = d.Tree("a.dll", "bin/b.exe");
                d.Click("newToolStripMenuItem_Click", root);
                d.Grid.Rows[d.Row("b.exe")].Cells[5].Value = "Typed";
                // Deleting a.dll and adding bin/new.txt changes the disk under a grid that is
                // already listed.
                File.Delete(Path.Combine(root, "a.dll"));
                d.Tree("bin/new.txt");
                d.Click("btnReload_Click");

                // Sorted ordinally because only the set of names is checked, not their order after
                // Reload.
                Assert.Equal(new[] { "b.exe", "bin", "delivery", "new.txt" }, d.Column(1).OrderBy(name => name, StringComparer.Ordinal));
                // b.exe's typed Feature carries over to its reloaded row.
                Assert.Equal("Typed", d.Cell(d.Row("b.exe"), 5));

                // A trailing backslash on the root folder must not change column 0 or lose typed
                // values.
                Driver.Field<TextBox>(d.Form, "tbRootFolder").Text = root + "\\";
                d.Click("btnReload_Click");
                Assert.Equal(d.RootVar, d.Cell(0, 0));
                Assert.Equal("Typed", d.Cell(d.Row("b.exe"), 5));

                string[] before = d.Column(1);
                // Reloading a folder that does not exist shows one message and leaves the grid as
                // it was.
                Driver.Field<TextBox>(d.Form, "tbRootFolder").Text = Path.Combine(d.Root, "missing");
                d.Click("btnReload_Click");
                Assert.Equal(new[] { "Invalid root folder" }, d.Messages);
                Assert.Equal(before, d.Column(1));
            }
        }

        /// <summary>
        /// Lists a.dll and bin/b.exe, sets bin's Directory, Feature and Condition, and fills the
        /// rest with Auto Gen.
        /// </summary>
        private static string Listed(Driver d)
        {
            string root = d.Tree("a.dll", "bin/b.exe");
            d.Click("newToolStripMenuItem_Click", root);
            for (int col = 4; col <= 6; col++)
            {
                // The bin folder row gets v4, v5 and v6 as its Directory, Feature and Condition.
                d.Grid.Rows[d.Row("bin")].Cells[col].Value = "v" + col;
            }
            d.Click("btnAutoGen_Click");
            return root;
        }

        [Fact]
        public void SaveAsWritesRootLinesThenALineForEachRow()
        {
            using (Driver d = new Driver())
            {
                string root = Listed(d);
                string saved = Path.Combine(d.Root, "saved.txt");
                d.Click("saveAsToolStripMenuItem1_Click", saved);

                Assert.Equal(new[] { "Saved to " + saved }, d.Messages);
                // Folder rows are saved with these seven columns, file rows with columns 0 to 9;
                // the folder flag in column 10 is not written.
                int[] folderFields = { 0, 1, 2, 4, 5, 6, 9 };
                string[] rows = Enumerable.Range(0, d.Grid.Rows.Count).Select(row => string.Join("|",
                    (d.Cell(row, 10) == "True" ? folderFields : Enumerable.Range(0, 10)).Select(col => d.Cell(row, col)))).ToArray();
                // The first line is the root folder and the second the root variable, then one
                // pipe-joined line per grid row in grid order.
                Assert.Equal(new[] { root, d.RootVar }.Concat(rows), File.ReadAllLines(saved));
                // The rows are delivery, a.dll, bin and b.exe, giving 7, 10, 7 and 10 fields.
                Assert.Equal(new[] { 7, 10, 7, 10 }, rows.Select(row => row.Split('|').Length));

                // Cancelling the save adds no second message.
                d.Click("saveAsToolStripMenuItem1_Click", (string)null);
                Assert.Single(d.Messages);
            }
        }

        [Fact]
        public void OpenRestoresASavedGrid()
        {
            using (Driver d = new Driver())
            {
                // A root variable other than the default checks that Open restores it from the
                // file's second line.
                Driver.Field<TextBox>(d.Form, "tbRootVar").Text = "$(var.Other)";
                string root = Listed(d);
                // An unchecked include flag checks that booleans survive a save and reload.
                d.Grid.Rows[d.Row("b.exe")].Cells[9].Value = false;
                string saved = Path.Combine(d.Root, "saved.txt");
                d.Click("saveAsToolStripMenuItem1_Click", saved);
                // Text of all 11 columns, taken before the grid is cleared.
                string[][] columns = Enumerable.Range(0, 11).Select(d.Column).ToArray();
                d.Grid.Rows.Clear();
                Driver.Field<TextBox>(d.Form, "tbRootFolder").Text = "";
                Driver.Field<TextBox>(d.Form, "tbRootVar").Text = "";
                d.Click("openToolStripMenuItem_Click", saved);

                Assert.Equal(root, Driver.Field<TextBox>(d.Form, "tbRootFolder").Text);
                Assert.Equal("$(var.Other)", d.RootVar);
                // Every cell comes back as saved, the folder flag included.
                Assert.Equal(columns, Enumerable.Range(0, 11).Select(d.Column));

                d.Grid.Rows[1].Cells[5].Value = "Unsaved";
                // Cancelling Open must keep the unsaved edit.
                d.Click("openToolStripMenuItem_Click", (string)null);
                Assert.Equal("Unsaved", d.Cell(1, 5));
            }
        }

        [Fact]
        public void OpenReadsOlderLinesAndSkipsOthers()
        {
            using (Driver d = new Driver())
            {
                string file = Path.Combine(d.Root, "old.txt");
                // A root folder line and a root variable line, then rows with 5, 9, 6 and 3
                // fields.
                File.WriteAllLines(file, new[]
                {
                    "C:\\out", "$(var.R)",
                    "$(var.R)|R|root|F1|C1",
                    "$(var.R)|a.txt|cmp_a|{G}|F2|C2|fil_a|$(var.R)\\a.txt|true",
                    "$(var.R)\\bin|bin|bin|DIR|F3|C3",
                    "$(var.R)\\bin|b.txt|cmp_b",
                });
                d.Click("openToolStripMenuItem_Click", file);

                // The three-field line is skipped, leaving R, a.txt and bin.
                Assert.Equal(new[] { "R", "a.txt", "bin" }, d.Column(1));
                // A 5-field folder line is path, name, id, Feature and Condition, with no
                // Directory; 6 fields add Directory before Feature, so bin gets DIR, F3 and C3.
                Assert.Equal(new[] { "", "", "DIR" }, d.Column(4));
                Assert.Equal(new[] { "F1", "F2", "F3" }, d.Column(5));
                Assert.Equal(new[] { "C1", "C2", "C3" }, d.Column(6));
                // The 9-field file line has no Directory: after the GUID come Feature, Condition,
                // File Id, Source and the include flag.
                Assert.Equal(new[] { "", "$(var.R)\\a.txt", "" }, d.Column(8));
                // Folder lines carry no include flag, so their rows read False.
                Assert.Equal(new[] { "False", "True", "False" }, d.Column(9));

                // A file with only a root folder line loads nothing, so the earlier root and three
                // rows stay.
                File.WriteAllText(file, "C:\\other");
                d.Click("openToolStripMenuItem_Click", file);
                Assert.Equal("C:\\out", Driver.Field<TextBox>(d.Form, "tbRootFolder").Text);
                Assert.Equal(3, d.Grid.Rows.Count);
            }
        }

        /// <summary>
        /// Lists a tree three folders deep, fills it with Auto Gen and sets a condition, a
        /// directory and a feature; the deepest folder is left out.
        /// </summary>
        private static void Prepare(Driver d)
        {
            // Four levels, so skip sits under lib.
            d.Click("newToolStripMenuItem_Click", d.Tree("a.dll", "bin/b.exe", "bin/lib/c.txt", "bin/lib/skip/d.txt"));
            d.Click("btnAutoGen_Click");
            d.Grid.Rows[d.Row("a.dll")].Cells[4].Value = "INSTALLDIR";
            d.Grid.Rows[d.Row("a.dll")].Cells[6].Value = "VersionNT";
            // An id with a hyphen, which the XML must write with an underscore.
            d.Grid.Rows[d.Row("b.exe")].Cells[2].Value = "cmp-b";
            d.Grid.Rows[d.Row("b.exe")].Cells[4].Value = "BINDIR";
            d.Grid.Rows[d.Row("b.exe")].Cells[5].Value = "Main";
            // Excluding skip leaves it and its d.txt out of every generated output.
            d.Grid.Rows[d.Row("skip")].Cells[9].Value = false;
        }

        /// <summary>
        /// Expected component block: the id with hyphens turned to underscores, head closing the
        /// opening tag and adding any Condition line, and version appended to the File tag.
        /// </summary>
        private static string Component(Driver d, string name, string head, string version)
        {
            int row = d.Row(name);
            return "<Component Id=\"" + d.Cell(row, 2).Replace("-", "_") + "\" Guid=\"" + d.Cell(row, 3) + "\"" + head + NL
                + "\t<File Id=\"" + d.Cell(row, 7) + "\" Source=\"" + d.Cell(row, 8) + "\" KeyPath=\"yes\"" + version + " />" + NL
                + "</Component>";
        }

        private static string Structure(Driver d)
        {
            // Nested Directory elements for delivery, bin and lib, indented two spaces per level;
            // the trailing empty item ends the text with a newline.
            return string.Join(NL, "<!-- Folder / Directory structure -->",
                "<Directory Id=\"" + d.Cell(d.Row("delivery"), 2) + "\" Name=\"delivery\">",
                "  <Directory Id=\"" + d.Cell(d.Row("bin"), 2) + "\" Name=\"bin\">",
                "    <Directory Id=\"" + d.Cell(d.Row("lib"), 2) + "\" Name=\"lib\">",
                "    </Directory>",
                "  </Directory>",
                "</Directory>",
                "");
        }

        [Fact]
        public void GenerateWritesEachFoldersComponentsThenTheStructure()
        {
            using (Driver d = new Driver())
            {
                Prepare(d);
                string dest = Path.Combine(d.Root, "components.xml");
                // Generates once and then cancels a second run, so the file must hold the first
                // output and only one message may appear.
                d.Click("generateComponentsXMLToolStripMenuItem_Click", dest);
                d.Click("generateComponentsXMLToolStripMenuItem_Click", (string)null);

                // Only the .dll and .exe are expected to carry DefaultVersion; c.txt gets none.
                string version = " DefaultVersion=\"$(var.MainVersion)\"";
                // a.dll's Directory and Condition become an attribute and a Condition element,
                // while b.exe shows its Feature but not its BINDIR Directory.
                string expected = string.Join(NL,
                    "<DirectoryRef Id=\"" + d.Cell(d.Row("delivery"), 2) + "\">",
                    Component(d, "a.dll", " Directory=\"INSTALLDIR\">" + NL + "\t<Condition><![CDATA[VersionNT]]></Condition>", version),
                    "</DirectoryRef>",
                    "<DirectoryRef Id=\"" + d.Cell(d.Row("bin"), 2) + "\">",
                    Component(d, "b.exe", " Feature=\"Main\">", version),
                    "</DirectoryRef>",
                    "<DirectoryRef Id=\"" + d.Cell(d.Row("lib"), 2) + "\">",
                    Component(d, "c.txt", ">", ""),
                    "</DirectoryRef>",
                    Structure(d));
                Assert.Equal(new[] { "Completed" }, d.Messages);
                Assert.Equal(expected, File.ReadAllText(dest));
            }
        }

        [Fact]
        public void Generate2WritesComponentsWithTheirFolderAsDirectory()
        {
            using (Driver d = new Driver())
            {
                Prepare(d);
                // With c.txt excluded, lib gets a comment but no component.
                d.Grid.Rows[d.Row("c.txt")].Cells[9].Value = false;
                // A trailing backslash on the root folder must not change the output.
                Driver.Field<TextBox>(d.Form, "tbRootFolder").Text += "\\";
                string dest = Path.Combine(d.Root, "components2.xml");
                d.Click("generateComponentsXMLToolStripMenuItem2_Click", dest);
                d.Click("generateComponentsXMLToolStripMenuItem2_Click", (string)null);

                string root = d.Cell(d.Row("delivery"), 2);
                string bin = d.Cell(d.Row("bin"), 2);
                string lib = d.Cell(d.Row("lib"), 2);
                string version = " DefaultVersion=\"$(var.MainVersion)\"";
                // The output starts with a blank line. Each folder gets a comment with its id,
                // followed by its components: a.dll loses its INSTALLDIR Directory, and b.exe gets
                // its folder's id as Directory in place of BINDIR and has no Feature. Then come a
                // self-closing DirectoryRef for each included folder and the same structure.
                string expected = string.Join(NL, "",
                    "<!-- " + root + " -->",
                    Component(d, "a.dll", ">" + NL + "\t<Condition><![CDATA[VersionNT]]></Condition>", version),
                    "",
                    "<!-- " + bin + " -->",
                    Component(d, "b.exe", " Directory=\"" + bin + "\">", version),
                    "",
                    "<!-- " + lib + " -->",
                    "<!-- DirectoryRef List -->",
                    "<DirectoryRef Id=\"" + root + "\"/>",
                    "<DirectoryRef Id=\"" + bin + "\"/>",
                    "<DirectoryRef Id=\"" + lib + "\"/>",
                    Structure(d));
                Assert.Equal(new[] { "Completed" }, d.Messages);
                Assert.Equal(expected, File.ReadAllText(dest));
            }
        }

        [Fact]
        public void LeavingAFolderIsIncludeSetsItOnEveryRowUnderIt()
        {
            using (Driver d = new Driver())
            {
                d.Click("newToolStripMenuItem_Click", d.Tree("a.dll", "bin/b.exe", "bin/lib/c.txt", "bin2/x.txt"));
                int bin = d.Row("bin");
                d.Grid.Rows[bin].Cells[9].Value = false;
                // The handler runs for leaving bin's include cell, and Pump lets the form's timer
                // tick before the check.
                d.Call("dgvComponents_CellLeave", d.Grid, new DataGridViewCellEventArgs(9, bin));
                d.Pump();

                string[] names = { "delivery", "a.dll", "bin", "b.exe", "lib", "c.txt", "bin2", "x.txt" };
                // Every row under bin turns False, c.txt in lib included, while bin2 and x.txt
                // keep True even though bin2's name starts with bin.
                Assert.Equal(new[] { "True", "True", "False", "False", "False", "False", "True", "True" }, names.Select(name => d.Cell(d.Row(name), 9)));
            }
        }
    }
}
