/*
 * Runs the PDF checks on the file in the first argument with the application type in the second,
 * then prints the messages or a pass line, and then the font list. Then it encrypts the third
 * argument, decrypts the result back, and prints EncryptFamilyTree of it.
 */
using System;
using System.IO;
using EncryptDecrypt;
using PairUpload.Common;

namespace PairUpload.Example
{
    /// <summary>
    /// Usage: PairUpload.Example file AppType text
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            var messages = PDFAnalyzer.PdfAnalyzing(new FileInfo(args[0]), args[1]);
            Console.WriteLine(messages.Count == 0 ? "'" + args[0] + "' passed the checks." : string.Join(Environment.NewLine, messages));
            Console.WriteLine("Fonts: " + string.Join(", ", PDFAnalyzer.IsPageFontsEmbedded(args[0])));

            string encrypted = Cryptos.Encrypt(args[2]);
            Console.WriteLine("Encrypt: " + encrypted);
            Console.WriteLine("Decrypt: " + Cryptos.Decrypt(encrypted));
            Console.WriteLine("EncryptFamilyTree: " + Cryptos.EncryptFamilyTree(args[2]));
        }
    }
}
