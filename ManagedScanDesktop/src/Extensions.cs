/*
 * Provides shared helpers for the desktop scanning application: a per-machine data folder with
 * Logs and Temp subfolders, a daily text log, settings and licence holder classes, email and phone
 * checks, Rijndael file encryption, and an aspect-preserving logo size calculation. Licence data
 * makes a round trip through the data folder. WriteAuthenticationInformation writes an
 * AuthenticationInfo as XML to a fixed temp file, encrypts it into a .msd file and deletes the
 * temp file. GetAuthenticationInformation decrypts that .msd file back to the same temp path and
 * reads the XML by element name. Both rely on GetAppDataFolder having created the Temp subfolder
 * first, which it does on every call.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace ManagedScanDesktop
{
    /// <summary>
    /// Holds static helpers and nested types only and keeps no state of its own, so any method can
    /// be called in any order.
    /// </summary>
    public class Extensions
    {
        /// <summary>
        /// Each member has an explicit number, so any code that stores or casts these values as
        /// integers depends on exactly these numbers rather than on declaration order.
        /// </summary>
        public enum AuthenticationStatus
        {
            Invalid = 0,
            Expired = 1,
            Unavailable = 2,
            Error = 3,
            Success = 4,
            None = 5,
            NoLicense = 6
        }
        public enum MessageType
        {
            EmailContact,
            EmailPupil,
            EmailGroup,
            TextContact,
            TextPupil,
            TextGroup,
            None
        }
        /// <summary>
        /// The three choices a setting can take; ConfigurationInformation starts with Yes.
        /// </summary>
        public enum DeleteFile
        {
            Yes,
            No,
            UserSelect
        }
        /// <summary>
        /// The member names are lowercase, so ToString() on a value gives "tif" or "pdf" as written
        /// here.
        /// </summary>
        public enum DestinationType
        {
            tif,
            pdf
        }

        /// <summary>
        /// Builds the path under the machine-wide CommonApplicationData folder and makes sure the
        /// folder and its Logs and Temp subfolders exist. This runs on every call, so a folder
        /// deleted while the program runs is recreated the next time any helper asks for the path.
        /// The result always ends in a backslash, so callers append names such as "Temp\\x.tmp"
        /// directly.
        /// </summary>
        public static string GetAppDataFolder()
        {
            string AppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Fabrikam Imaging\Scan Desktop";
            //Create folder if it doesn't exist
            try
            {
                // Directory.CreateDirectory also creates any missing parent folders, so the vendor
                // and product levels appear in one call.
                if (!Directory.Exists(AppDataPath)) Directory.CreateDirectory(AppDataPath);
                if (!Directory.Exists(AppDataPath + @"\Logs\")) Directory.CreateDirectory(AppDataPath + @"\Logs\");
                if (!Directory.Exists(AppDataPath + @"\Temp\")) Directory.CreateDirectory(AppDataPath + @"\Temp\");
            }
            catch { }
            // The path is returned even when creating a folder failed, because the empty catch
            // above hides the error. The failure then shows up later as an exception on the first
            // file access inside the folder.
            return AppDataPath + "\\";
        }

        /// <summary>
        /// Appends one line, prefixed with the local long time, to a log file named after today's
        /// local short date. Slashes are turned into dashes so the date can be used as a file name.
        /// For example, a culture whose short date looks like dd/MM/yyyy produces a name in
        /// dd-MM-yyyy.Log form. A culture that uses dots or other separators keeps them unchanged,
        /// so the log file name depends on the machine's regional settings.
        /// </summary>
        public static void LogToFile(string str)
        {
            int logging = 1;
            if (logging == 1)
            {
                string dir = GetAppDataFolder() + @"\Logs\";
                string filename = dir + DateTime.Now.Date.ToShortDateString().Replace("/", "-") + ".Log";
                if (!File.Exists(filename))
                {
                    FileStream temp = File.Create(filename);
                    temp.Close();
                }
                // Append mode places the write position at the end of the file, so each call adds
                // exactly one line. The writer and stream are flushed and closed before returning,
                // so the file is not held open between calls and another process can read it.
                FileStream file = new FileStream(filename, FileMode.Append, FileAccess.Write);
                StreamWriter fOut = new StreamWriter(file);
                fOut.WriteLine(DateTime.Now.ToLongTimeString() + ": " + str);
                fOut.Flush();
                fOut.Close();
                file.Close();
            }
        }

        /// <summary>
        /// A plain settings container with no loading or saving logic of its own. Several fields
        /// start with working defaults: the Sims path, Invu server "LocalHost", theme 0, pdf
        /// output, delete set to Yes, a 100 by 100 demo logo and a visible dealer page. Every other
        /// string starts as null, and every other bool and int starts as false or 0.
        /// </summary>
        public class ConfigurationInformation
        {
            private string simsPath = @"C:\Program Files\Sims\Sims .net";
            private string sqlConnectionString;
            private string sqlDatabase;
            private string sqlUsername;
            private string sqlPassword;
            private string sqlServer;
            private string invuDomain;
            private string invuServer = @"LocalHost";
            private string invuUsername;
            private string invuPassword;
            private string invuRootFolder;
            private bool invuBool;
            private string sqlAuthenticationType;
            private int theme = 0;
            private string hotFolderPath;
            private string authenticationServiceUrl = "http://203.0.113.10/AuthenticationWebService/service.asmx";
            private bool buttonIcons;
            private string demoSchoolLogo;
            private int demoLogoHeight = 100;
            private int demoLogoWidth = 100;
            private string demoSchoolName;
            private string demoSchoolText;
            private bool demoData;
            private DestinationType fileOutputType = DestinationType.pdf; 
            private bool minimizeToTray;
            private DeleteFile deleteFile = DeleteFile.Yes;
            private bool allowScanning;
            private bool returnToMenu;
            private int standardDocument;
            private string standardDocumentText;
            private int informationType;
            private string informationTypeText;
            private bool hotFolderStart;
            /// <summary>
            /// The list fields start as empty lists, so a caller can Add to them without checking
            /// for null. The setters still accept null and replace the reference.
            /// </summary>
            private List<string> studentStructure = new List<string>();
            private List<string> staffStructure = new List<string>();
            private List<string> contactStructure = new List<string>();
            private List<string> agentStructure = new List<string>();
            private List<string> fmsFolders = new List<string>();
            private string dealerName;
            private string dealerPhone;
            private string dealerEmail;
            private string dealerWebsite;
            private string dealerLogo;
            private int dealerLogoHeight;
            private int dealerLogoWidth;
            private bool dealerPageBool = true;

            public string SimsPath
            {
                get { return this.simsPath; }
                set { this.simsPath = value; }
            }

            public string SqlConnectionString
            {
                get { return this.sqlConnectionString; }
                set { this.sqlConnectionString = value; }
            }

            public string SqlDatabase
            {
                get { return this.sqlDatabase; }
                set { this.sqlDatabase = value; }
            }

            public string SqlUsername
            {
                get { return this.sqlUsername; }
                set { this.sqlUsername = value; }
            }

            public string SqlPassword
            {
                get { return this.sqlPassword; }
                set { this.sqlPassword = value; }
            }

            public string SqlServer
            {
                get { return this.sqlServer; }
                set { this.sqlServer = value; }
            }

            public string InvuDomain
            {
                get { return this.invuDomain; }
                set { this.invuDomain = value; }
            }

            public string InvuServer
            {
                get { return this.invuServer; }
                set { this.invuServer = value; }
            }

            public string InvuUsername
            {
                get { return this.invuUsername; }
                set { this.invuUsername = value; }
            }
            public string InvuPassword
            {
                get { return this.invuPassword; }
                set { this.invuPassword = value; }
            }

            public string InvuRootFolder
            {
                get { return this.invuRootFolder; }
                set { this.invuRootFolder = value; }
            }

            public bool InvuBool
            {
                get { return this.invuBool; }
                set { this.invuBool = value; }
            }

            public string SqlAuthenticationType
            {
                get { return this.sqlAuthenticationType; }
                set { this.sqlAuthenticationType = value; }
            }

            public int Theme
            {
                get { return this.theme; }
                set { this.theme = value; }
            }

            public string HotFolderPath
            {
                get { return this.hotFolderPath; }
                set { this.hotFolderPath = value; }
            }

            public string AuthenticationServiceUrl
            {
                get { return this.authenticationServiceUrl; }
                set { this.authenticationServiceUrl = value; }
            }

            public bool ButtonIcons
            {
                get { return this.buttonIcons; }
                set { this.buttonIcons = value; }
            }

            public string DemoSchoolLogo
            {
                get { return this.demoSchoolLogo; }
                set { this.demoSchoolLogo = value; }
            }

            public int DemoLogoHeight
            {
                get { return this.demoLogoHeight; }
                set { this.demoLogoHeight = value; }
            }

            public int DemoLogoWidth
            {
                get { return this.demoLogoWidth; }
                set { this.demoLogoWidth = value; }
            }

            public string DemoSchoolText
            {
                get { return this.demoSchoolText; }
                set { this.demoSchoolText = value;}
            }

            public string DemoSchoolName
            {
                get { return this.demoSchoolName; }
                set { this.demoSchoolName = value; }
            }

            public bool DemoData
            {
                get { return this.demoData; }
                set { this.demoData = value; }
            }

            public DestinationType FileOutputType
            {
                get { return this.fileOutputType; }
                set { this.fileOutputType = value; }
            }

            public bool MinimizeToTray
            {
                get { return this.minimizeToTray; }
                set { this.minimizeToTray = value; }
            }

            public DeleteFile DeleteFile
            {
                get { return this.deleteFile; }
                set { this.deleteFile = value; }
            }

            public bool AllowScanning
            {
                get { return this.allowScanning; }
                set { this.allowScanning = value; }
            }

            public bool ReturnToMenu
            {
                get { return this.returnToMenu; }
                set { this.returnToMenu = value; }
            }

            public int StandardDocument
            {
                get { return this.standardDocument; }
                set { this.standardDocument = value; }
            }

            public string StandardDocumentText
            {
                get { return this.standardDocumentText; }
                set { this.standardDocumentText = value; }
            }

            public int InformationType
            {
                get { return this.informationType; }
                set { this.informationType = value; }
            }
        
            public string InformationTypeText
            {
                get { return this.informationTypeText; }
                set { this.informationTypeText = value; }
            }

            public bool HotFolderStart
            {
                get { return this.hotFolderStart; }
                set { this.hotFolderStart = value; }
            }

            /// <summary>
            /// The getter hands out the live list, so changes made through the returned reference
            /// change this configuration directly. The setter swaps in a new list, so anyone still
            /// holding the old one no longer sees the configuration's contents.
            /// </summary>
            public List<string> StudentStructure
            {
                get { return this.studentStructure; }
                set { this.studentStructure = value; }
            }

            public List<string> StaffStructure
            {
                get { return this.staffStructure; }
                set { this.staffStructure = value; }
            }
      
            public List<string> ContactStructure
            {
                get { return this.contactStructure; }
                set { this.contactStructure = value; }
            }

            public List<string> AgentStructure
            {
                get { return this.agentStructure; }
                set { this.agentStructure = value; }
            }

            public string DealerName
            {
                get { return this.dealerName; }
                set { this.dealerName = value; }
            }

            public string DealerPhone
            {
                get { return this.dealerPhone; }
                set { this.dealerPhone = value; }
            }

            public string DealerEmail
            {
                get { return this.dealerEmail; }
                set { this.dealerEmail = value; }
            }

            public string DealerWebsite
            {
                get { return this.dealerWebsite; }
                set { this.dealerWebsite = value; }
            }

            public string DealerLogo
            {
                get { return this.dealerLogo; }
                set { this.dealerLogo = value; }
            }

            public int DealerLogoHeight
            {
                get { return this.dealerLogoHeight; }
                set { this.dealerLogoHeight = value; }
            }

            public int DealerLogoWidth
            {
                get { return this.dealerLogoWidth; }
                set { this.dealerLogoWidth = value; }
            }

            public bool DealerPageBool
            {
                get { return this.dealerPageBool; }
                set { this.dealerPageBool = value; }
            }

        }

        /// <summary>
        /// Licence details read from and written to the encrypted .msd file. String fields start as
        /// "" rather than null. DateTime fields start at DateTime.MinValue and int fields at 0.
        /// GetAuthenticationInformation leaves any field whose XML node is missing or unparsable at
        /// these defaults.
        /// </summary>
        public class AuthenticationInfo
        {
            private string authenticationKey = "";
            private DateTime expiryDate;
            private int expiryPeriod;
            private string simsAuthenticationKey = "";
            private DateTime simsExpiryDate;
            private int simsExpiryPeriod;
            private string schoolName = "";
            private string contactName = "";
            private string contactEmail = "";
            private string leaCode = "";
            private string schoolCode = "";


            public string AuthenticationKey
            {
                get { return this.authenticationKey; }
                set { this.authenticationKey = value; }
            }

            public string SimsAuthenticationKey
            {
                get { return this.simsAuthenticationKey; }
                set { this.simsAuthenticationKey = value; }
            }

            public string SchoolName
            {
                get { return this.schoolName; }
                set { this.schoolName = value; }
            }

            public DateTime ExpiryDate
            {
                get { return this.expiryDate; }
                set { this.expiryDate = value; }
            }

            public int ExpiryPeriod
            {
                get { return this.expiryPeriod; }
                set { this.expiryPeriod = value; }
            }

            public DateTime SimsExpiryDate
            {
                get { return this.simsExpiryDate; }
                set { this.simsExpiryDate = value; }
            }

            public int SimsExpiryPeriod
            {
                get { return this.simsExpiryPeriod; }
                set { this.simsExpiryPeriod = value; }
            }

            public string ContactName
            {
                get { return this.contactName; }
                set { this.contactName = value; }
            }

            public string ContactEmail
            {
                get { return this.contactEmail; }
                set { this.contactEmail = value; }
            }

            public string LeaCode
            {
                get { return this.leaCode; }
                set { this.leaCode = value; }
            }

            public string SchoolCode
            {
                get { return this.schoolCode; }
                set { this.schoolCode = value; }
            }

        }

        /// <summary>
        /// Treats a string as an integer if Convert.ToInt64 accepts it under the current culture.
        /// That includes leading or trailing whitespace and a sign. Values outside the Int64 range,
        /// about 19 digits, throw OverflowException and give false, just as non-digits do. A null
        /// string converts to 0 and so gives true, which is why PhoneValidation checks for null or
        /// empty before calling this.
        /// </summary>
        private static bool IsInteger(string theValue)
        {
            try
            {
                Convert.ToInt64(theValue);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool EmailValidation(string email)
        {
            String expression = "^[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?[a-z\\d]$";
            Match isMatch = Regex.Match(email.Trim(), expression, RegexOptions.IgnoreCase);
            if (isMatch.Success) return true;
            else return false;
        }

        /// <summary>
        /// Strips punctuation with RemoveSymbols and then classifies the number by the digits left.
        /// It returns 7 when nothing is left, 8 when the rest is not an integer, and 10 for a wrong
        /// length. It returns 0 for 11 digits starting "07", or for exactly 12 digits otherwise.
        /// For example, "+44 (0)7123 456789" loses "(0)", the spaces and "+", leaving
        /// "447123456789". That is 12 digits not starting with "07", so the result is 0.
        /// </summary>
        public static int PhoneValidation(String phoneNumber)
        {
            // A null input comes back from RemoveSymbols as null, because its Replace call throws
            // inside its try. The IsNullOrEmpty check below then returns 7 instead of failing.
            phoneNumber = RemoveSymbols(phoneNumber);
            if (!string.IsNullOrEmpty(phoneNumber))
            {
                if (IsInteger(phoneNumber))
                {
                    // The "07" prefix is tested on the stripped digits, so "07 123 456 789"
                    // becomes "07123456789": 11 digits, result 0. The same digits with one more
                    // would give 10.
                    if (phoneNumber.StartsWith("07"))
                    {
                        if (phoneNumber.Length == 11)
                        {
                            return 0;
                        }
                        else
                        {
                            return 10;
                        }
                    }
                    else
                    {
                        // Every number not starting with "07" must have exactly 12 digits. A
                        // 10-digit or 11-digit number with any other prefix returns 10.
                        if (phoneNumber.Length == 12)
                        {
                            return 0;
                        }
                        else
                        {
                            return 10;
                        }
                    }
                }
                else
                {
                    return 8;
                }
            }
            else
            {
                return 7;
            }
        }

        /// <summary>
        /// Removes a fixed set of punctuation and currency characters from a phone number; letters
        /// and digits stay. "(0)" is removed first, before the single "(" and ")" are removed
        /// further down. This drops the bracketed zero of the "+44 (0)..." style; otherwise the
        /// brackets would go and the 0 would stay in the number. Only the pair "//" is removed, so
        /// a single "/" survives and makes IsInteger fail later. A null input throws at the first
        /// Replace, is caught, and null is returned.
        /// </summary>
        public static string RemoveSymbols(string phoneno)
        {
            try
            {
                phoneno = phoneno.Replace("(0)", "");
                phoneno = phoneno.Replace(" ", "");
                phoneno = phoneno.Replace("|", "");
                phoneno = phoneno.Replace(",", "");
                phoneno = phoneno.Replace("'", "");
                phoneno = phoneno.Replace("@", "");
                phoneno = phoneno.Replace("=", "");
                phoneno = phoneno.Replace("-", "");
                phoneno = phoneno.Replace(@"\", "");
                phoneno = phoneno.Replace(@"//", "");
                phoneno = phoneno.Replace(".", "");
                phoneno = phoneno.Replace("!", "");
                phoneno = phoneno.Replace("*", "");
                phoneno = phoneno.Replace("%", "");
                phoneno = phoneno.Replace("<", "");
                phoneno = phoneno.Replace(">", "");
                phoneno = phoneno.Replace("#", "");
                phoneno = phoneno.Replace("~", "");
                phoneno = phoneno.Replace("`", "");
                phoneno = phoneno.Replace("&", "");
                phoneno = phoneno.Replace("$", "");
                phoneno = phoneno.Replace("£", "");
                phoneno = phoneno.Replace("€", "");
                phoneno = phoneno.Replace("^", "");
                phoneno = phoneno.Replace("\"", "");
                phoneno = phoneno.Replace("?", "");
                phoneno = phoneno.Replace("[", "");
                phoneno = phoneno.Replace("]", "");
                phoneno = phoneno.Replace("{", "");
                phoneno = phoneno.Replace("}", "");
                phoneno = phoneno.Replace("_", "");
                phoneno = phoneno.Replace(":", "");
                phoneno = phoneno.Replace(";", "");
                phoneno = phoneno.Replace("(", "");
                phoneno = phoneno.Replace(")", "");
                phoneno = phoneno.Replace("+", "");
            }
            catch { }
            return phoneno;
        }

        /// <summary>
        /// Decrypts a file written by encryptFile into outLocation, reading and writing one byte at
        /// a time. UnicodeEncoding gives two bytes per character, so the eight-character string
        /// becomes 16 bytes. That is enough for a 128-bit key and also for the 128-bit IV of
        /// Rijndael's default block size. The same bytes serve as both key and IV here and in
        /// encryptFile, so the two methods must be changed together or existing .msd files will no
        /// longer decrypt.
        /// </summary>
        public static void decryptFile(string inLocation, string outLocation)
        {
            UnicodeEncoding UE = new UnicodeEncoding();
            byte[] key = UE.GetBytes("XXXXXXXX");
            // The input and output streams are opened before the try block. A missing input file
            // therefore throws to the caller, and FileMode.Create empties any existing output file
            // before any decryption happens.
            FileStream Dfsr = new FileStream(inLocation, FileMode.Open);
            RijndaelManaged RMCrypto = new RijndaelManaged();
            CryptoStream cryptostreamDecr = new CryptoStream(Dfsr, RMCrypto.CreateDecryptor(key, key), CryptoStreamMode.Read);
            FileStream fsDecrypted = new FileStream(outLocation, FileMode.Create);

            try
            {
                int data;
                // CryptoStream.ReadByte returns -1 only after the last block has been decrypted
                // and its padding removed. A wrong key or damaged data usually fails at that final
                // block, and control goes to the catch with a partial output file already written.
                while ((data = cryptostreamDecr.ReadByte()) != -1)
                {
                    fsDecrypted.WriteByte((byte)data);
                }
                fsDecrypted.Close();
                cryptostreamDecr.Close();
                Dfsr.Close();
            }
            catch (Exception ex)
            {
                fsDecrypted.Close();
                cryptostreamDecr.Close();
                Dfsr.Close();
                // Errors are shown in a message box and not rethrown, so callers continue as if
                // decryption had run. GetAuthenticationInformation then tries to load whatever the
                // output file contains.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Encrypts inLocation into outLocation with the same key and IV bytes that decryptFile
        /// uses, so the output can be read back only by that method. Every step sits inside one try
        /// block, and any failure is reported only through a generic message box. The caller is
        /// never told that the .msd file was not written correctly.
        /// </summary>
        public static void encryptFile(string inLocation, string outLocation)
        {
            try
            {
                UnicodeEncoding UE = new UnicodeEncoding();
                byte[] key = UE.GetBytes("XXXXXXXX");
                FileStream EFSW = new FileStream(outLocation, FileMode.Create);
                RijndaelManaged RMCrypto = new RijndaelManaged();
                CryptoStream cryptostreamEncr = new CryptoStream(EFSW, RMCrypto.CreateEncryptor(key, key), CryptoStreamMode.Write);
                FileStream fsIn = new FileStream(inLocation, FileMode.Open);

                int data;
                while ((data = fsIn.ReadByte()) != -1)
                {
                    cryptostreamEncr.WriteByte((byte)data);
                }
                fsIn.Close();
                // Closing the CryptoStream writes the final padded block. If it were skipped, the
                // output would be cut short and decryptFile would fail on the last block.
                cryptostreamEncr.Close();
                EFSW.Close();
            }
            catch
            {
                MessageBox.Show("Encryption failed!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Picks the demo or the live .msd file and returns an AuthenticationInfo with default
        /// values when that file does not exist. Otherwise it decrypts the file into the fixed temp
        /// file and loads it as XML. Each field is then read by name from the Auth root, inside its
        /// own try block. If a node is missing, SelectSingleNode returns null and .Value throws, so
        /// that single field keeps its default while the others still load. Element order in the
        /// file therefore does not matter.
        /// </summary>
        public static AuthenticationInfo GetAuthenticationInformation(bool demoData)
        {
            AuthenticationInfo returnData = new AuthenticationInfo();
            string fileLocation = GetAppDataFolder();
            if (demoData) fileLocation += "ManagedScanDesktop_demo.msd";
            else fileLocation += "ManagedScanDesktop.msd";
            if (File.Exists(fileLocation))
            {
                decryptFile(fileLocation, GetAppDataFolder() + "Temp\\1012101410181.tmp");
                XmlDocument doc = new XmlDocument();
                // Setting XmlResolver to null stops XmlDocument from resolving external DTDs or
                // entities while it loads the decrypted file.
                doc.XmlResolver = null;
                // Load is outside the per-field try blocks. If decryption failed and left an empty
                // or non-XML temp file, the exception goes straight to the caller.
                doc.Load(GetAppDataFolder() + "Temp\\1012101410181.tmp");
                try
                {
                    returnData.AuthenticationKey = doc.SelectSingleNode("Auth/key/text()").Value;
                }
                catch { }

                try
                {
                    // DateTime.Parse uses the current culture, and the writer stored
                    // ToShortDateString output, also in the current culture. A file written under
                    // one date format and read under another can therefore throw, leaving
                    // MinValue, or swap day and month.
                    returnData.ExpiryDate = DateTime.Parse(doc.SelectSingleNode("Auth/ExpiryDate/text()").Value);
                }
                catch { }

                try
                {
                    // Convert.ToInt32 on text that is not a number, or is larger than Int32,
                    // throws and leaves ExpiryPeriod at 0.
                    returnData.ExpiryPeriod = Convert.ToInt32(doc.SelectSingleNode("Auth/ExpiryPeriod/text()").Value);
                }
                catch { }

                try
                {
                    returnData.SimsAuthenticationKey = doc.SelectSingleNode("Auth/SimsKey/text()").Value;
                }
                catch { }

                try
                {
                    returnData.SimsExpiryDate = DateTime.Parse(doc.SelectSingleNode("Auth/SimsExpiryDate/text()").Value);
                }
                catch { }

                try
                {
                    returnData.SimsExpiryPeriod = Convert.ToInt32(doc.SelectSingleNode("Auth/SimsExpiryPeriod/text()").Value);
                }
                catch { }

                try
                {
                    returnData.SchoolName = doc.SelectSingleNode("Auth/SchoolName/text()").Value;
                }
                catch { }

                try
                {
                    returnData.ContactEmail = doc.SelectSingleNode("Auth/ContactEmail/text()").Value;
                }
                catch { }

                try
                {
                    returnData.ContactName = doc.SelectSingleNode("Auth/ContactName/text()").Value;
                }
                catch { }

                try
                {
                    returnData.LeaCode = doc.SelectSingleNode("Auth/LeaCode/text()").Value;
                }
                catch { }

                try
                {
                    returnData.SchoolCode = doc.SelectSingleNode("Auth/SchoolCode/text()").Value;
                }
                catch { }
            }
            return returnData;
        }

        /// <summary>
        /// Writes every AuthenticationInfo field as an element under an Auth root into the shared
        /// temp file. It then encrypts the temp file into the demo or live .msd file, replacing any
        /// earlier one, and deletes the temp file. The element names must match the XPath names in
        /// GetAuthenticationInformation. Their order here does not need to match, because the
        /// reader looks elements up by name. Any exception is swallowed, so the caller cannot tell
        /// whether the file was saved.
        /// </summary>
        public static void WriteAuthenticationInformation(AuthenticationInfo authenticationInfo, bool demoData)
        {
            try
            {
                string filename = "ManagedScanDesktop.msd";
                if (demoData) filename = "ManagedScanDesktop_demo.msd";

                // A null encoding argument makes XmlTextWriter write UTF-8. This temp path is the
                // same one GetAuthenticationInformation decrypts into, so the two methods
                // overwrite each other's temp file.
                XmlTextWriter writer = new XmlTextWriter(GetAppDataFolder() + @"Temp\1012101410181.tmp", null);
                writer.WriteStartDocument();
                writer.WriteStartElement("Auth");

                writer.WriteStartElement("key");
                // WriteString writes nothing for a null value, which leaves an empty element. On
                // reading, text() then finds no node and the field falls back to its default.
                writer.WriteString(authenticationInfo.AuthenticationKey);
                writer.WriteEndElement();

                writer.WriteStartElement("ExpiryDate");
                // ToShortDateString keeps only the date, so any time of day in ExpiryDate is lost
                // in the round trip and comes back as midnight.
                writer.WriteString(authenticationInfo.ExpiryDate.ToShortDateString());
                writer.WriteEndElement();

                writer.WriteStartElement("ExpiryPeriod");
                writer.WriteString(authenticationInfo.ExpiryPeriod.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("SimsKey");
                writer.WriteString(authenticationInfo.SimsAuthenticationKey);
                writer.WriteEndElement();

                writer.WriteStartElement("SimsExpiryDate");
                writer.WriteString(authenticationInfo.SimsExpiryDate.ToShortDateString());
                writer.WriteEndElement();

                writer.WriteStartElement("SimsExpiryPeriod");
                writer.WriteString(authenticationInfo.SimsExpiryPeriod.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("ContactName");
                writer.WriteString(authenticationInfo.ContactName);
                writer.WriteEndElement();

                writer.WriteStartElement("ContactEmail");
                writer.WriteString(authenticationInfo.ContactEmail);
                writer.WriteEndElement();

                writer.WriteStartElement("SchoolName");
                writer.WriteString(authenticationInfo.SchoolName);
                writer.WriteEndElement();

                writer.WriteStartElement("SchoolCode");
                writer.WriteString(authenticationInfo.SchoolCode);
                writer.WriteEndElement();

                writer.WriteStartElement("LeaCode");
                writer.WriteString(authenticationInfo.LeaCode);
                writer.WriteEndElement();

                // Closes the Auth root. WriteEndDocument then closes any elements still open, and
                // Close flushes the text to disk before the file is encrypted.
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Close();

                encryptFile(GetAppDataFolder() + @"Temp\1012101410181.tmp", GetAppDataFolder() + filename);
                // Still runs when encryptFile fails, because encryptFile catches its own
                // exceptions. In that case the plain XML is deleted even though no valid .msd file
                // was produced.
                File.Delete(GetAppDataFolder() + @"Temp\1012101410181.tmp");
            }
            catch
            {
               
            }
        }

        /// <summary>
        /// Scales a size to fit inside a 100 by 100 box while keeping the aspect ratio, and returns
        /// it as [height, width]. Sizes already within both limits are returned unchanged, apart
        /// from rounding. Otherwise the larger side is set to 100 and the other side is divided by
        /// the same factor. For example, height 400 and width 200 gives a factor of 4 and the
        /// result [100, 50].
        /// </summary>
        public static int[] ImageResize(double Height, double Width)
        {
            double newHeight = 100;
            double newWidth = 100;

            //Is height bigger than width
            if (Height <= newHeight && Width <= newWidth)
            {

            }
            else if (Height > Width)
            {
                double magnify = Height / newHeight;
                Height = newHeight;
                Width = Width / magnify;
            }
            else
            {
                double magnify = Width / newWidth;
                Width = newWidth;
                Height = Height / magnify;
            }

            int[] returnData = new int[2];
            // Convert.ToInt32 rounds halves to the nearest even number, so a computed 52.5 becomes
            // 52 and 53.5 becomes 54.
            returnData[0] = Convert.ToInt32(Height);
            returnData[1] = Convert.ToInt32(Width);
            return returnData;
        }
    }
}
