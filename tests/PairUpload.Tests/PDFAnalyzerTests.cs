/*
 * Tests PDFAnalyzer against PDFs built on the fly with iTextSharp in a temporary folder, which
 * Dispose deletes with its contents. PdfAnalyzing returns a list of messages that is empty on
 * success. Each test asserts either an empty list or exactly one message containing a key phrase.
 * The cases cover file name rules, a file held open, unreadable content, page size by application
 * type, and encryption. Separate tests check the size limit and the font listing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PairUpload.Common;
using Xunit;

namespace PairUpload.Tests
{
    public class PDFAnalyzerTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own folder.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory("pdfanalyzer").FullName;

        public void Dispose() => Directory.Delete(folder, true);

        /// <summary>
        /// Writes a one-page PDF holding a single 12-point Helvetica paragraph at the given page
        /// size. With encrypt set, it gives an owner password and no user password, so the file
        /// opens but is still marked encrypted.
        /// </summary>
        private string WritePdf(string name, Rectangle pageSize, bool encrypt = false)
        {
            string path = Path.Combine(folder, name);
            using (FileStream stream = File.Create(path))
            {
                Document document = new Document(pageSize);
                PdfWriter writer = PdfWriter.GetInstance(document, stream);
                if (encrypt)
                    writer.SetEncryption(null, Encoding.ASCII.GetBytes("owner"), PdfWriter.AllowPrinting, PdfWriter.STRENGTH128BITS);
                document.Open();
                document.Add(new Paragraph("Specification", new Font(Font.HELVETICA, 12)));
                document.Close();
            }
            return path;
        }

        private static List<string> Analyze(string path, string appType)
        {
            return PDFAnalyzer.PdfAnalyzing(new FileInfo(path), appType);
        }

        [Fact]
        public void ValidLetterPdfPasses()
        {
            Assert.Empty(Analyze(WritePdf("Spec.pdf", PageSize.Letter), "1"));
        }

        [Fact]
        public void NameRulesEachGiveTheirMessage()
        {
            // None of these files is ever written, yet each name must still yield exactly one
            // message.
            var cases = new Dictionary<string, string>
            {
                ["Spec.doc"] = "must be in .PDF or .TXT or .ZIP",
                ["_Spec.pdf"] = "Start file name '_' with",
                ["Spec 1.pdf"] = "contains any of space",
                [new string('a', 97) + ".pdf"] = "limited to a maximum of 100 characters",
            };
            foreach (var (name, message) in cases)
            {
                List<string> messages = Analyze(Path.Combine(folder, name), "1");
                Assert.Contains(message, Assert.Single(messages));
            }
            // 97 characters plus .pdf make 101 and fail, while 96 plus .pdf make exactly 100 and
            // pass, so the extension counts toward the limit.
            Assert.Empty(Analyze(WritePdf(new string('a', 96) + ".pdf", PageSize.Letter), "1"));
        }

        [Fact]
        public void FileSizeLimitIsUnder25MB()
        {
            // 25 × 1024 × 1024 = 26214400 bytes: one byte less passes and that value itself fails,
            // so the limit is exclusive.
            Assert.True(PDFAnalyzer.IsValidFileSize(26214399));
            Assert.False(PDFAnalyzer.IsValidFileSize(26214400));
        }

        [Fact]
        public void FileInUseIsReported()
        {
            string path = WritePdf("Spec.pdf", PageSize.Letter);
            // FileShare.None holds the file exclusively until the stream is disposed, so the
            // analyzer cannot open it meanwhile.
            using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                Assert.Contains("is used by another program", Assert.Single(Analyze(path, "1")));
        }

        [Fact]
        public void FileThatIsNotPdfIsDamaged()
        {
            string path = Path.Combine(folder, "Spec.pdf");
            // A .pdf name with plain text inside passes the name rules but cannot be parsed as a
            // PDF.
            File.WriteAllText(path, "not a pdf");
            Assert.Contains("is damaged and could not open to read", Assert.Single(Analyze(path, "1")));
        }

        [Fact]
        public void PageSizeIsCheckedOnlyForAppType1()
        {
            // A4 is not 8.5 by 11 inches, so type 1 gets one message and type 2 none. Legal
            // matches the 8.5-inch width but is 14 inches tall, which shows height is checked as
            // well.
            string path = WritePdf("Spec.pdf", PageSize.A4);
            Assert.Contains("should be in 8.5 by 11 inch", Assert.Single(Analyze(path, "1")));
            Assert.Empty(Analyze(path, "2"));
            Assert.Contains("should be in 8.5 by 11 inch", Assert.Single(Analyze(WritePdf("Legal.pdf", PageSize.Legal), "1")));
        }

        [Fact]
        public void EncryptedPdfIsRejected()
        {
            string path = WritePdf("Spec.pdf", PageSize.Letter, encrypt: true);
            Assert.Contains("is encrypted and cannot be imported", Assert.Single(Analyze(path, "1")));
            // Called directly, ReadPdfFileValidation also returns false for the encrypted file,
            // even with type 2, where page size is not checked.
            Assert.False(PDFAnalyzer.ReadPdfFileValidation(path, "Spec.pdf", "2"));
        }

        [Fact]
        public void FontsOfPdfAreListed()
        {
            string path = WritePdf("Spec.pdf", PageSize.Letter);
            // The Helvetica written by WritePdf appears in the listing with the note that it has
            // no font descriptor.
            Assert.Contains("Helvetica no font descriptor", PDFAnalyzer.IsPageFontsEmbedded(path));
        }
    }
}
