/*
 * Runs the web app from the repository root through start.sh on a free port and blocks until its
 * main page answers, so a test class can share one live host. The constructor finds the root by
 * walking up from the test binary folder to the solution file, picks a port, starts bash with the
 * build step switched off, then polls Default.aspx. Get and Post send requests to BaseAddress,
 * Example and FormValues build the values the pages post, and Dispose stops the process.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace VeltetraTests
{
    /// <summary>Starts the web app the way start.sh does (without rebuilding) and stops it at the end.</summary>
    public class HostFixture : IDisposable
    {
        /// <summary>
        /// The bash process started by the constructor; Dispose reads its Id to stop it.
        /// </summary>
        readonly Process host;

        public string RepositoryRoot { get; }
        public string BaseAddress { get; }

        public HostFixture()
        {
            // Each step moves one folder up until the folder holding VELTETRA.slnx is reached;
            // Example and the tests read the examples folder relative to this root.
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "VELTETRA.slnx")))
            {
                folder = folder.Parent;
            }
            RepositoryRoot = folder.FullName;

            // The port and the one after it must both be unbound when checked; only the first goes
            // to start.sh and into BaseAddress.
            var port = FreePortPair();
            BaseAddress = $"http://127.0.0.1:{port}/";
            var startInfo = new ProcessStartInfo("bash", $"start.sh {port}")
            {
                WorkingDirectory = RepositoryRoot,
                UseShellExecute = false,
            };
            // EnvironmentVariables starts as a copy of the test process environment, so this
            // variable reaches only the child process and nothing else the tests run.
            startInfo.EnvironmentVariables["VELTETRA_NO_BUILD"] = "1";
            host = Process.Start(startInfo);

            // Up to 120 failed attempts, one second apart, are retried; on attempt 120 the filter
            // is false, so the WebException escapes and the fixture fails after about two minutes.
            // Any other exception escapes at once, and the first page that loads ends the wait.
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    Get("Default.aspx");
                    return;
                }
                catch (WebException) when (attempt < 120)
                {
                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// Starts at a random port from 20000 to 39999 and steps by two until a pair is free, e.g.
        /// 20001 busy moves on to 20003 and 20004; the loop has no upper bound.
        /// </summary>
        static int FreePortPair()
        {
            for (var port = 20000 + new Random().Next(20000); ; port += 2)
            {
                if (IsFree(port) && IsFree(port + 1))
                {
                    return port;
                }
            }
        }

        /// <summary>
        /// A port counts as free when a loopback listener can bind to it; the listener is released
        /// at once, and a SocketException means it is in use.
        /// </summary>
        static bool IsFree(int port)
        {
            try
            {
                var listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
                listener.Stop();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// WebClient throws WebException on a refused connection or an error status, which is what
        /// the constructor's polling loop catches.
        /// </summary>
        public string Get(string path)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return client.DownloadString(BaseAddress + path);
            }
        }

        public string Post(string path, NameValueCollection values)
        {
            using (var client = new WebClient())
            {
                // UploadValues sends the collection form-encoded and returns raw bytes, so the
                // answer is decoded as UTF-8 here.
                return Encoding.UTF8.GetString(client.UploadValues(BaseAddress + path, values));
            }
        }

        /// <summary>An example file, or XML given inline, encoded as the pages post it.</summary>
        public string Example(string path)
        {
            // Text starting with '<' is taken as the XML itself, anything else as a path under
            // examples; e.g. "<a/>" becomes "%3Ca%2F%3E".
            return Uri.EscapeDataString(path.StartsWith("<") ? path : File.ReadAllText(Path.Combine(RepositoryRoot, "examples", path)));
        }

        /// <summary>The values a browser posts for the page's form: hidden fields, text inputs, checked boxes, selected options and text areas.</summary>
        public static NameValueCollection FormValues(string page)
        {
            var values = new NameValueCollection();
            foreach (Match input in Regex.Matches(page, "<input [^>]*>"))
            {
                var name = Regex.Match(input.Value, "name=\"([^\"]*)\"");
                var type = Regex.Match(input.Value, "type=\"([^\"]*)\"").Groups[1].Value;
                // A checkbox counts only when the text "checked" appears anywhere in its tag; an
                // input without a name, or of any other type, is skipped.
                if (name.Success && (type == "hidden" || type == "text" || (type == "checkbox" && input.Value.Contains("checked"))))
                {
                    var value = Regex.Match(input.Value, "value=\"([^\"]*)\"");
                    // A checked box posts "on"; an input with no value attribute gets an empty
                    // string, because the failed match has an empty group. A later field with the
                    // same name replaces an earlier one.
                    values[WebUtility.HtmlDecode(name.Groups[1].Value)] = type == "checkbox" ? "on" : WebUtility.HtmlDecode(value.Groups[1].Value);
                }
            }
            // Only select tags written exactly as <select name="..."> match; when no option is
            // marked selected the value is an empty string, and select names are not HTML-decoded.
            foreach (Match select in Regex.Matches(page, "<select name=\"([^\"]*)\">(.*?)</select>", RegexOptions.Singleline))
            {
                values[select.Groups[1].Value] = Regex.Match(select.Groups[2].Value, "<option value=\"([^\"]*)\" selected").Groups[1].Value;
            }
            foreach (Match textArea in Regex.Matches(page, "<textarea name=\"([^\"]*)\">(.*?)</textarea>", RegexOptions.Singleline))
            {
                values[textArea.Groups[1].Value] = WebUtility.HtmlDecode(textArea.Groups[2].Value);
            }
            return values;
        }

        public void Dispose()
        {
            // kill with no signal option sends SIGTERM to the bash process, then the wait allows
            // it up to 30 seconds to exit.
            Process.Start("kill", host.Id.ToString()).WaitForExit();
            host.WaitForExit(30000);
        }
    }
}
