using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Server.Tests
{
    /// <summary>
    /// RunPDBServer.exe started as the README says, in a copy of the build folder with its own
    /// database (create-db.sh with a seed), its own ProcessController.xml and its own GUI port.
    /// </summary>
    public class ServerProcess : IDisposable
    {
        private static readonly string seedPrefix = Path.Combine(Path.GetTempPath(), "seed-");
        public readonly string Folder;
        public readonly int Port;
        private Process process;
        private readonly ProcessStartInfo startInfo;
        private readonly StringBuilder output = new StringBuilder();

        public ServerProcess(int pcType, string seed, int port, string options = "", int canPort = 0, int pcId = 1, params string[] environment)
        {
            Port = port;
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string repo = Path.GetFullPath(Path.Combine(bin, ".."));
            Folder = Path.Combine(Path.GetTempPath(), "ixvario-server-" + Guid.NewGuid().ToString("N"));
            Run("cp", "-r \"" + bin.TrimEnd('/') + "\" \"" + Folder + "\"");
            foreach (string old in Directory.GetDirectories(Folder, "logs*"))
                Directory.Delete(old, true);
            try
            {
                Run("bash", "\"" + repo + "/RunPDBServer/db/create-db.sh\" \"" + Folder + "\" " + seed);
            }
            finally
            {
                if (seed.StartsWith(seedPrefix))
                    File.Delete(seed);
            }
            File.WriteAllText(Path.Combine(Folder, "ProcessController.xml"),
                "<PC><PCId>" + pcId + "</PCId><PCType>" + pcType + "</PCType><PCIdName>Test</PCIdName><FarmId>1</FarmId><FarmName>Farm</FarmName></PC>");
            string config = Path.Combine(Folder, "RunPDBServer.exe.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("<value>True</value>", "<value>False</value>"));

            ProcessStartInfo psi = new ProcessStartInfo("mono", "RunPDBServer.exe " + options);
            psi.WorkingDirectory = Folder;
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = true;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["IXVARIO_PDB_PORT"] = port.ToString();
            psi.EnvironmentVariables["GENUINECHANNELS_SENDTO"] = "127.0.0.1";
            if (canPort > 0)
                psi.EnvironmentVariables["IXVARIO_CANIO_PORT"] = canPort.ToString();
            foreach (string variable in environment)
                psi.EnvironmentVariables[variable.Split('=')[0]] = variable.Split('=')[1];
            startInfo = psi;
            Start();
        }

        private void Start()
        {
            process = new Process();
            process.StartInfo = startInfo;
            process.OutputDataReceived += delegate(object s, DataReceivedEventArgs e) { lock (output) output.AppendLine(e.Data); };
            process.ErrorDataReceived += delegate(object s, DataReceivedEventArgs e) { lock (output) output.AppendLine(e.Data); };
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        /// <summary>
        /// A seed file for create-db.sh: the repository's seed (by INPUT, which finds the files
        /// that seed INPUTs beside it) and then the rows a test adds. The server made with it deletes it.
        /// </summary>
        public static string Seed(string seed, string extraSql)
        {
            string repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
            string file = seedPrefix + Guid.NewGuid().ToString("N") + ".sql";
            File.WriteAllText(file, "INPUT '" + Path.Combine(repo, "RunPDBServer/db/" + seed) + "';\n" + extraSql + "\nCOMMIT;\n");
            return file;
        }

        /// <summary>What the server printed so far.</summary>
        public string Output
        {
            get { lock (output) return output.ToString(); }
        }

        /// <summary>The server's log file of that day (LogToFile), as far as it is written.</summary>
        public string Log(DateTime day)
        {
            string file = Path.Combine(Folder, "logs", "LOGS" + day.ToString("yyyyMMdd") + ".txt");
            if (!File.Exists(file))
                return "";
            using (FileStream f = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return new StreamReader(f).ReadToEnd();
        }

        /// <summary>Waits until the server printed the text (or ended, or the time ran out).</summary>
        public bool WaitFor(string text, int seconds)
        {
            WaitFor(() => process.HasExited || Output.Contains(text), seconds);
            return Output.Contains(text);
        }

        /// <summary>Waits until the condition holds or the seconds have passed; whether it holds.</summary>
        public static bool WaitFor(Func<bool> condition, int seconds)
        {
            return WaitFor(condition, DateTime.Now.AddSeconds(seconds));
        }

        /// <summary>Waits until the condition holds or the time has come; whether it holds.</summary>
        public static bool WaitFor(Func<bool> condition, DateTime end)
        {
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Thread.Sleep(100);
            }
            return true;
        }

        /// <summary>Stops the server and starts it again in its folder, on its database; Output begins anew.</summary>
        public void Restart()
        {
            Stop();
            lock (output)
                output.Length = 0;
            Start();
        }

        public void Dispose()
        {
            Stop();
            Run("rm", "-rf \"" + Folder + "\"");
        }

        private void Stop()
        {
            try
            {
                if (!process.HasExited)
                {
                    process.StandardInput.WriteLine();
                    if (!process.WaitForExit(10000))
                        process.Kill();
                }
            }
            catch (InvalidOperationException) { }
        }

        private static void Run(string file, string args)
        {
            ProcessStartInfo psi = new ProcessStartInfo(file, args);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            using (Process p = Process.Start(psi))
            {
                string err = p.StandardError.ReadToEnd() + p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new InvalidOperationException(file + " " + args + ": " + err);
            }
        }
    }
}
