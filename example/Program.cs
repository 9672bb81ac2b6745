using System;
using System.Linq;
using NTFMaster.Common;
using NTFMaster.Frame;
using NTFMaster.Registers;

namespace NTFMaster.Example
{
    /// <summary>
    /// Prints the request that reads three settings from FLW_OUT_MOV_AVE; given the unit's reply
    /// in the same dashed hex, prints the registers it holds.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            byte[] req = RequestGenerator.GenerateReadFRom(NTFConstants.NTF_SLAVE_ADRESS, FRomRegisterName.FLW_OUT_MOV_AVE, 3, out ushort responseLength);
            Console.WriteLine("request: " + BitConverter.ToString(req) + " (reply of " + responseLength + " bytes expected)");
            if (args.Length == 0) return;

            try
            {
                byte[] res = args[0].Split('-').Select(h => Convert.ToByte(h, 16)).ToArray();
                foreach (Register reg in ResponseParser.ParseReadFROMsInRAM(req, res, NTFConstants.NTF_SLAVE_ADRESS))
                {
                    Console.WriteLine("address " + reg.address + ", " + reg.type.Name + ": " + reg);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.GetType().Name + ": " + ex.Message);
            }
        }
    }
}
