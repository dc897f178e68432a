// Stand-in for Unity's UnityEngine (the engine is not rebuilt here): only the members the project calls.
using System;

namespace UnityEngine
{
    public class MonoBehaviour
    {
    }

    public class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
