/*
 * Derives a machine number from the serial of the first disk that WMI reports, and checks
 * registration serials against it. getMachineNum hashes that serial with MD5 and reads 16 hex
 * digits of the hash as a 64-bit number. getRegisterNum turns that number into the expected
 * serial, and IsRegister compares a given string with it. LoadRegister checks the SN entry stored
 * in noteconf.txt, and SaveRegister stores a serial there only after it passes IsRegister.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Management;
using System.Security.Cryptography;

namespace AllNoteClass
{
    static public class RegisterBase
    {
        public static ulong getMachineNum()
        {
            string cpuid = GetCpuID(); //获取机器硬件序列号
            // A null serial (no disk object returned) and the "unknow" marker from a failed query
            // both fall through to 1, which IsRegister treats as unregistered.
            if (cpuid != null && cpuid!="unknow")
            {
                 string idmd5 = getMd5Hash(cpuid);
                 // Characters 5 to 20 of the 32-digit lowercase hex string give 16 hex digits,
                 // exactly 64 bits, so the conversion always fits a ulong.
                 idmd5 = idmd5.Substring(5, 16);
                 UInt64 mNum = Convert.ToUInt64(idmd5, 16);
                 return mNum;
            }
            return 1;
        }
        public static ulong getRegisterNum(UInt64 Num)
        {
            // Integer division drops the remainder; being unsigned, a Num below 11 wraps around
            // instead of going negative unless checked arithmetic is on.
            return (Num - 11) / 369503;
        }

        public static string getMd5Hash(string input)
        {
            MD5 md5Hash = MD5.Create();
            // The bytes hashed depend on the runtime's default encoding, so a non-ASCII serial can
            // hash differently under another default.
            byte[] data = md5Hash.ComputeHash(Encoding.Default.GetBytes(input));
            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();
            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }

        public static bool IsRegister(string Num)
        {
            UInt64 mnum = getMachineNum();

            if (mnum != 1)
            {
                // The expected serial is the decimal text of getRegisterNum; only an exact match
                // (Compare result 0) counts, and a null Num never matches.
                int a = string.Compare(getRegisterNum(mnum).ToString(), Num);
                if (a == 0)
                    return true;
                else
                    return false;
            }
            else
                return false;

        }
        

        public static bool LoadRegister()
        {
            ANconfig aconf = new ANconfig(AppDomain.CurrentDomain.BaseDirectory + "\\noteconf.txt");
            string SN = aconf.GetConfig("SN");
            // The value "error" is taken to mean that no SN entry is stored.
            if(SN!="error")
            {
                if (IsRegister(SN))
                    return true;
                return false;
            }
            else
                return false;
        }
    
        public static bool SaveRegister(string  Num)
        {
            // A serial is written to the config only after it matches, so an invalid one is not
            // stored.
            if (IsRegister(Num))
            {
                ANconfig aconf = new ANconfig(AppDomain.CurrentDomain.BaseDirectory + "\\noteconf.txt");
                aconf.SetConfig("SN", Num);
                return true;
            }
            return false;
        }
        

        public static string GetCpuID()
        {
            try
            {
                //获取物理磁盘序列号
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");
                string strCpuID = null;
                // Only the first returned object is read; an empty result leaves the value null.
                foreach (ManagementObject mo in searcher.Get())
                {
                    strCpuID = mo["SerialNumber"].ToString().Trim();
                    break;
                }
                return strCpuID;
            }
            catch
            {
                // Any exception, including one from a null SerialNumber property, yields "unknow".
                return "unknow";
            }
        }
    }
}
