/*
 * Runs the crawler console program as a separate dotnet process and searches its printed output
 * for each expected typed, clicked and ending line. RunCrawler finds the solution root by walking
 * up from the test's own build folder. It reuses that folder's configuration and framework names
 * to reach the console program's matching build, and fails the test if the program hangs or exits
 * with a nonzero code.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace PairUpload.Tests
{
    public class CrawlerConsoleTests
    {
        // Starts the built console program in stubs/, where the shipped empty RootPath finds the
        // stand-in IEDriverServer and the sample XML files, and returns what it printed.
        private static string RunCrawler()
        {
            DirectoryInfo output = new DirectoryInfo(AppContext.BaseDirectory);
            // The test output folder is bin/<configuration>/<framework>, so its parent's name
            // gives the configuration and its own name the framework folder, both reused in the
            // console program's path below.
            string configuration = output.Parent.Name;
            DirectoryInfo root = output;
            // The loop climbs one directory at a time until one holds PairUpload.slnx; past the
            // filesystem root, Parent is null and reading FullName throws.
            while (!File.Exists(Path.Combine(root.FullName, "PairUpload.slnx")))
                root = root.Parent;
            string program = Path.Combine(root.FullName, "PairUpload.CrawlerConsole", "bin", configuration, output.Name, "PairUpload.CrawlerConsole.dll");

            // The program path is wrapped in quotes so a solution folder containing spaces still
            // reaches dotnet as one argument.
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + program + "\"")
            {
                WorkingDirectory = Path.Combine(root.FullName, "stubs"),
                RedirectStandardOutput = true,
            };
            using (Process process = Process.Start(start))
            {
                // Reading starts before any waiting so a full output pipe cannot stall the child
                // process. The five-minute limit bounds a hung program or driver, and WaitForExit
                // must finish before ExitCode is read.
                var printed = process.StandardOutput.ReadToEndAsync();
                Assert.True(printed.Wait(TimeSpan.FromMinutes(5)), "the program or its driver did not end");
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                return printed.Result;
            }
        }

        [Fact]
        public void SignsInFillsTheApplicationAndAttachesEachFileUnderItsCategory()
        {
            string printed = RunCrawler();

            // Each expected line gets a newline appended, so it must match a whole printed line
            // ending there. The lines may appear in any order, because each is looked up
            // separately in the output.
            foreach (string line in new[]
            {
                "typed 'C:\\Certificates\\JaneDoe.epf' into username",
                "typed 'Sample-Password-1' into password",
                "clicked radiogroup2",
                "typed 'Jane' into certname1",
                "typed 'Doe' into certname2",
                "typed '12 Main Street, Springfield' into certaddr1",
                "clicked Track1Utility",
                "typed 'Folding Widget' into titleofinvension",
                "typed 'FW-2026-01' into docket",
                "typed 'Q' into middlename",
                "typed '123456' into custno",
                "typed 'C:\\Upload\\Drawings.pdf' into upld0",
                "typed 'Drawings' into Category_0",
                "typed 'Drawings-only black and white line drawings' into DocDescription_0",
                "typed 'C:\\Upload\\Specification.pdf' into upld1",
                "typed 'Application_Part' into Category_1",
                "typed 'Specification' into DocDescription_1",
                "typed 'C:\\Upload\\Claims.pdf' into upld2",
                "typed 'Application_Part' into Category_2",
                "typed 'Claims' into DocDescription_2",
                "clicked Upload & Validate",
                "End the process",
            })
                Assert.Contains(line + Environment.NewLine, printed);
        }
    }
}
