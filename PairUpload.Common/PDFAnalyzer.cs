/*
 * Checks a dropped upload file and collects messages for the user in a shared static list.
 * PdfAnalyzing runs the checks in order: file name, then size under 25 MB, then the PDF content
 * checks, and each stage runs only if the one before it passed. ReadPdfFileValidation starts a new
 * message list and runs the lock, version, page-size and protection checks, picking which ones by
 * AppType. Each PDF check opens its own iTextSharp reader into a shared static field and closes it
 * in finally. Because both the list and the reader are static, concurrent calls share and
 * overwrite the same state.
 */
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace PairUpload.Common
{
    public class PDFAnalyzer
    {
        /// <summary>
        /// Messages from the checks. PdfAnalyzing and ReadPdfFileValidation each replace it with a
        /// new list, while the other checks only append, so calling a single check adds to whatever
        /// list is current.
        /// </summary>
        public static List<string> ValMsgBuilder = new List<string>();
        /// <summary>
        /// The reader most recently assigned by a PDF check. Each check closes it in finally before
        /// returning.
        /// </summary>
        public static PdfReader PdfMainreader;

        /// <summary>
        /// Returns the messages for one file; an empty list means every check that ran passed. A
        /// file that fails the name check stops there, so its size and content are never read.
        /// </summary>
        public static List<string> PdfAnalyzing(FileInfo _file, string AppType)
        {
            // A fresh list keeps messages from an earlier file from being returned again.
            ValMsgBuilder = new List<string>();
            if (NamingConvention_Validation(_file.Name))
            {
                if (IsValidFileSize(_file.Length))
                {
                    // This call replaces ValMsgBuilder with its own list. Nothing is lost, because
                    // the name and size checks add no message when they pass.
                    if (ReadPdfFileValidation(_file.FullName, _file.Name, AppType))
                    {
                        //Do nothing
                    }
                }
                else
                    ValMsgBuilder.Add("The dragged '" + _file.Name + "' file size is exceeded the limit.");
            }

            // Returns the static list itself, not a copy, so a single check called later appends
            // to what the caller holds.
            return ValMsgBuilder;

        }

        //BLL Method (Pdf file read Validation)
        public static Boolean ReadPdfFileValidation(string PathToPDF, string fileName, string AppType)
        {
            // readDone becomes true only when every check for the AppType passes. An AppType other
            // than "1" or "2" returns false and adds no message.
            bool readDone = false;
            ValMsgBuilder = new List<string>();
            FileInfo _file = new FileInfo(PathToPDF);
            //1. Check whether file is in use
            if (!IsFileLocked(_file))
            {
                //2. Check whether PDF version is supported
                if (IsValidPdfVersion(PathToPDF, fileName))
                {
                    //3. Check PDF document is for Pair Acute app or Pair Copy app
                    //if AppType value is 1, PDF is Acute
                    if (AppType == "1")
                    {
                        // && stops at the first failure, so a page-size failure skips the
                        // protection check and leaves a single message.
                        if (IsValidPageSize(PathToPDF, fileName) && !IsPdfProtected(PathToPDF, fileName))
                            readDone = true;
                    }
                    //if AppType value is 2, PDF is Copy
                    else if (AppType == "2")
                    {
                        // Copy files skip the page-size rule, so any page size is accepted.
                        if (!IsPdfProtected(PathToPDF, fileName))
                            readDone = true;
                    }

                }
                else
                {
                    readDone = false;
                }
            }
            else
                ValMsgBuilder.Add("The action can't be completed because the submitted file '" + fileName + "' is used by another program.");

            return readDone;
        }

        //Validate File Size 
        public static Boolean IsValidFileSize(long FileBytes)
        {
            Boolean Flag = false;

            try
            {
                // FileBytes / 1024 is integer division done before the value becomes a double, so
                // only the second division keeps a fraction. Example: 26,214,400 bytes gives 25600
                // KB and exactly 25.0 MB, which fails; 26,214,399 bytes gives 25599 KB and about
                // 24.999 MB, which passes.
                double kilobytes = FileBytes / 1024;
                double megabytes = kilobytes / 1024;
                if (megabytes < 25)
                    Flag = true;
                else
                    Flag = false;
            }
            catch (Exception ex)
            {
                Flag = false;
            }

            return Flag;
        }

        //Checks whether file in use
        public static Boolean IsFileLocked(FileInfo file)
        {
            FileStream stream = null;
            bool Flag = false;
            try
            {
                // Opening with no sharing fails with IOException if any other handle is open, and
                // also if the file is missing. Read access is enough, so a read-only file opens.
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException)
            {
                // Only IOException and its subclasses, FileNotFoundException included, mark the
                // file as locked. Other exceptions, such as UnauthorizedAccessException, are not
                // caught here and reach the caller.
                Flag = true;
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
            }
            finally
            {
                // The check only tests whether an exclusive open succeeds, so the stream is closed
                // at once.
                if (stream != null)
                    stream.Close();
            }

            return Flag;
        }

        //Check for File and PDF Version
        public static Boolean IsValidPdfVersion(string PathToPDF, string fileName)
        {
            bool Flag = false;

            try
            {
                // The reader stays in the static field, closed once read; every later check opens
                // the file again and replaces it.
                PdfMainreader = new PdfReader(PathToPDF);
                // PdfVersion is the digit after "1." in the file header, so a PDF 1.4 file yields
                // 4. Text that isn't a number throws, and the catch reports the file as damaged.
                int pdfVersion = Convert.ToInt32(PdfMainreader.PdfVersion.ToString());
                // Accepts versions 1.1 through 1.7.
                if (pdfVersion < 1 || pdfVersion > 7)
                {
                    Flag = false;
                    ValMsgBuilder.Add("The attached PDF file '" + fileName + "' version is not supported.");
                }
                else
                {
                    Flag = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure to open or parse the file is reported as a damaged file, not only
                // real corruption.
                Flag = false;
                ValMsgBuilder.Add("The attached PDF file '" + fileName + "' is damaged and could not open to read.");
            }
            finally
            {
                if (PdfMainreader != null)
                    PdfMainreader.Close();
            }

            return Flag;
        }

        //Check whether first page is 8.5"X11" 
        public static Boolean IsValidPageSize(string PathToPDF, string fileName)
        {
            bool Flag = false;

            try
            {
                PdfMainreader = new PdfReader(PathToPDF);

                // Only the first page is measured, and dividing points by 72 gives inches. A US
                // Letter page of 612 by 792 points gives 8.5 by 11 and passes. The same page
                // rotated 90 degrees reports 11 by 8.5 and fails, and so does A4 at about 8.26 by
                // 11.69.
                float pageHeight = ((PdfMainreader.GetPageSizeWithRotation(1)).Height / 72);
                float pageWidth = ((PdfMainreader.GetPageSizeWithRotation(1)).Width / 72);
                // Each test is an exact equality, and both a height of 11 and a width of 8.5 are
                // needed to pass.
                if ((pageHeight >= 11 && pageHeight <= 11) && (pageWidth >= 8.5 && pageWidth <= 8.5))
                    Flag = true;
                else
                {
                    Flag = false;
                    ValMsgBuilder.Add("The attached document PDF file '" + fileName + "' size should be in 8.5 by 11 inch.");
                }
            }
            catch (Exception ex)
            {
                Flag = false;
                ValMsgBuilder.Add("The attached PDF file '" + fileName + "' is damaged and could not open to read.");
            }
            finally
            {
                if (PdfMainreader != null)
                    PdfMainreader.Close();
            }

            return Flag;
        }

        //Check whether PDF is locked
        public static Boolean IsPdfProtected(string PathToPDF, string fileName)
        {
            bool Flag = false;

            try
            {
                PdfMainreader = new PdfReader(PathToPDF);
                // A file that opens without a password but is still encrypted, such as one with
                // only an owner password, is caught here. A file that needs a user password fails
                // in the constructor and lands in the BadPasswordException catch.
                if (PdfMainreader.IsEncrypted())
                {
                    ValMsgBuilder.Add("The selected file '" + fileName + "' is encrypted and cannot be imported");
                    Flag = true;
                }
            }
            catch (iTextSharp.text.exceptions.BadPasswordException ex)
            {
                ValMsgBuilder.Add("The selected file '" + fileName + "' is password protected and cannot be imported");
                Flag = true;
            }
            catch (BadPdfFormatException ex)
            {
                // Format errors and other read errors add a message but leave Flag false. The
                // caller's !IsPdfProtected test therefore still passes, while the message stays in
                // the list.
                ValMsgBuilder.Add("The selected file '" + fileName + "' is having invalid format and cannot be imported");
            }
            catch (Exception ex)
            {
                ValMsgBuilder.Add("The attached PDF file '" + fileName + "' is damaged and could not open to read.");
            }
            finally
            {
                if (PdfMainreader != null)
                    PdfMainreader.Close();
            }

            return Flag;
        }

        //Check whether all fonts are embedded
        public static HashSet<string> IsPageFontsEmbedded(string PathToPDF)
        {
            // Collects each non-subset font named in a page's own Resources dictionary, tagged
            // with how its font program is stored. The HashSet keeps one entry for each distinct
            // text across all pages.
            HashSet<string> fonts = new HashSet<string>();
            try
            {
                PdfMainreader = new PdfReader(PathToPDF);
                PdfDictionary dict;
                for (int i = 1; i <= PdfMainreader.NumberOfPages; i++)
                {
                    PdfDictionary page = PdfMainreader.GetPageN(i);
                    dict = page.GetAsDict(PdfName.Resources);
                    if (dict != null)
                    {
                        PdfDictionary fontDict = dict.GetAsDict(PdfName.Font);
                        if (fontDict != null)
                        {
                            foreach (PdfName key in fontDict.Keys)
                            {
                                PdfDictionary fontValue = fontDict.GetAsDict(key);
                                // A font without BaseFont, such as a Type 3 font, has no name to
                                // list and is skipped.
                                if (fontValue.GetAsName(PdfName.Basefont) == null)
                                    continue;
                                string baseFont = fontValue.GetAsName(PdfName.Basefont).ToString();
                                // A subset font has a six-letter tag and a '+' after the leading
                                // slash, as in "/ABCDEF+Arial" with '+' at index 7. These are
                                // skipped, so only full font names are listed.
                                if (!(baseFont.Length > 8 && baseFont[7] == '+'))
                                {
                                    // Removes the leading '/' that PdfName.ToString keeps.
                                    baseFont = baseFont.Substring(1);
                                    PdfDictionary fontDescriptor = fontValue.GetAsDict(PdfName.Fontdescriptor);
                                    // A descriptor with none of the three font-file keys adds the
                                    // bare name, which marks a font that is not embedded. For
                                    // FontFile3 the label comes from the font dictionary's
                                    // Subtype, so /Type1 becomes "(Type1) embedded".
                                    if (fontDescriptor == null)
                                        baseFont += " no font descriptor";
                                    else if (fontDescriptor.Get(PdfName.Fontfile) != null)
                                        baseFont += " (Type 1) embedded";
                                    else if (fontDescriptor.Get(PdfName.Fontfile2) != null)
                                        baseFont += " (TrueType) embedded";
                                    else if (fontDescriptor.Get(PdfName.Fontfile3) != null)
                                        baseFont += " ("
                                          + fontValue.GetAsName(PdfName.Subtype).ToString().Substring(1)
                                          + ") embedded";
                                    fonts.Add(baseFont);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                if (PdfMainreader != null)
                    PdfMainreader.Close();
            }
            // Any exception ends the scan without a message and returns the names gathered up to
            // that point.
            return fonts;
        }

        //Validate File Extn and File name length
        public static Boolean NamingConvention_Validation(string _fileName)
        {
            bool Flag = false;
            try
            {
                // A null or empty name returns false without adding a message.
                if (!string.IsNullOrEmpty(_fileName))
                {
                    // The extension is taken from the last dot, so a name without one gets the
                    // message below.
                    string ext = Path.GetExtension(_fileName).ToLower();
                    // The extension is lowercased first, so "Report.PDF" passes. Each allowed
                    // extension is four characters including the dot, which the "multiple" check
                    // relies on when it strips the end of the name.
                    if (ext == ".pdf" || ext == ".txt" || ext == ".zip")
                    {
                        // Each rule is nested inside the one before it, so only the first rule
                        // that fails adds a message.
                        string str_First = _fileName.Substring(0, 1);
                        if (ConventionVerification(str_First, "single"))
                        {
                            if (ConventionVerification(_fileName, "multiple"))
                            {
                                // The 100-character limit counts the extension.
                                if (_fileName.Length <= 100)
                                {
                                    Flag = true;
                                }
                                else
                                {
                                    Flag = false;
                                    ValMsgBuilder.Add("Length of file name '" + _fileName + "' is limited to a maximum of 100 characters including extn.");
                                }
                            }
                            else
                                Flag = false;
                        }
                        else
                            Flag = false;
                    }
                    else
                    {
                        Flag = false;
                        ValMsgBuilder.Add("Files to be submitted must be in .PDF or .TXT or .ZIP compressed format.");
                    }
                }
                else
                    Flag = false;

            }
            catch (Exception ex)
            {
            }
            // Any exception in the checks is swallowed and returns false with no message.
            return Flag;
        }

        //Verify file name convention
        public static Boolean ConventionVerification(string name, string mode)
        {
            bool flag = false;
            // Returns true only when the chosen rule passes. Any mode other than "single" or
            // "multiple" returns false.
            if (mode.ToLower() == "single")
            {
                // ASCII encoding turns a non-ASCII character into '?' (63), so a name that starts
                // with 'é' fails with the message.
                byte[] ascii = Encoding.ASCII.GetBytes(name);
                if (ascii.Length > 0)
                {
                    // A first byte of 8 returns false without adding a message.
                    if (ascii[0] != 08)
                    {
                        // The ranges 48–57, 65–90 and 97–122 are the ASCII codes for 0–9, A–Z and
                        // a–z.
                        if ((ascii[0] >= 48 && ascii[0] <= 57))
                            flag = true;
                        else if ((ascii[0] >= 65 && ascii[0] <= 90))
                            flag = true;
                        else if ((ascii[0] >= 97 && ascii[0] <= 122))
                            flag = true;
                        else
                        {
                            flag = false;
                            ValMsgBuilder.Add("Start file name '" + name + "' with [ A - Z , a - z , or 0 - 9 ] are only allowed.");
                        }
                    }
                }
            }
            else if (mode.ToLower() == "multiple")
            {
                // Removes the last four characters, which are the extension and its dot. The
                // caller has already required a four-character extension, so the name is at least
                // that long.
                name = name.Substring(0, name.Length - 4);
                var testName = name.Replace("_", "").Replace("-", "");
                // Once '_' and '-' are removed, any non-word or whitespace character fails.
                // Example: "my report.pdf" becomes "my report" and fails on the space, "a.b.pdf"
                // fails on the inner dot, and "Q3_sales-v2.pdf" becomes "Q3salesv2" and passes.
                // Letters outside ASCII count as word characters here.
                MatchCollection matches = Regex.Matches(testName, @"[\W\s]");
                if (matches.Count > 0)
                {
                    flag = false;
                    ValMsgBuilder.Add("File name '" + name + "' contains any of space,brackets,commas or special characters which are not allowed.");
                }
                else
                    flag = true;
            }
            return flag;
        }
    }
}
