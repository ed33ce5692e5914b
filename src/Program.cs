/*
 * Writes an index.html in the current working directory that lists every file and subfolder
 * beneath it as indented links. Main opens one writer, writes the head, walks the tree from "." at
 * indent 2, then closes the body. getDirectory lists a folder's files through getFileName before
 * its subfolders, recursing depth-first through the same writer. Each link's path segments are
 * percent-escaped, and the visible names are HTML-encoded.
 */
using System;

using System.IO;
using System.Net;

namespace dir2html {
    class Program {
        static void Main(string[] args) {
            //获取当前目录
            string rootPath = Directory.GetCurrentDirectory();
            Console.WriteLine("rootPath = " + rootPath);

            //html路径
            string htmlPath = rootPath + "/index.html";

            //创建StreamWriter对象
            using StreamWriter sw = new StreamWriter(htmlPath, false);

            //向index.html写入头文件信息
            WriteHtmlHead(sw);

            //找到所有文件及目录
            rootPath = ".";
            // Starting from "." rather than the absolute path makes every href relative to the
            // folder holding index.html.
            getDirectory(sw, rootPath, 2);

            //向index.html写入结尾信息
            string htmlEnd = "</body>\r\n";
            htmlEnd += "</html>";
            sw.WriteLine(htmlEnd);

            //Write to the underlying file immediately.
            sw.Flush();

            //Close the file
            sw.Close();
        }

        //找到目录下所有的文件
        public static void getFileName(StreamWriter sw, string path, int indent) {
            DirectoryInfo root = new DirectoryInfo(path);
            foreach (FileInfo f in root.GetFiles()) {
                string name = f.Name;
                string link_path = path + "/" + name;
                // The program and the page itself are matched by exact name, so they are skipped
                // at every depth, not only the root.
                if (name != "dir2html.exe" && name != "index.html") {
                    string line = "<br>";

                    //控制缩进
                    for (int i = 0; i < indent; i++) {
                        line += "&nbsp";
                    }
                    line += "<a href=\"";
                    // Escaping each '/'-separated segment keeps the separators intact, e.g. "./my
                    // file.txt" becomes "./my%20file.txt".
                    line += string.Join("/", Array.ConvertAll(link_path.Split('/'), Uri.EscapeDataString));
                    line += "\">";
                    line += "|-";
                    line += WebUtility.HtmlEncode(name);
                    line += "</a>";
                    sw.WriteLine(line);
                }
            }
        }

        //找到目录下所有的子目录
        public static void getDirectory(StreamWriter sw, string path, int indent) {
            //先找到这一级目录下所有文件
            getFileName(sw, path, indent);

            DirectoryInfo root = new DirectoryInfo(path);

            //依次遍历所有子目录
            foreach (DirectoryInfo d in root.GetDirectories()) {
                string dictory_name = d.Name;
                string dictory_path = path + "/" + dictory_name;
                System.Console.WriteLine(dictory_path);

                // Folders whose names start with '.' are left out along with everything under
                // them, though the console line above still prints them.
                if (dictory_name[0] != '.') {
                    string line = "<br><br>";

                    //控制缩进
                    for (int i = 0; i < indent; i++) {
                        line += "&nbsp";
                    }

                    line += "<a>[</a>&nbsp";
                    line += "<a href=\"";
                    line += string.Join("/", Array.ConvertAll(dictory_path.Split('/'), Uri.EscapeDataString));
                    line += "\">";
                    line += WebUtility.HtmlEncode(dictory_name);
                    line += "</a>";
                    line += "&nbsp<a>]</a>";
                    sw.WriteLine(line);

                    //递归(先写html再递归)
                    getDirectory(sw, dictory_path, indent + 2);
                }
            }
        }

        //写入头文件
        public static void WriteHtmlHead(StreamWriter sw) {
            string htmlhead = "<HTML>\r\n";
            htmlhead += "<HEAD>\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\" />\r\n</HEAD>\r\n";
            htmlhead += "<body>\r\n";
            sw.WriteLine(htmlhead);
        }
    }
}
