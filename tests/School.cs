using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Tests
{
    /// <summary>
    /// A fresh copy of the sample school for each test, named by connect.ini in the test folder,
    /// with the test's attachments beside it; Delete removes them.
    /// </summary>
    static class School
    {
        public static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;
        public static string DataFile;
        static readonly List<string> folders = new List<string>();

        public static string Fresh()
        {
            string folder = Path.Combine(Path.GetTempPath(), "school-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            folders.Add(folder);
            foreach (string file in Directory.GetFiles(Path.Combine(Base, "SampleSchool")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            DataFile = Path.Combine(folder, "school.xml");
            File.WriteAllText(Path.Combine(Base, "connect.ini"), "[SIMS]\r\nDataFile=" + DataFile + "\r\n");
            return DataFile;
        }

        /// <summary>The documents filed into the data so far.</summary>
        public static XElement[] Documents()
        {
            return XDocument.Load(DataFile).Root.Element("Documents").Elements().ToArray();
        }

        /// <summary>Makes the contact the pupil's first contact, for correspondence, with this priority.</summary>
        public static void LinkContact(string pupil, string contact, int priority)
        {
            XDocument school = XDocument.Load(DataFile);
            school.Root.Element("Pupils").Elements().Single(p => (string)p.Attribute("ID") == pupil).AddFirst(
                new XElement("Contact", new XAttribute("ID", contact), new XAttribute("Priority", priority), new XAttribute("Correspondence", "true")));
            school.Save(DataFile);
        }

        public static string Attachment(string name)
        {
            string file = Path.Combine(Path.GetDirectoryName(DataFile), Guid.NewGuid().ToString("N") + "-" + name);
            File.WriteAllText(file, "attached " + name);
            return file;
        }

        public static void Delete()
        {
            foreach (string folder in folders) Directory.Delete(folder, true);
            folders.Clear();
        }
    }
}
