/*
 * Decides whether the running application needs a newer build and, if so, downloads, checks and
 * stages it, then hands control to a separate updater process. Update first rules out a running
 * process with a given name. It then reads the latest version from StateHolder.version and picks a
 * target version from the request-level policy, falling back to the current product's policy. Next
 * it fetches update metadata as JSON, places the updater next to root_path, and downloads the
 * zipped build, trying the internet route first when ProxySettings allows it. It compares the
 * build's hash with the metadata, writes it into app_path, clears cached files and registry
 * values, and starts the updater with paths and profile as arguments. IsInAppFolder keeps the
 * deletion of the metadata-named executable inside app_path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows;

namespace Validation
{
  public static partial class MaintenanceRunner
  {
    /// <summary>
    /// Returns true when no update is needed or once the updater has been launched. Returns false
    /// when the update is skipped or fails; an unzip error also shuts the application down.
    /// </summary>
    public static bool Update()
    {
      try
      {
        // A matching running process blocks the update. If the process list cannot be read, the
        // exception is swallowed and the update goes ahead.
        if (Process.GetProcessesByName(StringTable.Decode(1673368)).Length != 0)
          return false;
      }
      catch
      {
      }
      Downloader downloader = new Downloader();
      bool downloaded = false;
      string updaterName = StringTable.Decode(1673415);
      string exeName = new FileInfo(MemoryCleaner.AppLocation).Name;
      // For SSL products, the name of the written executable is built from the lower-cased
      // protocol instead of the current file name.
      if (StateHolder.prod.IsSSL)
        exeName = StateHolder.prod.Protocol.ToLower() + StringTable.Decode(35006);
      Version latestVersion = (Version) null;
      if (StateHolder.version == "")
        return false;
      string[] source = new string[1]
      {
        StringTable.Decode(16172)
      };
      try
      {
        // Only the first underscore-separated part is parsed, so "2.4.1_x" gives 2.4.1; an
        // unparsable part returns false.
        source = StateHolder.version.Split('_');
        if (source.Length < 1)
          return false;
        latestVersion = new Version(source[0]);
      }
      catch
      {
        return false;
      }
      if (latestVersion == (Version) null)
        return false;
      string requiredVersion = null;
      // The product's policy is consulted only when the request policy is none of the three
      // values. Default and Fixed set an explicit required version. Minimum, or an unmatched
      // product policy, returns true when the running version is at least the latest; otherwise
      // requiredVersion stays null and source[0], the latest, is fetched.
      if (RequestOptions.XorVersion == BusyScope.VersionPolicy.Default)
        requiredVersion = RequestOptions.XorVersion1;
      else if (RequestOptions.XorVersion == BusyScope.VersionPolicy.Fixed)
        requiredVersion = RequestOptions.XorVersion1;
      else if (RequestOptions.XorVersion == BusyScope.VersionPolicy.Minimum)
      {
        if (MemoryCleaner.AppVersion.CompareTo(latestVersion) >= 0)
          return true;
      }
      else if (StateHolder.products[StateHolder.productIndex].XorVersion == BusyScope.VersionPolicy.Default)
        requiredVersion = StateHolder.products[StateHolder.productIndex].XorVersion1;
      else if (StateHolder.products[StateHolder.productIndex].XorVersion == BusyScope.VersionPolicy.Fixed)
        requiredVersion = StateHolder.products[StateHolder.productIndex].XorVersion1;
      else if (StateHolder.products[StateHolder.productIndex].XorVersion == BusyScope.VersionPolicy.Minimum)
      {
        if (MemoryCleaner.AppVersion.CompareTo(latestVersion) >= 0)
          return true;
      }
      else if (MemoryCleaner.AppVersion.CompareTo(latestVersion) >= 0)
        return true;
      // An explicit required version replaces source[0] in the later URLs. Only an exact match
      // returns true, so a running 3.0 with a required 2.5 still proceeds and installs 2.5.
      if (!string.IsNullOrEmpty(requiredVersion))
      {
        Version parsedRequiredVersion = (Version) null;
        try
        {
          parsedRequiredVersion = new Version(requiredVersion);
        }
        catch
        {
          return false;
        }
        if (MemoryCleaner.AppVersion.CompareTo(parsedRequiredVersion) == 0)
          return true;
        if (parsedRequiredVersion == (Version) null)
          return false;
        source[0] = requiredVersion;
      }
      // The user is told before any download starts; the text's placeholder token becomes line
      // breaks.
      MessageBox.Show((Window) MainWindowAccess.Instance, StateHolder.Texts[719].Replace(StringTable.Decode(1358857), Environment.NewLine), StateHolder.Texts[564], MessageBoxButton.OK, MessageBoxImage.Asterisk);
      PrepareUpdater(updaterName);
      MemoryCleaner.Refresh();
      string format = "";
      // The metadata URL gets one placeholder value: a fixed string under bXDenabled, otherwise
      // the lower-cased protocol plus a suffix for SSL products, or an empty string.
      if (StateHolder.bXDenabled)
        format = string.Format(StringTable.Decode(1673438) + source[0] + StringTable.Decode(1673489), (object) StringTable.Decode(1673514));
      else
        format = string.Format(StringTable.Decode(1673438) + source[0] + StringTable.Decode(1673489), StateHolder.prod.IsSSL ? (object) (StateHolder.prod.Protocol.ToLower() + StringTable.Decode(35090)) : (object) "");
      if (!downloader.Connect(GetServerAddress(format)))
        return false;
      // The JSON is decoded into the update info; its NameExe, SizeZip and MD5Exe drive the steps
      // below.
      string json = Encoding.UTF8.GetString(downloader.SendRequest(true, format, "", ref downloaded));
      ELBERA_UPDATE_INFO updateInfo = new JavaScriptSerializer().Deserialize<ELBERA_UPDATE_INFO>(json);
      // An existing updater at root_path must be removable; otherwise the user is shown the path
      // and the update stops.
      if (System.IO.File.Exists(StateHolder.root_path + updaterName))
      {
        try
        {
          System.IO.File.Delete(StateHolder.root_path + updaterName);
        }
        catch
        {
          MessageBox.Show((Window) MainWindowAccess.Instance, StateHolder.Texts[566] + StringTable.Decode(19126) + StateHolder.root_path + updaterName, StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
          return false;
        }
      }
      // With zip or bXDenabled the updater is prepared directly at root_path; otherwise it is
      // prepared under app_path and then moved to root_path.
      if (StateHolder.bUseZip || StateHolder.bXDenabled)
        DynamicBinder.PrepareFile(StringTable.Decode(1149992) + updaterName, StateHolder.root_path + updaterName, false, false, false, false);
      else
      {
        DynamicBinder.PrepareFile(StringTable.Decode(1149992) + updaterName, StateHolder.app_path + StringTable.Decode(33990) + updaterName, false, false, false, false);
        StateHolder.Checks.FilesMove2(StateHolder.app_path + StringTable.Decode(33990) + updaterName, StateHolder.root_path + updaterName);
        StateHolder.Checks.PathExists(StateHolder.root_path + updaterName);
      }
      // The metadata-named executable is deleted only if its resolved path stays inside app_path,
      // so a name such as "..\x.exe" is left alone.
      if (IsInAppFolder(updateInfo.NameExe) && System.IO.File.Exists(StateHolder.app_path + updateInfo.NameExe))
      {
        try
        {
          System.IO.File.Delete(StateHolder.app_path + updateInfo.NameExe);
        }
        catch
        {
          MessageBox.Show((Window) MainWindowAccess.Instance, StateHolder.Texts[566] + StringTable.Decode(19126) + StateHolder.app_path + exeName, StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
          return false;
        }
      }
      ShowProgress(StateHolder.Texts[564], true, -1d);
      StateHolder.localState.IsChangedFromTestToProd = true;
      // The zip size is truncated to int when stored.
      StateHolder.localState.LocalFileSize = (int) updateInfo.SizeZip;
      byte[] data = new byte[0];
      downloaded = false;
      // The internet route requests the package through the proxy address with the session
      // reference. Outside bXDenabled it fills two placeholders: the protocol suffix, and either
      // the protocol or a fixed default.
      if (ProxySettings.bInternetUpdate)
      {
        string url = StringTable.Decode(35169) + ProxySettings.serBmeSql + StringTable.Decode(314427) + ProxySettings.SessionRef.ToString() + StringTable.Decode(1673533) + source[0] + StringTable.Decode(1673568);
        if (StateHolder.bXDenabled)
          url = string.Format(url, (object) StringTable.Decode(1673514));
        else
          url = string.Format(url, (object) (StateHolder.prod.IsSSL ? StateHolder.prod.Protocol.ToLower() + StringTable.Decode(35090) : ""), (object) (StateHolder.prod.IsSSL ? StateHolder.prod.Protocol.ToLower() : StringTable.Decode(115618)));
        data = downloader.SendRequest(false, url, "", ref downloaded);
      }
      // If the internet route was off or did not set downloaded, the package is fetched from the
      // main server with the same placeholders. The internet route is then switched off for later
      // calls even when this request throws, in which case data keeps its earlier value.
      if (!downloaded)
      {
        string url = "";
        try
        {
          string template = StringTable.Decode(1673438) + source[0] + StringTable.Decode(1673568);
          url = !StateHolder.bXDenabled ? string.Format(template, (object) (StateHolder.prod.IsSSL ? StateHolder.prod.Protocol.ToLower() + StringTable.Decode(35090) : ""), (object) (StateHolder.prod.IsSSL ? StateHolder.prod.Protocol.ToLower() : StringTable.Decode(115618))) : string.Format(template, (object) StringTable.Decode(1673514));
          data = downloader.SendRequest(true, url, "", ref downloaded);
          ProxySettings.bInternetUpdate = false;
        }
        catch
        {
          ProxySettings.bInternetUpdate = false;
        }
      }
      byte[] exeBytes = (byte[]) null;
      try
      {
        // An unreadable archive is fatal: its message is shown and the application shuts down.
        exeBytes = UnzipBytes(data);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
        Application.Current.Shutdown();
        return false;
      }
      // The hash of the unpacked bytes is compared with MD5Exe ignoring case; on a mismatch
      // nothing is written to app_path.
      if (string.Compare(GetHash(exeBytes), updateInfo.MD5Exe, true) != 0)
      {
        MessageBox.Show((Window) MainWindowAccess.Instance, StateHolder.Texts[79].Replace(StringTable.Decode(1324637), exeName) + Environment.NewLine + StateHolder.Texts[565], StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
        return false;
      }
      // FileMode.Create overwrites any existing file of that name.
      using (BinaryWriter binaryWriter = new BinaryWriter((Stream) System.IO.File.Open(StateHolder.app_path + exeName, FileMode.Create)))
        binaryWriter.Write(exeBytes);
      try
      {
        // Files in files_path matching two patterns are deleted one by one; each failure, and any
        // failure to list them, is ignored.
        List<string> stringList = new List<string>();
        stringList.AddRange((IEnumerable<string>) Directory.GetFiles(StateHolder.files_path, StringTable.Decode(1673593)));
        stringList.AddRange((IEnumerable<string>) Directory.GetFiles(StateHolder.files_path, StringTable.Decode(1673614)));
        foreach (string path in stringList)
        {
          try
          {
            System.IO.File.Delete(path);
          }
          catch
          {
          }
        }
      }
      catch
      {
      }
      try
      {
        // Five values under the same key are removed, each in its own try so that one failure does
        // not stop the rest; afterwards a single value is written.
        RegistryHelper.DeleteValue(StringTable.Decode(253436) + StateHolder.env_ELBERA_SYS, StringTable.Decode(1673637), false);
      }
      catch
      {
      }
      try
      {
        RegistryHelper.DeleteValue(StringTable.Decode(253436) + StateHolder.env_ELBERA_SYS, StringTable.Decode(1673668), false);
      }
      catch
      {
      }
      try
      {
        RegistryHelper.DeleteValue(StringTable.Decode(253436) + StateHolder.env_ELBERA_SYS, StringTable.Decode(1673699), false);
      }
      catch
      {
      }
      try
      {
        RegistryHelper.DeleteValue(StringTable.Decode(253436) + StateHolder.env_ELBERA_SYS, StringTable.Decode(1673730), false);
      }
      catch
      {
      }
      try
      {
        RegistryHelper.DeleteValue(StringTable.Decode(253436) + StateHolder.env_ELBERA_SYS, StringTable.Decode(1673761), false);
      }
      catch
      {
      }
      RegistryHelper.WriteValue(StringTable.Decode(253436) + StateHolder.env_ELBERA_SYS, StringTable.Decode(766042), StringTable.Decode(16195), false);
      string target = StateHolder.app_path;
      // The same string placed between app_path and updaterName above is cut from the end, one
      // character, so the folder is passed without it.
      if (target.EndsWith(StringTable.Decode(33990)))
        target = target.Substring(0, target.Length - 1);
      ProcessStartInfo startInfo = new ProcessStartInfo()
      {
        FileName = StateHolder.root_path + updaterName
      };
      // The arguments are four name-value pairs: folder, executable name, profile and user name.
      // The first three are closed by the same string; the last is not.
      startInfo.Arguments = StringTable.Decode(1673792) + target + StringTable.Decode(22459);
      startInfo.Arguments = startInfo.Arguments + StringTable.Decode(1673807) + exeName + StringTable.Decode(22459);
      startInfo.Arguments = startInfo.Arguments + StringTable.Decode(1673822) + RequestOptions.loadProfile + StringTable.Decode(22459);
      startInfo.Arguments = startInfo.Arguments + StringTable.Decode(1673833) + RequestOptions.uniqueUserName;
      // The updater is started without waiting, a report is sent and true is returned.
      Process.Start(startInfo);
      SendReport(StringTable.Decode(1673842), StringTable.Decode(1673893));
      return true;
    }

    /// <summary>
    /// Returns true only when app_path plus fileName resolves under app_path's full path. An empty
    /// app_path means the current directory, and any path error counts as outside.
    /// </summary>
    private static bool IsInAppFolder(string fileName)
    {
      try
      {
        string basePath = Path.GetFullPath(string.IsNullOrEmpty(StateHolder.app_path) ? "." : StateHolder.app_path);
        // The trailing separator stops a sibling folder such as "app2" from matching a base of
        // "app"; the prefix test ignores case.
        if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
          basePath += Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(StateHolder.app_path + fileName);
        return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
      }
      catch
      {
        return false;
      }
    }
  }
}
