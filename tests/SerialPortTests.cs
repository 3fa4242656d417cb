/*
 * Writes two device entries under the SERIALCOMM key of LocalMachine and checks the three port
 * helpers against them. The dictionary maps port name to device value, and the other two helpers
 * list value names and port names. The test also checks that the helpers leave no key open, and
 * that each helper returns an empty result once the key is deleted.
 */
using Lormerio.Common;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class SerialPortTests
    {
        private const string SerialComm = @"HARDWARE\DEVICEMAP\SERIALCOMM";

        [Fact]
        public void ListsThePortsTheDriverWrote()
        {
            // The using block closes the test's own handle, so it is not counted in openBefore.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SerialComm))
            {
                key.SetValue(@"\Device\Serial0", "COM1");
                key.SetValue(@"\Device\USBSER000", "COM7");
            }
            // Mono keeps each open key in KeyHandler.key_to_handler until it is closed.
            var openKeys = (System.Collections.Hashtable)typeof(Registry).Assembly.GetType("Microsoft.Win32.KeyHandler")
                .GetField("key_to_handler", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
            int openBefore = openKeys.Count;
            try
            {
                var ports = EvletixCommon.GetComDictionary();
                // Keys are port names and values are device paths, expected in the order COM1 then
                // COM7.
                Assert.Equal(new[] { "COM1", "COM7" }, ports.Keys);
                Assert.Equal(@"\Device\USBSER000", ports["COM7"]);
                string[] valueNames = EvletixCommon.GetComValueNames();
                // Sorting first means the assert does not depend on the order the registry
                // returns.
                System.Array.Sort(valueNames);
                Assert.Equal(new[] { @"\Device\Serial0", @"\Device\USBSER000" }, valueNames);
                string[] names = EvletixCommon.GetComNames();
                System.Array.Sort(names);
                Assert.Equal(new[] { "COM1", "COM7" }, names);
                // An equal count shows each key the helpers opened was closed again.
                Assert.Equal(openBefore, openKeys.Count);
            }
            finally
            {
                // Deleting in finally removes the entries even when an assert fails.
                Registry.LocalMachine.DeleteSubKeyTree(SerialComm);
            }
            // With the key gone, each helper returns an empty result rather than throwing.
            Assert.Empty(EvletixCommon.GetComDictionary());
            Assert.Empty(EvletixCommon.GetComValueNames());
            Assert.Empty(EvletixCommon.GetComNames());
        }
    }
}
