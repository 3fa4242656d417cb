/*
 * Sets a resource manager on EvletixResource and prints one string that has an entry and one that
 * may not. It then prints the version, a formatted word list and a baud rate, and lists every
 * serial port twice: first as name and value pairs from the dictionary, then as names with their
 * parsed port numbers.
 */
using System;
using System.Resources;
using Lormerio.Common;

namespace Example
{
    /// <summary> Calls each job of Lormerio.Common once, as a caller would.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            EvletixResource.ResourceManager = new ResourceManager("Example.Strings", typeof(Program).Assembly);
            Console.WriteLine(EvletixResource.GetString("Main", "Welcome"));
            // ResourceTests expects a key with no entry to come back as the key text itself, so
            // this line prints a word and does not throw.
            Console.WriteLine(EvletixResource.GetString("Main", "NotThere"));

            Console.WriteLine("Version: " + EvletixCommon.GetVersion());
            Console.WriteLine(EvletixCommon.FormatStr("one two three four five six seven eight nine ten eleven twelve"));
            Console.WriteLine("Baud rate: " + EvletixCommon.BaudRateToString(BaudRate._115200));

            foreach (var port in EvletixCommon.GetComDictionary())
                Console.WriteLine(port.Key + " = " + port.Value);
            string[] names = EvletixCommon.GetComNames();
            if (names.Length == 0)
                Console.WriteLine("No serial ports found.");
            foreach (string name in names)
                Console.WriteLine(name + " is port " + EvletixCommon.ComPortStringToInt(name));
        }
    }
}
