// Stand-in for the phone's launcher (the host's part and no more): finds the activity marked
// MainLauncher = true, creates it and starts it as Android would.
using System;
using System.Linq;
using System.Reflection;
using Android.App;

internal static class Launcher
{
    private static void Main()
    {
        Type main = typeof(Launcher).Assembly.GetTypes()
            .Single(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
        ((Activity)Activator.CreateInstance(main)).Launch();
    }
}
