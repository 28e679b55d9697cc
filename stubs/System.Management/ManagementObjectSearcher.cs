// Stand-in for Windows' WMI (System.Management), which cannot be had off Windows: Mono's assembly
// throws NotImplementedException. It answers the WQL that Devices/DeviceManagment.cs sends from
// XML tables: the rows of class <Class> are the file <Class>.xml in the folder named by the
// environment variable WMI_DATA (the current folder when unset), in the format that
// DeviceManagment.LogWMIQuery writes (Root/Item/<Property>). A missing file is a class with no rows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        // SELECT * | <a>, <b> FROM <Class> [WHERE <Property> = '<value>'], the value with \\ and \'.
        private static readonly Regex QueryPattern = new Regex(
            @"^\s*SELECT\s+(?<columns>.+?)\s+FROM\s+(?<class>\w+)(\s+WHERE\s+(?<property>\w+)\s*=\s*'(?<value>(\\.|[^'\\])*)')?\s*$",
            RegexOptions.IgnoreCase);

        private readonly string _query;

        public ManagementObjectSearcher(string scope, string queryString)
        {
            _query = queryString;
        }

        public ManagementObject[] Get()
        {
            Match match = QueryPattern.Match(_query);
            if (!match.Success)
            {
                throw new ArgumentException("Unsupported query: " + _query);
            }
            string folder = Environment.GetEnvironmentVariable("WMI_DATA") ?? Environment.CurrentDirectory;
            string fileName = Path.Combine(folder, match.Groups["class"].Value + ".xml");
            if (!File.Exists(fileName))
            {
                return new ManagementObject[0];
            }
            string[] columns = match.Groups["columns"].Value.Split(',').Select(p => p.Trim()).ToArray();
            string property = match.Groups["property"].Value;
            string value = Regex.Replace(match.Groups["value"].Value, @"\\(.)", "$1");
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(fileName);
            List<ManagementObject> result = new List<ManagementObject>();
            foreach (XmlElement item in xmlDoc.SelectNodes("/Root/Item"))
            {
                PropertyData[] properties = item.ChildNodes.OfType<XmlElement>()
                    .Select(p => new PropertyData(p.Name, p.InnerText)).ToArray();
                if (property.Length > 0 && !properties.Any(p => string.Equals(p.Name, property, StringComparison.OrdinalIgnoreCase)
                    && string.Equals((string)p.Value, value, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }
                if (columns[0] != "*")
                {
                    properties = properties.Where(p => columns.Contains(p.Name, StringComparer.OrdinalIgnoreCase)).ToArray();
                }
                result.Add(new ManagementObject(properties));
            }
            return result.ToArray();
        }
    }

    public class ManagementObject
    {
        public ManagementObject(PropertyData[] properties)
        {
            Properties = properties;
        }

        public PropertyData[] Properties { get; private set; }

        /// <summary>
        /// The value of the named property, or null when the row does not have it.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                PropertyData property = Properties.FirstOrDefault(p => string.Equals(p.Name, propertyName, StringComparison.OrdinalIgnoreCase));
                return property == null ? null : property.Value;
            }
        }
    }

    public class PropertyData
    {
        public PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; private set; }
    }
}
