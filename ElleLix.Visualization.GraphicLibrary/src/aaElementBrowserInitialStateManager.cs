/*
 * Keeps three pieces of element browser state (the last selected item, the last viewed page id and
 * the last selected ITVApp) as named values under one key in the current user's registry hive. The
 * instance holds no state, so every property access reads or writes the registry directly and the
 * values carry over between instances and sessions. Each getter opens the key read-only and falls
 * back to an empty string or Guid.Empty. Each setter creates the key if needed. Every accessor
 * catches any exception and logs it instead of throwing.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using Microsoft.Win32;
    using ElleLix.Diagnostics;

    /// <summary>
    /// Provides the functionality to get or set the initial state of the ElementBrowser window.
    /// </summary>
    internal class aaElementBrowserInitialStateManager : IDisposable
    {
        #region Private Static Constant Fields

        /// <summary>
        /// The path to the root of the registry settings.
        /// </summary>
        private const string RegistryElementBrowserInitialStatePath = @"Software\ElleLix\Editor";

        /// <summary>
        /// The last selected item in the browser.
        /// </summary>
        private const string RegistryElementBrowserLastSelectedItem = "LastSelectedItem";

        /// <summary>
        /// The last viewed browser page.
        /// </summary>
        private const string RegistryElementBrowserLastViwedPage = "LastSelectedPage";

        /// <summary>
        /// The last selected ITVApplication.
        /// </summary>
        private const string RegistryElementBrowserLastSelectedITVAppplication = "LastSelectedITVApp";

        #endregion       

        /// <summary>
        /// Initializes a new instance of the aaElementBrowserInitialStateManager.
        /// </summary>
        public aaElementBrowserInitialStateManager()
        {
        }

        /// <summary>
        /// Gets or sets the last selected item in the browser.
        /// </summary>
        public string LastSelectedItem
        {
            // Reads the value on each call. Nothing is cached, so a change made by another
            // instance is seen at once.
            get
            {
                RegistryKey key = null;
                try
                {
                    // OpenSubKey without a writable flag opens the key read-only and returns null
                    // when it does not exist yet, which leads to the empty string at the end of
                    // the getter.
                    key = Registry.CurrentUser.OpenSubKey(RegistryElementBrowserInitialStatePath);
                    if (key != null)
                    {
                        // The "as string" cast yields null both when the value is absent and when
                        // it is stored with a non-string registry type, and both cases become an
                        // empty string.
                        string lastSelectedObject = key.GetValue(RegistryElementBrowserLastSelectedItem) as string;
                        key.Close();
                        // Clearing the reference after Close stops the finally block from closing
                        // the key a second time.
                        key = null;
                        return (lastSelectedObject != null) ? lastSelectedObject : string.Empty;
                    }

                }
                catch (Exception exc)
                {
                    // Only the exception message is logged. The caller sees an empty string, the
                    // same result as a missing value.
                    Logger.LogError(
                                           "aaElementBrowserInitialStateManager.LastSelectedItem - Unable to get the last selected item from the registry: " +
                                           exc.Message);
                }
                finally
                {
                    // The key is still non-null here only when an exception was thrown after it
                    // was opened, so this is where that handle gets released.
                    if (key != null)
                    {
                        key.Close();
                    }
                }

                return string.Empty;
            }

            set
            {
                RegistryKey key = null;
                try
                {
                    // CreateSubKey opens the key for writing, or creates it when absent, so the
                    // first save works even when no state was stored before.
                    key = Registry.CurrentUser.CreateSubKey(RegistryElementBrowserInitialStatePath);
                    if (key != null)
                    {
                        // The string is stored as a registry string value. A null value makes
                        // SetValue throw ArgumentNullException, which the catch logs, so assigning
                        // null keeps the previous stored value.
                        key.SetValue(RegistryElementBrowserLastSelectedItem, value);
                        key.Close();
                        key = null;
                    }
                }
                catch (Exception exc)
                {
                    // A failed write is only logged. The setter never reports it to the caller.
                    Logger.LogError(
                                           "aaElementBrowserInitialStateManager.LastSelectedItem() - Unable to set the last selected item from the registry: " +
                                           exc.Message);
                }
                finally
                {
                    if (key != null)
                    {
                        key.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the last viewed browser page id.
        /// </summary>
        public Guid LastViewedPage
        {
            get
            {
                RegistryKey key = null;
                try
                {
                    key = Registry.CurrentUser.OpenSubKey(RegistryElementBrowserInitialStatePath);
                    if (key != null)
                    {
                        // The page id is stored as text rather than as a binary value, so it has
                        // to be parsed on the way back.
                        string lastViewedPage = key.GetValue(RegistryElementBrowserLastViwedPage) as string;
                        key.Close();
                        key = null;
                        // new Guid throws FormatException when the stored text is not a valid
                        // Guid. For example, a stored "abc" is caught below and the getter returns
                        // Guid.Empty.
                        return (lastViewedPage != null) ? new Guid(lastViewedPage) : Guid.Empty;

                    }
                }
                catch (Exception exc)
                {
                    // Both registry failures and a malformed stored id end here, so Guid.Empty can
                    // mean missing, unreadable or corrupt.
                    Logger.LogError(
                                           "aaElementBrowserInitialStateManager.LastViewedPage() - Unable to get the last viewed page from the registry: " +
                                           exc.Message);
                }
                finally
                {
                    if (key != null)
                    {
                        key.Close();
                    }
                }

                return Guid.Empty;
            }

            set
            {
                RegistryKey key = null;
                try
                {
                    key = Registry.CurrentUser.CreateSubKey(RegistryElementBrowserInitialStatePath);
                    if (key != null)
                    {
                        // Guid.ToString uses the default hyphenated 32-digit format, which the
                        // getter's Guid constructor parses back into the same value.
                        key.SetValue(RegistryElementBrowserLastViwedPage, value.ToString());
                        key.Close();
                        key = null;
                    }
                }
                catch (Exception exc)
                {
                    Logger.LogError(
                                           "aaElementBrowserInitialStateManager.LastViewedPage() - Unable to save the last viewed page into the registry: " +
                                           exc.Message);
                }
                finally
                {
                    if (key != null)
                    {
                        key.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the last viewed ITVApplication.
        /// </summary>
        public string LastSelectedITVApp
        {
            get
            {
                RegistryKey key = null;
                try
                {
                    // This value shares the key used by the other two properties. Each property
                    // reads and writes only its own value name.
                    key = Registry.CurrentUser.OpenSubKey(RegistryElementBrowserInitialStatePath);
                    if (key != null)
                    {
                        string lastSelectedITVApp = key.GetValue(RegistryElementBrowserLastSelectedITVAppplication) as string;
                        key.Close();
                        key = null;
                        // A missing ITVApp value gives an empty string, as LastSelectedItem does,
                        // so callers cannot tell an unset value from one saved as empty.
                        return (lastSelectedITVApp != null) ? lastSelectedITVApp : string.Empty;
                    }

                }
                catch (Exception exc)
                {
                    Logger.LogError(
                                           "aaElementBrowserInitialStateManager.LastSelectedITVApp - Unable to get the last selected ITVApp from the registry: " +
                                           exc.Message);
                }
                finally
                {
                    if (key != null)
                    {
                        key.Close();
                    }
                }

                return string.Empty;
            }

            set
            {
                RegistryKey key = null;
                try
                {
                    // CreateSubKey returns the existing key when present, so saving this value
                    // leaves the other two values under the key untouched.
                    key = Registry.CurrentUser.CreateSubKey(RegistryElementBrowserInitialStatePath);
                    if (key != null)
                    {
                        // As with LastSelectedItem, assigning null throws inside SetValue and is
                        // only logged, so the stored ITVApp stays as it was.
                        key.SetValue(RegistryElementBrowserLastSelectedITVAppplication, value);
                        key.Close();
                        key = null;
                    }
                }
                catch (Exception exc)
                {
                    Logger.LogError(
                                           "aaElementBrowserInitialStateManager.LastSelectedITVApp() - Unable to set the last selected ITVApp from the registry: " +
                                           exc.Message);
                }
                finally
                {
                    if (key != null)
                    {
                        key.Close();
                    }
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the resources held by the class instance.
        /// </summary>
        public virtual void Dispose()
        {
        }

        #endregion
    }
}
