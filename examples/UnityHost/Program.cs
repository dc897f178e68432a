// Does the engine's part for the VersionCheckTest script: Unity creates it, calls its private
// Start once, then Update every frame; here one frame.
using System;
using System.Reflection;

var script = new VersionCheckTest();
foreach (string name in new[] { "Start", "Update" })
{
    typeof(VersionCheckTest).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, null);
}
Console.WriteLine("isConnectionStatus: " + script.isConnectionStatus);
