/*
 * Stand-in for the NVelocity template engine, which no package registry serves. It holds only what
 * TableOptionsForm calls: VelocityEngine.SetProperty, Init and Evaluate, and VelocityContext built
 * from a Hashtable. Evaluate writes the template with each $name, ${name} and $name.Property
 * reference filled from the context (a property is looked up by name, case ignored); a reference
 * it cannot fill stays as written, as in Velocity. Directives (#if, #set, #foreach) are not run.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace NVelocity
{
    public class VelocityContext
    {
        private readonly Hashtable values;

        public VelocityContext(Hashtable values)
        {
            this.values = values ?? new Hashtable();
        }

        internal bool TryGet(string name, out object value)
        {
            value = values[name];
            return values.ContainsKey(name);
        }
    }
}

namespace NVelocity.App
{
    public class VelocityEngine
    {
        private static readonly Regex Reference = new Regex(@"\$!?(\{)?([A-Za-z_][\w-]*)((?:\.[A-Za-z_]\w*)*)(?(1)\})");
        private readonly Hashtable properties = new Hashtable();

        public void SetProperty(string key, object value)
        {
            properties[key] = value;
        }

        public void Init()
        {
        }

        public bool Evaluate(VelocityContext context, TextWriter writer, string logTag, string template)
        {
            writer.Write(Reference.Replace(template ?? string.Empty, match => Fill(context, match)));
            return true;
        }

        private static string Fill(VelocityContext context, Match match)
        {
            object value;
            if (!context.TryGet(match.Groups[2].Value, out value))
            {
                return match.Value;
            }
            foreach (string name in match.Groups[3].Value.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
            {
                PropertyInfo property = value == null ? null : value.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null)
                {
                    return match.Value;
                }
                value = property.GetValue(value, null);
            }
            return Convert.ToString(value);
        }
    }
}
