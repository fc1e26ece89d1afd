using System;
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.Helper
{
    /// <summary>
    /// Reads options of the form /Name or /Name=value (a leading '-' works too); names ignore case.
    /// </summary>
    public class CommandLineParser
    {
        private readonly Dictionary<string, string> _arguments = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public CommandLineParser(string[] args)
        {
            foreach (var arg in args)
            {
                if (arg.Length < 2 || (arg[0] != '/' && arg[0] != '-'))
                    continue;

                var separator = arg.IndexOf('=');
                if (separator < 0)
                    _arguments[arg.Substring(1)] = "";
                else
                    _arguments[arg.Substring(1, separator - 1)] = arg.Substring(separator + 1);
            }
        }

        public bool HasArgument(string name)
        {
            return _arguments.ContainsKey(name);
        }

        public bool HasArgumentWithValue(string name)
        {
            return GetArgument(name) != "";
        }

        /// <summary>
        /// The text after the first '='; empty when the option is missing or has no value.
        /// </summary>
        public string GetArgument(string name)
        {
            return _arguments.TryGetValue(name, out var value) ? value : "";
        }
    }
}
