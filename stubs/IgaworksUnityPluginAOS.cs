// Stand-in for the Igaworks AdBrix analytics SDK (IgaworksUnityAOS.IgaworksUnityPluginAOS): it writes
// out and keeps what it is sent; nothing leaves the machine.
using System.Collections.Generic;

namespace IgaworksUnityAOS
{
    public static class IgaworksUnityPluginAOS
    {
        public static List<string> lSent = new List<string>();

        static void Send(string what)
        {
            lSent.Add(what);
            System.Console.WriteLine("AdBrix " + what);
        }

        public static void InitPlugin() { Send("InitPlugin"); }

        public static class Common
        {
            public static void startSession() { Send("startSession"); }
            public static void endSession() { Send("endSession"); }
        }

        public static class Adbrix
        {
            public static void firstTimeExperience(string name) { Send("firstTimeExperience " + name); }
        }
    }
}
