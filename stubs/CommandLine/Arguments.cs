// Stand-in for CommandLine.Utility.Arguments, the command-line parser dXBMC was written against:
// only the constructor and the indexer that Form1 calls.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace CommandLine.Utility
{
    public class Arguments
    {
        private Dictionary<String, String> options = new Dictionary<String, String>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// reads -name, --name or /name, its value after = or : or as the next argument
        /// </summary>
        /// <param name="args">
        /// the command line, the program's own path first
        /// </param>
        public Arguments(String[] args)
        {
            Regex option = new Regex(@"^(--|-|/)(\w+)([=:](.*))?$", RegexOptions.Singleline);
            String waiting = null;
            for (int i = 1; i < args.Length; i++)
            {
                Match m = option.Match(args[i]);
                if (m.Success)
                {
                    waiting = m.Groups[3].Success ? null : m.Groups[2].Value;
                    options[m.Groups[2].Value] = m.Groups[3].Success ? m.Groups[4].Value : "true";
                }
                else if (waiting != null)
                {
                    options[waiting] = args[i];
                    waiting = null;
                }
            }
        }

        /// <summary>
        /// value of an option, null when it is not given
        /// </summary>
        public String this[String name]
        {
            get
            {
                String value;
                options.TryGetValue(name, out value);
                return value;
            }
        }
    }
}
