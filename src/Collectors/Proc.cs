/*
 * Starts external processes without a window and returns their standard output decoded as UTF-8.
 * PowerShell prepends a UTF-8 output preamble to a script and runs it through Run as an encoded
 * command.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace mDiag.Core.Collectors {
    public static class Proc {
        public static string Run(string exe, string args, int timeoutMs) {
            var psi = new ProcessStartInfo(exe, args) {
                RedirectStandardOutput = true, RedirectStandardError = true,
                UseShellExecute = false, CreateNoWindow = true,
                StandardOutputEncoding = Encoding.UTF8
            };
            using (var p = Process.Start(psi)) {
                var outp = p.StandardOutput.ReadToEndAsync();
                // Stderr is drained asynchronously and discarded, which keeps the child from
                // blocking on a full error pipe.
                p.StandardError.ReadToEndAsync();
                // On timeout the process is killed and a failing Kill is ignored; the output read
                // then gets up to another timeoutMs, so the worst case is about twice the timeout
                // and returns "".
                if (!p.WaitForExit(timeoutMs)) { try { p.Kill(); } catch { } }
                return outp.Wait(timeoutMs) ? outp.Result : "";
            }
        }

        public static string PowerShell(string script, int timeoutMs) {
            // Force UTF-8 inside the PowerShell session so its stdout is not
            // re-encoded back to the OEM code page (which would double-encode
            // non-ASCII characters into mojibake).
            string preamble = "[Console]::OutputEncoding=[System.Text.Encoding]::UTF8;";
            string wrapped = preamble + script;
            // -EncodedCommand takes Base64 of UTF-16LE, which Encoding.Unicode supplies, so quotes
            // and pipes in the script need no escaping.
            string enc = Convert.ToBase64String(Encoding.Unicode.GetBytes(wrapped));
            return Run("powershell.exe", "-NoProfile -NonInteractive -EncodedCommand " + enc, timeoutMs);
        }
    }
}
