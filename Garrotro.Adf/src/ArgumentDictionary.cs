/*
 * Builds the program's start-up settings by layering command line switches over defaults read from
 * the "parameters" configuration section. The constructor parses at once, so an instance is either
 * fully populated or construction fails with an ArgumentException. Afterwards the indexer and
 * Count read or change the merged StringDictionary.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
namespace Garrotro.Adf
{
    /// <summary>
    /// Represents an argument dictionary for command line parameters.
    /// </summary>
    internal class ArgumentDictionary
    {
        /// <summary>
        /// Merged settings: configuration defaults first, then command line switches written over
        /// them by name.
        /// </summary>
        private StringDictionary arguments;

        /// <summary>
        /// Initializes a new instance of the <see cref="ArgumentDictionary"/> class with the specified arguments.
        /// </summary>
        /// <param name="args">The command line arguments.</param>
        public ArgumentDictionary(string[] args)
        {
            ParseArguments(args);
        }

        private void ParseArguments(string[] args)
        {
            //::-------------------------------------
            //:: Load arguments from the "parameters" configuration section
            arguments = (StringDictionary)ConfigurationManager.GetSection("parameters");
            // A missing section yields null, so an empty dictionary is used and only command line
            // switches apply.
            if (arguments == null)
            {
                arguments = new StringDictionary();
            }

            //::----------------------------------------
            //:: Load arguments from the command line (overwrite the default ones)
            for (int index = 0; index < args.Length; index++)
            {
                // Switch names are lowercased so matching ignores case; values read by
                // GetArgumentValue keep their original case.
                string name = args[index].ToLower();

                if (name[0] == '-' || name[0] == '/')
                {
                    name = args[index].ToLower().Substring(1);
                }
                else
                {
                    throw new ArgumentException("InvalidCommandLine");
                }

                //::-------------------------------------------
                //:: Determine whether an argument is expected.
                string value = null;

                // Each switch is one of three kinds: one that takes the next argument as its
                // value, a flag stored as "true", or debug. Any other name is rejected.
                switch (name)
                {
                    case "config":
                    case "user":
                    case "password":
                    case "proxy":
                    case "datasource":
                    case "database":
                    case "startupmaster":
                        // Advances index through ref, so the loop skips the value. Example:
                        // {"/user", "x", "-nosplash"} stores user = "x" and nosplash = "true".
                        value = GetArgumentValue(args, ref index);
                        break;

                    case "trusted":
                    case "nosplash":
                    case "nosingleinstance":
                    case "nopersistlayout":
                    case "noversioncheck":
                    case "norestart":
                        value = "true";
                        break;

                    // Debug also turns on three other flags, which stay on even if their own
                    // switches are absent.
                    case "debug":
                        arguments["nosingleinstance"] = "true";
                        arguments["trusted"] = "true";
                        arguments["nopersistlayout"] = "true";
                        value = "true";
                        break;

                    default:
                        throw new ArgumentException("InvalidCommandLine");
                }

                // Value is null only when a value-taking switch is the last argument, and that
                // case is rejected.
                if (value != null)
                {
                    arguments[name] = value;
                }
                else
                {
                    throw new ArgumentException("InvalidCommandLine");
                }
            }
        }

        private string GetArgumentValue(string[] args, ref int index)
        {
            if (index < args.Length - 1)
            {
                index = index + 1;
                return args[index];
            }
            return null;
        }

        public string this[string key]
        {
            get { return arguments[key]; }
            set { arguments[key] = value; }
        }

        public int Count
        {
            get
            {
                return arguments.Count;
            }
        }

    }
}
