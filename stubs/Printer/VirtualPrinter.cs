// Stands in for the printer the program drives (a multi-head 3-D printer and CNC machine on a
// serial or USB link), which is not here. It receives G-code jobs and records every line it
// receives, in order, in a log file; it reports the heads named in a settings file as installed;
// and it answers each G30 probe of a job as a flat bed would: a ">TO X.. Y.. Z0" line at the X and
// Y the job last moved to.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Printer
{
    public class VirtualPrinter
    {
        /// <summary>
        /// Every G-code line received, one per line; each job is appended.
        /// </summary>
        public readonly string LogFile;

        /// <summary>
        /// The installed heads: one "T=HeadType" line per head, T being the head's tool number
        /// (11 for the first extruder), for example "11=ExtruderV4"; '#' starts a comment.
        /// </summary>
        public readonly string HeadsFile;

        public VirtualPrinter(string folder)
        {
            LogFile = Path.Combine(folder, "printer.log");
            HeadsFile = Path.Combine(folder, "heads.txt");
        }

        /// <summary>
        /// The head type name by tool number, from the heads file; without it, two extruders at
        /// T11 and T12.
        /// </summary>
        public Dictionary<int, string> InstalledHeads()
        {
            var heads = new Dictionary<int, string>();
            if (!File.Exists(HeadsFile))
            {
                heads[11] = heads[12] = "ExtruderV4";
                return heads;
            }
            foreach (string line in File.ReadAllLines(HeadsFile))
            {
                string[] pair = line.Split('#')[0].Split('=');
                int tool;
                if (pair.Length == 2 && int.TryParse(pair[0].Trim().TrimStart('T', 't'), out tool))
                    heads[tool] = pair[1].Trim();
            }
            return heads;
        }

        /// <summary>
        /// Receives a job: logs its lines and returns the answers to its probes.
        /// </summary>
        public List<string> Run(string job)
        {
            var answers = new List<string>();
            double x = 0, y = 0;
            bool relative = false;
            using (StreamWriter log = File.AppendText(LogFile))
            {
                foreach (string received in job.Split('\n'))
                {
                    string line = received.Trim();
                    if (line.Length == 0) continue;
                    log.WriteLine(line);
                    string[] words = line.Split(';')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    int g;
                    if (words.Length == 0 || words[0][0] != 'G' || !int.TryParse(words[0].Substring(1), out g)) continue;
                    if (g == 90 || g == 91) relative = g == 91;
                    else if (g == 30) answers.Add(string.Format(CultureInfo.InvariantCulture, ">TO X{0:0.###} Y{1:0.###} Z0", x, y));
                    else if (g == 0 || g == 1)
                        foreach (string word in words)
                        {
                            double value;
                            if (word.Length < 2 || !double.TryParse(word.Substring(1), NumberStyles.Float, CultureInfo.InvariantCulture, out value)) continue;
                            if (word[0] == 'X') x = relative ? x + value : value;
                            if (word[0] == 'Y') y = relative ? y + value : value;
                        }
                }
            }
            return answers;
        }
    }
}
