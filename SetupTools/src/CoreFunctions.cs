using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace SetupTools
{
    /// <summary>
    /// Static wrappers over the kernel32 profile functions. Every INI path is passed straight to
    /// Win32, and each method rethrows any exception unchanged.
    /// </summary>
    public class CoreFunctions
    {
        #region :::::::::::::::::::::::::::::::::::::::::::: DLL Related Methods ::::::::::::::::::::::::::::::::::::::::::::

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern int WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        //Declare Kernel32 functions
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileSectionNames")]
        private static extern uint GetPrivateProfileSectionNames(IntPtr lpszReturnBuffer, uint nSize, string lpFileName);

        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileSection")]
        private static extern uint GetPrivateProfileSection(string lpAppName, IntPtr lpReturnedString, uint nSize, string lpFileName);

        #endregion //DLL Related Methods

        #region :::::::::::::::::::::::::::::::::::::::: Public INI Manipulation Methods :::::::::::::::::::::::::::::::::::::::::

        /// <summary>
        /// Write INI value on ini file
        /// </summary>
        /// <param name="sSection">Section where it will be saved</param>
        /// <param name="sKey">Name under which it will save</param>
        /// <param name="sValue">Value to save</param>
        /// <param name="sPath">Ini Full Path.</param>
        /// <returns>Returns a nonzero value on success, or zero on failure</returns>
        public static Int64 IniWriteValue(string sSection, string sKey, string sValue, string sPath)
        {
            try
            {
                // The Win32 result is zero on failure. Callers must check it, because no exception
                // is raised for a failed write.
                return WritePrivateProfileString(sSection, sKey, sValue, sPath);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Read INI 'sKey' on ini file
        /// </summary>
        /// <param name="sSection">Section where the key is</param>
        /// <param name="sKey">Name of the key to read</param>
        /// <param name="sPath">Ini Full Path.</param>
        /// <param name="sDefaultValue">Value returned when the key is not found</param>
        /// <returns>The value read, or the default value</returns>
        public static string IniReadValue(string sSection, string sKey, string sPath, string sDefaultValue)
        {
            try
            {
                StringBuilder sbValue = new StringBuilder(255);
                // Values longer than 254 characters come back truncated, because the buffer also
                // holds the terminator. A missing key returns sDefaultValue.
                GetPrivateProfileString(sSection, sKey, sDefaultValue, sbValue, 255, sPath);
                return sbValue.ToString();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Delete Ini section
        /// </summary>
        /// <param name="sectionName">Section to remove</param>
        /// <param name="sPath">Ini Full Path.</param>
        /// <returns>Returns a nonzero value on success, or zero on failure</returns>
        public static Int64 IniDeleteSection(string sectionName, string sPath)
        {
            try
            {
                // A null key tells WritePrivateProfileString to remove the whole section with all
                // its keys.
                return IniWriteValue(sectionName, null, null, sPath);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Delete a key from Ini file
        /// </summary>
        /// <param name="sectionName">Section on which the key belongs,</param>
        /// <param name="sKeyName">Key to Remove</param>
        /// <param name="sPath">Ini Full Path.</param>
        /// <returns>Returns a nonzero value on success, or zero on failure</returns>
        public static Int64 IniDeleteKey(string sectionName, string sKeyName, string sPath)
        {
            // A null value tells WritePrivateProfileString to remove the key line, leaving the
            // section in place.
            try
            {
                // Set value to null
                return IniWriteValue(sectionName, sKeyName, null, sPath);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This Function gets the different section names
        /// </summary>
        /// <param name="sPath">Ini Full Path.</param>
        /// <returns>List<string> with the section names</returns>
        public static List<string> GetSectionNames(string sPath)
        {
            FileInfo ioFi = null;
            int nMaxBuffer = 0;
            uint ilBytesReturned = 0;
            string sReturn = "";
            string[] sSections = null;
            List<string> ocRetVal = null;
            IntPtr lpBuffer = IntPtr.Zero;

            try
            {
                //initialize the output list
                ocRetVal = new List<string>();

                //Get file size.
                ioFi = new FileInfo(sPath);

                //Calculate buffer size, consider the th 2147483647 size limit of GetPrivateProfileString.
                nMaxBuffer = (int)ioFi.Length < 2147483640 ? (int)ioFi.Length : 2147483640;

                // Allocate the buffer
                lpBuffer = Marshal.AllocCoTaskMem(nMaxBuffer);

                // Get the sections.
                ilBytesReturned = GetPrivateProfileSectionNames(lpBuffer, (uint)nMaxBuffer, sPath);

                // check the buffer.
                if (ilBytesReturned != 0)
                {
                    //Convert the buffer to a string.
                    sReturn = Marshal.PtrToStringAnsi(lpBuffer, (int)ilBytesReturned);

                    //split by "\0"
                    sSections = sReturn.Split(new char[] { '\0' });

                    //Add the string with length>0 (please remember that the last marker would be a empty string of length = 0).
                    foreach (string s in sSections)
                    {
                        // Empty pieces come from the trailing terminators and are not section
                        // names.
                        if (s.Length > 0) ocRetVal.Add(s);
                    }
                }
                return ocRetVal;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                //Free the unmanaged pointer
                if (lpBuffer != IntPtr.Zero) Marshal.FreeCoTaskMem(lpBuffer);
            }
        }

        /// <summary>
        /// This Function gets the key names of a section
        /// </summary>
        /// <param name="sectionName">Section name.</param>
        /// <param name="sPath">Ini Full Path.</param>
        /// <returns>List<string> with the key names</returns>
        public static List<string> GetSectionKeysNames(string sectionName, string sPath)
        {
            FileInfo ioFi;
            int nMaxBuffer;
            List<string> ocRetVal;
            uint ilBytesReturned;
            string[] saKeys;
            string sBuffer;
            IntPtr lpBuffer = IntPtr.Zero;

            try
            {
                //Get file size.
                ioFi = new System.IO.FileInfo(sPath);

                //Calculate buffer size, consider the th 2147483647 size limit of GetPrivateProfileString.
                nMaxBuffer = (int)ioFi.Length < 2147483640 ? (int)ioFi.Length : 2147483640;

                //Initialize the output
                ocRetVal = new List<string>();

                // Allocate the buffer
                lpBuffer = Marshal.AllocCoTaskMem(nMaxBuffer);

                // check the buffer.
                ilBytesReturned = GetPrivateProfileSection(sectionName, lpBuffer, (uint)nMaxBuffer, sPath);
                if (ilBytesReturned > 0)
                {
                    //Convert the buffer to a string, considering the last two positions as empty nulls.
                    sBuffer = Marshal.PtrToStringAnsi(lpBuffer, (int)ilBytesReturned - 1);

                    //Split buffer to get the keys
                    saKeys = sBuffer.Split(new char[] { '\0' });

                    //add the keys
                    foreach (string s in saKeys)
                    {
                        if (s.Length > 0) 
                            ocRetVal.Add(s.Split(new char[] { '=' })[0]);
                    }
                }

                return ocRetVal;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                //Free the unmanaged pointer
                if (lpBuffer != IntPtr.Zero) Marshal.FreeCoTaskMem(lpBuffer);
            }
        }

        #endregion //Public INI Manipulation Methods
    }
}
