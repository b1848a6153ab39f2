// Stand-in for P42.Utils.ReflectionExtensions (P42.Utils package): finds a loaded assembly by name.
using System;
using System.Linq;
using System.Reflection;

namespace P42.Utils
{
    public static class ReflectionExtensions
    {
        public static Assembly GetAssemblyByName(this string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name);
        }
    }
}
