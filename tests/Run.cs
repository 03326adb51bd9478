using System;
using System.Diagnostics;
using System.IO;

namespace GardeVan.Tests
{
    /// <summary>Starts GardeVan.exe under Mono in a folder of its own, as the README does.</summary>
    public static class Run
    {
        public static readonly string Bin = Path.GetDirectoryName(typeof(Run).Assembly.Location);
        public static readonly string Repo = Path.GetFullPath(Path.Combine(Bin, ".."));

        /// <summary>The tests that call GardeVan's classes in this process log into a folder of their own.</summary>
        static Run()
        {
            FormosaDebug.Instance.Init(Path.Combine(NewDir(), "GardeVan.log"), true, true);
        }

        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "gv-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A fresh folder holding a copy of examples/.</summary>
        public static string Examples()
        {
            string dir = NewDir();
            foreach (string f in Directory.GetFiles(Path.Combine(Repo, "examples")))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            return dir;
        }

        public static Process Start(string dir, params string[] args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "GardeVan.exe") + "\" " + string.Join(" ", args));
            psi.WorkingDirectory = dir;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(psi);
        }

        /// <summary>Runs GardeVan to its end; returns the exit code.</summary>
        public static int GardeVan(string dir, params string[] args)
        {
            using (Process p = Start(dir, args))
            {
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        public static string Log(string dir)
        {
            string log = Path.Combine(dir, "GardeVan.log");
            return File.Exists(log) ? File.ReadAllText(log) : "";
        }
    }
}
