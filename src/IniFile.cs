/*
 * Collects the key=value pairs under one section of an INI file into a dictionary, matching the
 * section header case-insensitively. Blank lines and lines starting with a semicolon are skipped.
 * Each header line turns collection on or off, so repeated blocks of the same section are merged.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Uninstaller.Common
{
    /// <summary>
    /// Reads the key=value pairs of an INI file's sections.
    /// </summary>
    class IniFile
    {
        private string filePath;

        public IniFile(string path)
        {
            filePath = path;
        }

        public Dictionary<string, string> EnumKeyValues(string section)
        {
            Dictionary<string, string> keyValues = new Dictionary<string, string>();

            // An empty path or a missing file gives an empty table.
            if (!File.Exists(filePath))
            {
                return keyValues;
            }

            bool inSection = false;
            foreach (string rawLine in File.ReadAllLines(filePath))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }

                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                }
                else if (inSection)
                {
                    int separator = line.IndexOf('=');
                    // Requiring separator > 0 drops lines without '=' and lines with an empty key.
                    // Only the first '=' splits, so any later '=' stays in the value.
                    if (separator > 0)
                    {
                        // A repeated key overwrites its earlier value, so the last one wins.
                        keyValues[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                    }
                }
            }

            return keyValues;
        }
    }
}
