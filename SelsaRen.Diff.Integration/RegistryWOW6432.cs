/*
 * Reads a registry value through Advapi32 from an explicitly chosen 32-bit or 64-bit registry view
 * and returns its data as strings. GetRegKey64 opens the key with query rights plus the view flag,
 * asks RegQueryValueEx for the data size, reads the data into unmanaged memory, and splits the
 * bytes at each zero byte. The two three-argument overloads only pick the view. The key handle and
 * the buffer are released in finally on every path.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Text;

namespace SelsaRen.Diff.Integration
{
    public static class RegHive
    {
        /// <summary>
        /// Predefined root-key handle values from the Windows API, passed as hKey to RegOpenKeyEx.
        /// </summary>
        public static UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002u);
        public static UIntPtr HKEY_CURRENT_USER = new UIntPtr(0x80000001u);
    }

    public static class RegistryWOW6432
    {
        [DllImport("Advapi32.dll")]
        private static extern uint RegOpenKeyEx(UIntPtr hKey,string lpSubKey,uint ulOptions,int samDesired,out int phkResult);

        [DllImport("Advapi32.dll")]
        private static extern uint RegCloseKey(int hKey);

        /// <summary>
        /// With the default Ansi marshalling, these imports bind to the A variants, so string data
        /// comes back as single-byte text, which the byte-to-char decoding below relies on.
        /// </summary>
        [DllImport("advapi32.dll")]
        public static extern int RegQueryValueEx(int hKey, string lpValueName, int lpReserved, ref uint lpType, IntPtr lpData, ref int lpcbData);

        public static string[] GetRegKey64(UIntPtr inHive, String inKeyName, String inPropertyName)
        {
            return GetRegKey64(inHive, inKeyName, RegSAM.WOW64_64Key, inPropertyName);
        }

        public static string[] GetRegKey32(UIntPtr inHive, String inKeyName, String inPropertyName)
        {
            // Reads through the 32-bit view, although it calls the GetRegKey64 overload.
            return GetRegKey64(inHive, inKeyName, RegSAM.WOW64_32Key, inPropertyName);
        }

        public static string[] GetRegKey64(UIntPtr inHive, String inKeyName, RegSAM in32or64key, String inPropertyName)
        {
            var  theCollection = new StringCollection();
            int hRegistryKey = 0;
            IntPtr hGlobal = IntPtr.Zero;

            try
            {
                // Any nonzero status, such as a missing key, returns null before anything is
                // allocated; hRegistryKey stays 0, so finally closes nothing.
                uint nRegistrySafeResult = RegOpenKeyEx(inHive, inKeyName, 0, (int)RegSAM.QueryValue | (int)(in32or64key), out hRegistryKey);
                if (nRegistrySafeResult != 0)
                {
                    return null;
                }

                uint lpType = 0;
                int lpcbData = 0;
                // The first call passes no buffer, so only lpcbData is filled with the byte size
                // needed; if it stays 0, the method returns null.
                RegQueryValueEx(hRegistryKey, inPropertyName, 0, ref lpType, IntPtr.Zero, ref lpcbData);
                if (lpcbData == 0)
                {
                    return null;
                }

                hGlobal = Marshal.AllocHGlobal(lpcbData);
                // The second call fills the buffer; a failure here gives an empty array, not null.
                int result = RegQueryValueEx(hRegistryKey, inPropertyName, 0, ref lpType, hGlobal, ref lpcbData);
                if (result !=0)
                {
                    return new string[0] { };
                }
                
                var data = new byte[lpcbData];
                Marshal.Copy(hGlobal, data, 0, lpcbData);
                var interValue = new StringBuilder();
                // Each zero byte ends a string and empty pieces are dropped; for example, bytes
                // a,0,b,c,0,0 give ["a","bc"]. This covers both a single string and a multi-string
                // list, and each byte maps to the char with the same code.
                for (int i = 0; i < lpcbData; i++)
                {
                    if (data[i] == 0)
                    {
                        if (interValue.Length > 0)
                        {
                            theCollection.Add(interValue.ToString());
                        }
                        interValue = new StringBuilder();
                        continue;
                    }
                    interValue.Append(Convert.ToChar(data[i]));
                }
                // Keeps a last piece that had no closing zero byte.
                if (interValue.Length > 0)
                {
                    theCollection.Add(interValue.ToString());
                }
            }
            finally
            {
                if (hGlobal != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(hGlobal);
                }
                if (hRegistryKey != 0)
                {
                    RegCloseKey(hRegistryKey);
                }
            }

            // Data made only of zero bytes arrives here with nothing collected and returns an
            // empty array.
            if (theCollection.Count == 0)
            {
                return new string[0] { };
            }
            
            var values = new string[theCollection.Count];
            theCollection.CopyTo(values, 0);
            return values;
        }
    }
}
