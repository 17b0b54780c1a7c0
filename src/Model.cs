/*
 * Builds WiX XML fragments from an in-memory model of folders and files. CFolder.ToString wraps
 * the text of each included CFile in a DirectoryRef element carrying the folder's Id. Each CFile
 * fills ComponentTemplate.xml with its fields by position, then strips empty Feature and Directory
 * attributes and, for sources that are not dll or exe, the DefaultVersion attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace WixInstaller
{
    class CFolder
    {
        public string Id { get; set; }

        public List<CFile> FileComponents { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }

        public string Directory { get; set; }

        public string Feature { get; set; }

        public string Condition { get; set; }

        /// <summary>
        /// CFolder.ToString does not read this flag; only each file's own IsInclude decides whether
        /// it is rendered.
        /// </summary>
        public bool IsInclude { get; set; }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            result.Append("<DirectoryRef Id=\"" + Id + "\">");
            // Files whose IsInclude is false are skipped, so a folder whose files are all excluded
            // yields only the opening and closing tags.
            foreach (CFile component in FileComponents)
            {
                if (component.IsInclude == true)
                {
                    result.Append(Environment.NewLine).Append(component.ToString());
                }
            }
            result.Append(Environment.NewLine).Append("</DirectoryRef>");
            return result.ToString();
        }
    }

    class CFile
    {
        public string Id { get; set; }

        public string GuidStr { get; set; }

        public string Directory { get; set; }

        public string Feature { get; set; }

        public string Condition { get; set; }

        public string FileId { get; set; }

        public string Source { get; set; }

        public string Version { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }

        public bool IsInclude { get; set; }

        public override string ToString()
        {
            // The template is read from the current working directory on every call, and its
            // placeholders take, in order: Id, GuidStr, Feature, condition, FileId, Source,
            // Directory.
            string template = File.ReadAllText("./ComponentTemplate.xml");
            string conditionTpl = "\t<Condition><![CDATA[{0}]]></Condition>";
            string condition = string.Empty;
            if (string.IsNullOrEmpty(this.Condition) == false)
            {
                // The CDATA section lets operators like < and & pass unescaped; for example, a
                // Condition of VersionNT >= 600 becomes a new line holding a tab and
                // <Condition><![CDATA[VersionNT >= 600]]></Condition>.
                condition = Environment.NewLine + string.Format(conditionTpl, this.Condition);
            }
            if (string.IsNullOrEmpty(this.Feature) == false)
            {
                // This changes the object itself, so Directory stays empty for every later call on
                // this file.
                this.Directory = string.Empty;
            }
            string result=string.Format(template, this.Id.Replace("-", "_"), this.GuidStr, this.Feature, condition, this.FileId.Replace("-","_"), this.Source, this.Directory);
            //remove empty attributes
            result=result.Replace(" Feature=\"\"", "");
            result= result.Replace(" Directory=\"\"", "");
            // Substring match on the lowercased Source, so a name such as app.dll.config also
            // counts and keeps DefaultVersion.
            if ((this.Source.ToLower().Contains(".dll") == false) && (this.Source.ToLower().Contains(".exe") == false))
            {
                result = result.Replace(" DefaultVersion=\"$(var.MainVersion)\"", "");
            }
            return result;
        }

        /// <summary>
        /// Uses the caller's directoryRef for the Directory slot and never writes Feature, yet
        /// still clears this.Directory when Feature is set.
        /// </summary>
        public string To2ndTemplate(string directoryRef)
        {
            string template = File.ReadAllText("./ComponentTemplate.xml");
            string conditionTpl = "\t<Condition><![CDATA[{0}]]></Condition>";
            string condition = string.Empty;
            if (string.IsNullOrEmpty(this.Condition) == false)
            {
                condition = Environment.NewLine + string.Format(conditionTpl, this.Condition);
            }
            if (string.IsNullOrEmpty(this.Feature) == false)
            {
                this.Directory = string.Empty;
            }
            // Hyphens in Id and FileId become underscores, as in ToString. The Feature slot is
            // always empty and is removed below, and the caller's directoryRef fills the
            // Directory slot.
            string result = string.Format(template, this.Id.Replace("-", "_"), this.GuidStr, string.Empty, condition, this.FileId.Replace("-", "_"), this.Source, directoryRef);
            //remove empty attributes
            result = result.Replace(" Feature=\"\"", "");
            // A null or empty directoryRef formats as empty text, so the Directory attribute is
            // removed here.
            result = result.Replace(" Directory=\"\"", "");
            if ((this.Source.ToLower().Contains(".dll") == false) && (this.Source.ToLower().Contains(".exe") == false))
            {
                result = result.Replace(" DefaultVersion=\"$(var.MainVersion)\"", "");
            }
            return result;
        }
    }
}
