using System;
using Microsoft.Win32;

namespace AntiSpy.Classes
{
    /// <summary>
    /// Reads and writes values in the 64-bit registry view, so a 32-bit process still reaches the
    /// native keys instead of the WOW6432Node copies.
    /// </summary>
    internal class RegistryHelper
    {
        /// <summary>
        /// return the value of a int or boolean registry key.
        /// </summary>
        /// <param name="registryPath"></param>
        /// <param name="bDefaultValue"></param>
        /// <param name="bIsHkcu"></param>
        /// <returns>
        /// True - value (1) is true
        /// False - value (0) is false
        /// Default - either the registry path is not there or was never set
        /// -1 - exception 
        /// </returns>
        public static int GetBoolValue(string registryPath, string sValueName, bool bDefaultValue, bool bIsHkcu)
        {
            try
            {
                using (RegistryKey registryBaseKey = RegistryKey.OpenBaseKey(bIsHkcu ? RegistryHive.CurrentUser : RegistryHive.LocalMachine, RegistryView.Registry64))
                using (RegistryKey registrySoftwareKey = registryBaseKey.OpenSubKey(registryPath))
                {
                    // A missing key counts as never set and returns the default as 1 or 0.
                    if (registrySoftwareKey == null)
                        return bDefaultValue ? 1 : 0;

                    var regObject = registrySoftwareKey.GetValue(sValueName, bDefaultValue ? 1 : 0);
                    // DWORD values come back as int and are returned as stored, so a value like 2
                    // passes through unchanged.
                    if (regObject is int)
                        return (int)regObject;
                    else
                    {
                        var str = regObject as string;
                        // String values: only "false", in any case, maps to 0; every other string,
                        // including empty, maps to 1.
                        if (str != null)
                            return str.ToLower().Equals("false") ? 0 : 1;
                        else
                            return bDefaultValue ? 1 : 0;
                    }
                }
            }
            catch
            {
                // Any failure, such as denied access, returns -1, which callers must tell apart
                // from 0.
                return -1;
            }
        }

        /// <summary>
        /// return whether the registry key exists.
        /// </summary>
        /// <param name="registryPath"></param>
        /// <param name="bIsHkcu"></param>
        /// <returns>
        /// True - the key is there
        /// False - the key is not there or could not be opened
        /// </returns>
        public static bool KeyExists(string registryPath, bool bIsHkcu)
        {
            try
            {
                using (RegistryKey registryBaseKey = RegistryKey.OpenBaseKey(bIsHkcu ? RegistryHive.CurrentUser : RegistryHive.LocalMachine, RegistryView.Registry64))
                using (RegistryKey registrySoftwareKey = registryBaseKey.OpenSubKey(registryPath))
                {
                    return registrySoftwareKey != null;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// return the value of a deny/allow registry key.
        /// </summary>
        /// <param name="registryPath"></param>
        /// <param name="bDefaultValue"></param>
        /// <param name="bIsHkcu"></param>
        /// <returns>
        /// Allow (true) is set as the value
        /// Deny (false) is set as the value
        /// </returns>
        public static string GetDenyAllowValue(string registryPath, string sValueName, bool bDefaultValue, bool bIsHkcu)
        {
            try
            {
                using (RegistryKey registryBaseKey = RegistryKey.OpenBaseKey(bIsHkcu ? RegistryHive.CurrentUser : RegistryHive.LocalMachine, RegistryView.Registry64))
                using (RegistryKey registrySoftwareKey = registryBaseKey.OpenSubKey(registryPath))
                {
                    var sDefault = bDefaultValue ? "Allow" : "Deny";
                    if (registrySoftwareKey == null)
                        return sDefault;

                    // A value stored as a non-string type also falls back to the default.
                    var sValue = registrySoftwareKey.GetValue(sValueName, sDefault) as string;
                    if (sValue != null)
                        return sValue;
                    else
                        return sDefault;
                }
            }
            catch
            {
                // Null signals a read failure, distinct from both "Allow" and "Deny".
                return null;
            }
        }

        /// <summary>
        /// Changes the value of a exiting registry key
        /// </summary>
        /// <param name="registryPath"></param>
        /// <param name="nValue"></param>
        /// <param name="bIsHkcu"></param>
        public static void SetBoolValue(string registryPath, string sValueName, int nValue, bool bIsHkcu)
        {
            // CreateSubKey opens or creates the path with write access; on HKLM this needs
            // elevation and otherwise throws, outside the try below.
            using (RegistryKey registryBaseKey = RegistryKey.OpenBaseKey(bIsHkcu ? RegistryHive.CurrentUser : RegistryHive.LocalMachine, RegistryView.Registry64))
            using (RegistryKey registrySoftwareKey = registryBaseKey.CreateSubKey(registryPath))
            {
                if (registrySoftwareKey != null)
                {
                    try
                    {
                        // Written as a DWORD because the argument is an int.
                        registrySoftwareKey.SetValue(sValueName, nValue);
                    }
                    catch (Exception) { }
                }
            }
        }


        /// <summary>
        /// Changes the value of a exiting registry key
        /// </summary>
        /// <param name="registryPath"></param>
        /// <param name="bValue"></param>
        /// <param name="bIsHkcu"></param>
        public static void SetDenyAllowValue(string registryPath, string sValueName, bool bValue, bool bIsHkcu)
        {
            var sValue = bValue ? "Allow" : "Deny";
            using (RegistryKey registryBaseKey = RegistryKey.OpenBaseKey(bIsHkcu ? RegistryHive.CurrentUser : RegistryHive.LocalMachine, RegistryView.Registry64))
            using (RegistryKey registrySoftwareKey = registryBaseKey.CreateSubKey(registryPath))
            {
                if (registrySoftwareKey != null)
                {
                    try
                    {
                        registrySoftwareKey.SetValue(sValueName, sValue);
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Define the live values
        /// </summary>
        /// <param name="registryPath"></param>
        /// <param name="sValueName"></param>
        /// <param name="sValue"></param>
        public static void SetGUID_Value(string registryPath, string sValueName, string sValue)
        {
            // Opened writable without creating it, so a missing key is silently skipped.
            using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(registryPath, true))
            {
                if (registryKey != null)
                {
                    registryKey.SetValue(sValueName, sValue);
                }
            }
        }

        /// <summary>
        /// Create the live values
        /// </summary>
        /// <param name="registryPath"></param>
        /// <param name="sValueName"></param>
        /// <param name="bValue"></param>
        public static void CreateFirstStartValue(string registryPath, string sValueName, bool bValue)
        {
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(registryPath))
            {
                if (registryKey != null)
                {
                    // Stored as a DWORD, 1 or 0, so GetBoolValue reads it back as an int.
                    registryKey.SetValue(sValueName, Convert.ToInt32(bValue));
                }
            }
        }
    }
}
