// Stand-in for ServiceStack.Client's ToUrl and ServiceStack's ExpandTypeName: builds a request DTO's URL from its
// [Route] attributes (path variables filled from its properties; for GET and DELETE the other properties as query
// string) and gives readable type names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

namespace ServiceStack
{
    public static class UrlExtensions
    {
        /// <summary>
        /// The URL of the route whose verbs contain httpMethod, else of the first route. The result is relative to
        /// the service's base address, or absolute when the route names a full URL.
        /// </summary>
        public static string ToUrl(this IReturn requestDto, string httpMethod)
        {
            var routes = requestDto.GetType().GetCustomAttributes<RouteAttribute>(true).ToList();
            if (routes.Count == 0)
                throw new InvalidOperationException($"{requestDto.GetType().Name} has no [Route]");

            var verb = (httpMethod ?? "GET").ToUpperInvariant();
            var route = routes.FirstOrDefault(r => (r.Verbs ?? "").ToUpperInvariant().Split(',', ' ', ';').Contains(verb)) ?? routes[0];

            var properties = requestDto.GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .ToList();

            var used = new HashSet<PropertyInfo>();
            var path = new StringBuilder();
            var template = route.Path.Trim();
            int pos = 0;
            while (pos < template.Length)
            {
                int open = template.IndexOf('{', pos);
                int close = open < 0 ? -1 : template.IndexOf('}', open);
                if (close < 0)
                {
                    path.Append(template, pos, template.Length - pos);
                    break;
                }
                path.Append(template, pos, open - pos);
                var name = template.Substring(open + 1, close - open - 1);
                var property = properties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
                if (property != null)
                {
                    used.Add(property);
                    path.Append(Uri.EscapeDataString(Format(property.GetValue(requestDto)) ?? ""));
                }
                pos = close + 1;
            }

            if (verb == "GET" || verb == "DELETE")
            {
                var query = properties
                    .Where(p => !used.Contains(p))
                    .Select(p => (name: p.GetCustomAttribute<DataMemberAttribute>()?.Name ?? p.Name, value: Format(p.GetValue(requestDto))))
                    .Where(x => x.value != null)
                    .Select(x => Uri.EscapeDataString(x.name) + "=" + Uri.EscapeDataString(x.value))
                    .ToList();
                if (query.Count > 0)
                    path.Append(path.ToString().Contains("?") ? "&" : "?").Append(string.Join("&", query));
            }

            return path.ToString();
        }

        static string Format(object value)
        {
            switch (value)
            {
                case null: return null;
                case string s: return s;
                case bool b: return b ? "true" : "false";
                case Enum e: return e.ToString();
                case DateTime d: return d.ToString("o", CultureInfo.InvariantCulture);
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }

        /// <summary>
        /// A readable type name, generic arguments written out, e.g. "List&lt;MRProdukt&gt;".
        /// </summary>
        public static string ExpandTypeName(this Type type)
        {
            if (!type.IsGenericType)
                return type.Name;

            var name = type.Name.Substring(0, type.Name.IndexOf('`'));
            return name + "<" + string.Join(",", type.GetGenericArguments().Select(ExpandTypeName)) + ">";
        }
    }
}
