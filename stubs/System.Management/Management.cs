// Stand-in for Windows Management Instrumentation (WMI), a service of the Windows host that
// Mono does not have. The instances of the class named after FROM in a query are read from
// <Class>.txt in the folder that the environment variable WMI_REPOSITORY names: blocks of
// Name=Value lines, separated by blank lines. A method's result stands under its name as
// comma-separated values, the return value first and then the out values.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private string Query;

        public ManagementObjectSearcher(string query)
        {
            this.Query = query;
        }

        public ManagementObjectSearcher(string scope, string query) : this(query)
        {
        }

        public ManagementObjectCollection Get()
        {
            string ClassName = Regex.Match(this.Query, @"\bFROM\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value;
            string FilePath = Path.Combine(Environment.GetEnvironmentVariable("WMI_REPOSITORY") ?? "", ClassName + ".txt");
            if (!File.Exists(FilePath))
                throw new ManagementException("Invalid class " + ClassName);

            List<ManagementObject> Objects = new List<ManagementObject>();
            ManagementObject Current = null;
            foreach (string Line in File.ReadAllLines(FilePath))
            {
                int Equal = Line.IndexOf('=');
                if (Equal < 0)
                {
                    Current = null;
                    continue;
                }
                if (Current == null)
                {
                    Current = new ManagementObject();
                    Objects.Add(Current);
                }
                Current.Properties[Line.Substring(0, Equal)] = Line.Substring(Equal + 1);
            }
            return new ManagementObjectCollection(Objects);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private List<ManagementObject> Objects;

        internal ManagementObjectCollection(List<ManagementObject> Objects)
        {
            this.Objects = Objects;
        }

        public IEnumerator GetEnumerator()
        {
            return this.Objects.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        internal Dictionary<string, string> Properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public object this[string propertyName]
        {
            get { return this.GetPropertyValue(propertyName); }
        }

        public object GetPropertyValue(string propertyName)
        {
            string Value;
            if (!this.Properties.TryGetValue(propertyName, out Value))
                throw new ManagementException("Not found " + propertyName);
            return Value;
        }

        // Writes the out values back into args, in order, and returns the return value.
        public object InvokeMethod(string methodName, object[] args)
        {
            string[] Results = ((string)this.GetPropertyValue(methodName)).Split(',');
            for (int i = 0; i < args.Length && i + 1 < Results.Length; i++)
                args[i] = Results[i + 1];
            return uint.Parse(Results[0]);
        }
    }

    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message)
        {
        }
    }
}
