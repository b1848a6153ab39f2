// Stand-in for Microsoft.AppCenter (AppCenter.Start): records which services were started; sends nothing.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static IReadOnlyList<Type> StartedServices { get; private set; } = new List<Type>();

        public static void Start(string appSecret, params Type[] services)
        {
            StartedServices = new List<Type>(services ?? new Type[0]);
        }
    }
}
