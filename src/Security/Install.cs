/*
 * Decides whether a program is installed on this machine by tying a key to the machine name. The
 * app name given to the constructor picks both a key formula and a key file under the System32
 * folder. InstallProgram accepts a password only if it equals CreateKey() for this machine, then
 * writes it to that file; an empty password writes a packed Hebrew-calendar timestamp instead.
 * CheckIsInstalled recomputes the key and compares it with the file's first line. DateToMispar and
 * MisparToDate convert between a DateTime and that packed number.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.IO;

namespace Security
{
    public class Install
    {
        /// <summary>
        /// Must exactly match one of the seven names in GetPasswordFile and CreateKey; any other
        /// value, including null from the parameterless constructor, matches no case.
        /// </summary>
        string _appName;

        public Install()
        {
        }

        public Install(string pAppName)
        {
            _appName = pAppName;
        }

        /// <summary>
        /// Returns the first IPv4 address in the host's DNS entry and throws if the host has none.
        /// </summary>
        private string GetLocalIPAddress()
        {
            var host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
            foreach (var ip in host.AddressList)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    return ip.ToString();
                }
            }
            throw new Exception("Local IP Address Not Found!");
        }

        /// <summary>
        /// Writes each character code plus its index, each followed by a dot, so "AB" gives
        /// "65.67.".
        /// </summary>
        public static string GetEncriptedComputerName()
        {
            string vBase = System.Environment.MachineName;
            string retStr = string.Empty;

            for (int i = 0; i < vBase.Length; i++)
            {
                retStr += ((Convert.ToInt32(vBase[i])) + i) + ".";
            }

            return retStr;
        }

        /// <summary>
        /// Parses the key file's text as a double and truncates it to a long; a failed read or
        /// parse is rethrown unchanged.
        /// </summary>
        private long GetInstallDate()
        {
            string vPath = GetPasswordFile();
            try
            {
                return (long)(Convert.ToDouble(File.ReadAllText(vPath)));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// A non-empty password that differs from this machine's key returns false without writing
        /// anything. Any write failure is replaced by an Exception with a fixed message, and the
        /// original exception is dropped.
        /// </summary>
        public bool InstallProgram(string pPassword)
        {
            long vCurDateCode;

            vCurDateCode = DateToMispar(DateTime.Now);
            if (!string.IsNullOrEmpty(pPassword))
            {
                string vPass = CreateKey();

                if (vPass != pPassword)
                    return false;
            }

            try
            {
                if (pPassword == string.Empty)
                    File.WriteAllText(GetPasswordFile(), vCurDateCode.ToString());
                else
                    File.WriteAllText(GetPasswordFile(), pPassword);
            }
            catch (Exception)
            {
                throw new Exception("אין למשתמש זה הרשאת מנהל מערכת.");
            }

            return true;
        }

        /// <summary>
        /// Packs the date as Hebrew year, month and day followed by HHMMSS, two digits each, so 15
        /// of month 3, 5784 at 10:20:30 gives 57840315102030.
        /// </summary>
        private static long DateToMispar(DateTime pDate)
        {
            DateTime vDate = pDate;
            HebrewCalendar vHldr = new HebrewCalendar();
            int vYear = vHldr.GetYear(vDate);
            int vMonth = vHldr.GetMonth(vDate);
            int vDay = vHldr.GetDayOfMonth(vDate);
            long vRetVal = vYear * 10000000000 + vMonth * 100000000 + vDay * 1000000 +
                vDate.Hour * 10000 + vDate.Minute * 100 + vDate.Second;

            return vRetVal;
        }

        static string GetDBFileName()
        {
            return "NikkudDataBase.accdb";
        }

        /// <summary>
        /// Unknown names give an empty path, for which File.Exists returns false and
        /// File.WriteAllText throws.
        /// </summary>
        string GetPasswordFile()
        {
            switch (_appName)
            {
                case "בן אשר":
                    return @"C:/Windows/System32/ba.hfl";
                case "בן אשר 4":
                    return @"C:/Windows/System32/ba4.hfl";
                case "המקושרות":
                    return @"C:/Windows/System32/mq.hfl";
                case "רב נקד":
                    return @"C:/Windows/System32/nhfl.hfl";
                case "רב נקד חדש":
                    return @"C:/Windows/System32/nhfl115.hfl";
                case "ניקוד המתחיל":
                    return @"C:/Windows/System32/nh.hfl";
                case "פריימקין":
                    return @"C:/Windows/System32/fr.hfl";
            }

            return string.Empty;
        }

        string CreateKey()
        {
            string vComputerName = System.Environment.MachineName;

            return CreateKey(vComputerName);
        }

        /// <summary>
        /// Each character code is shifted by an offset that depends on the app name and on the
        /// index, and the results are concatenated. The first two and last three characters are
        /// then dropped, so the concatenation must be at least five characters long. For the first
        /// name and "AB": 65+491-0=556 and 66+491-1=556 give "556556", which is cut to "6".
        /// </summary>
        public string CreateKey(string pComputerName)
        {
            string NR = string.Empty;

            for (int i = 0; i < pComputerName.Length; i++)
                switch (_appName)
                {
                    case "בן אשר":
                        NR += (
                            (Convert.ToInt32(pComputerName[i])) +
                            491 - i).ToString();
                        break;
                    case "בן אשר 4":
                        NR += (
                            (Convert.ToInt32(pComputerName[i])) +
                            797 - i).ToString();
                        break;
                    case "המקושרות":
                        NR += (
                            (Convert.ToInt32(pComputerName[i])) +
                            148 - i).ToString();
                        break;
                    case "רב נקד":
                        NR += (
                            (Convert.ToInt32(pComputerName[i])) +
                            148 - i * 3).ToString();
                        break;
                    case "רב נקד חדש":
                        NR += (
                            (Convert.ToInt32(pComputerName[i])) +
                            149 - i * 3).ToString();
                        break;
                    case "ניקוד המתחיל":
                        NR += (
                            (Convert.ToInt32(pComputerName[i])) * 7 -
                            53 + i).ToString();
                        break;
                    case "פריימקין":
                        NR += (
                            (Convert.ToInt32(pComputerName[i])) +
                            293 - i * 3).ToString();
                        break;
                }

            NR = NR.Substring(2, NR.Length - 5);

            return NR;
        }

        /// <summary>
        /// Reverses DateToMispar by peeling off two digits at a time from the right. The remaining
        /// high digits become the year, and an invalid Hebrew date becomes an Exception with a
        /// fixed message.
        /// </summary>
        private static DateTime MisparToDate(long pDate)
        {
            DateTime vRetVal;
            long vTemp = pDate;
            int vSec = (int)(pDate % 100);

            vTemp = vTemp / 100;
            int vMin = (int)(vTemp % 100);

            vTemp = vTemp / 100;
            int vHour = (int)(vTemp % 100);

            vTemp = vTemp / 100;
            int iDay = (int)(vTemp % 100);

            vTemp = vTemp / 100;
            int iMonth = (int)(vTemp % 100);

            vTemp = vTemp / 100;
            int iYear = (int)(vTemp);
            try
            {
                vRetVal = new HebrewCalendar().ToDateTime(iYear, iMonth, iDay, vHour, vMin, vSec, 0);
            }
            catch (Exception)
            {
                throw new Exception("קובצי מערכת שובשו.");
            }
            return vRetVal;
        }

        /// <summary>
        /// Truncates the parsed double to a long; any parse failure becomes an Exception with a
        /// fixed message.
        /// </summary>
        private static long GetInstallDate(string pInstallDate)
        {
            try
            {
                return (long)(Convert.ToDouble(pInstallDate));
            }
            catch (Exception)
            {
                throw new Exception("ארעה שגיאה 001 במהלך בדיקת התקנת התוכנה על מחשב זה.");
            }
        }

        /// <summary>
        /// Returns only NotAccessed or ReadWrite. A file that holds the timestamp written for an
        /// empty password does not match the key, so it yields NotAccessed.
        /// </summary>
        public PermissionLevel CheckIsInstalled()
        {
            string vFileName = GetPasswordFile();
            string vCurPass;
            PermissionLevel vRetVal = PermissionLevel.NotAccessed;

            vCurPass = CreateKey();
            if (System.IO.File.Exists(vFileName))
            {
                string[] vLines = File.ReadAllLines(vFileName);
                if (vLines[0] == vCurPass)
                {
                    vRetVal = PermissionLevel.ReadWrite;
                }
            }
            return vRetVal;
        }

        /// <summary>
        /// Uses the current Hebrew year without its first two digits, so 5784 gives "84", on both
        /// sides of a fixed literal.
        /// </summary>
        public static string GetManagerPassword()
        {
            string vPass;
            string vYear = new HebrewCalendar().GetYear(DateTime.Now).ToString();
            vYear = vYear.Substring(2);

            vPass = vYear + "MANAGER_SECRET_PLACEHOLDER" + vYear;
            return vPass;
        }

        public enum PermissionLevel
        {
            NotAccessed,
            DatePassed,
            TmpRead,
            TempReadWrite,
            Read,
            ReadWrite
        }
    }
}
