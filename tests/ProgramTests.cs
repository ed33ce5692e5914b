/*
 * Runs the built dir2html program as a separate dotnet process in a fresh temporary folder, then
 * reads the index.html it writes there and checks the listing lines. The folder mixes a subfolder,
 * a hidden folder, a name with URL and HTML special characters, an exe and an older index.html, so
 * the checks cover escaping, indenting by depth and which entries are left out. The finally block
 * deletes the folder whatever the outcome.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace dir2html.Tests {
    public class ProgramTests {
        [Fact]
        public void WritesIndexOfFolderIntoIt() {
            // A GUID in "N" format gives 32 hex digits, so repeated or parallel runs never share a
            // folder.
            string root = Path.Combine(Path.GetTempPath(), "dir2html-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "sub"));
            Directory.CreateDirectory(Path.Combine(root, ".hidden"));
            File.WriteAllText(Path.Combine(root, "top.txt"), "top");
            File.WriteAllText(Path.Combine(root, "a&b #1.txt"), "special");
            File.WriteAllText(Path.Combine(root, "dir2html.exe"), "exe");
            File.WriteAllText(Path.Combine(root, "sub", "inner.txt"), "inner");
            File.WriteAllText(Path.Combine(root, "sub", "index.html"), "old");
            File.WriteAllText(Path.Combine(root, ".hidden", "secret.txt"), "secret");
            try {
                ProcessStartInfo start = new ProcessStartInfo("dotnet");
                // The program's dll must sit beside the test assembly for this path to resolve.
                start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "dir2html.dll"));
                start.WorkingDirectory = root;
                start.RedirectStandardOutput = true;
                using (Process process = Process.Start(start)) {
                    string output = process.StandardOutput.ReadToEnd();
                    // Reading stdout to the end before waiting keeps a full pipe buffer from
                    // blocking both processes.
                    process.WaitForExit();
                    Assert.Equal(0, process.ExitCode);
                    Assert.Contains("./sub", output);
                }

                string[] lines = File.ReadAllLines(Path.Combine(root, "index.html"));
                Assert.Contains("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\" />", lines);
                // In the href, & becomes %26, space becomes %20 and # becomes %23, while the link
                // text is HTML-escaped.
                Assert.Contains("<br>&nbsp&nbsp<a href=\"./a%26b%20%231.txt\">|-a&amp;b #1.txt</a>", lines);
                Assert.Contains("<br>&nbsp&nbsp<a href=\"./top.txt\">|-top.txt</a>", lines);
                Assert.Contains("<br><br>&nbsp&nbsp<a>[</a>&nbsp<a href=\"./sub\">sub</a>&nbsp<a>]</a>", lines);
                Assert.Contains("<br>&nbsp&nbsp&nbsp&nbsp<a href=\"./sub/inner.txt\">|-inner.txt</a>", lines);
                string html = string.Join("\n", lines);
                Assert.DoesNotContain("dir2html.exe", html);
                // Checks that neither index.html file is listed.
                Assert.DoesNotContain("index.html", html);
                Assert.DoesNotContain("hidden", html);
                Assert.DoesNotContain("secret", html);
            }
            finally {
                Directory.Delete(root, true);
            }
        }
    }
}
