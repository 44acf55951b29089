using System;
using System.Runtime.InteropServices;

/// <summary>
/// Static utility class used for managing Hardware Device information.
/// </summary>
public class AppState
{
  #region Constants

  //Static properties of the WM mobile platforms
  private const int VGA_DPI = 192;
  #endregion

  #region Types

  //Type of Windows Mobile Platforms
  public enum HandheldPlatform
  {
    Smartphone,
    PocketPc
  }

  public enum OrientationType
  {
    Portrait,
    Landscape,
    Square
  }
  #endregion

  #region Member Variables

  private static bool isVgaCheckIsValid_ = false;
  private static bool isVga_ = false;
  private static int osMajorVersion_;
  private static bool designMode_ = false;
  private static HandheldPlatform platform_;

  #endregion

  [DllImport("coredll.dll", EntryPoint = "SystemParametersInfo")]
  private static extern bool SystemParametersInfo(uint action, uint param, System.Text.StringBuilder buffer, uint winIni);

  /// <summary>
  /// Anything not running on Windows CE counts as design time; the platform is only queried on the
  /// device, so at design time Platform keeps the first enum value, Smartphone.
  /// </summary>
  static AppState()
  { 
    OperatingSystem os = System.Environment.OSVersion;
    osMajorVersion_ = os.Version.Major;

    // Determine whether running design time.
    designMode_ = System.Environment.OSVersion.Platform != PlatformID.WinCE;

    if (!IsDesignMode())
    {
      platform_ = GetHandheldPlatform();
    }
  }

  /// <summary>
  /// Determines if it is a VGA device. Determines if the height of the device's display
  /// is 192 dpi
  /// </summary>
  public static void SetScreenSize(System.Drawing.SizeF size)
  {
    // Only an exact height of 192 counts as VGA; 96 or 191.5 give false.
    isVga_ = size.Height == VGA_DPI;
    isVgaCheckIsValid_ = true;
  }

  /// <summary>
  /// Gets whether or not we are running design time (i.e. in Visual Studio)
  /// </summary>
  public static bool IsDesignMode()
  {
    return designMode_;
  }

  public static bool IsVga()
  {
    // Throws until SetScreenSize has run, except at design time, where the stored value is
    // returned as is.
    if (!isVgaCheckIsValid_ && !designMode_)
    {
      throw new Exception(
        "DeviceInfo.IsVga() check is not valid until DeviceInfo.SetDimensions() has been called!");
    }
    return isVga_;
  }



  public static bool IsPocketPc()
  {
    //Determine if a Pocket PC or Smartphone
    //OS major version greater than 4
    //Pocket PC flag
    return osMajorVersion_ >= 5 && Platform == HandheldPlatform.PocketPc;
  }

  /// <summary>
  /// The platform is only queried on the device, so at design time this is false.
  /// </summary>
  public static bool IsPhone()
  {
    return !designMode_ && platform_ == HandheldPlatform.Smartphone;
  }

  /// <summary>
  /// True when the configured database is a SQL Server one rather than the local file.
  /// </summary>
  public static bool IsSQLServerRunning()
  {
    return "sql2000".Equals(AppSettings.GetSetting(AppSettings.SETTINGNAME_DB_TYPE));
  }

  /// <summary>
  /// True when the database cannot be reached, so there is no data to show.
  /// </summary>
  public static bool CheckIfOfflineOrError()
  {
    try
    {
      System.Data.IDbConnection conn = DatabaseConnection.Instance.GetConnection();
      DatabaseConnection.OpenConnection(conn);
      DatabaseConnection.CloseConnection(conn);
      return false;
    }
    catch (Exception)
    {
      return true;
    }
  }

  public static bool IsOsVersionBelow4()
  {
    return osMajorVersion_ <= 3;
  }

  public static bool IsOsVersion4()
  {
    return osMajorVersion_ == 4;
  }

  public static OrientationType GetOrientation()
  {
    //Determine the display orientation of the device
    int width = OpenNETCF.Windows.Forms.SystemInformation2.PrimaryMonitorSize.Width;

    if (width > OpenNETCF.Windows.Forms.SystemInformation2.PrimaryMonitorSize.Height)
    {
      return OrientationType.Landscape;
    }
    else if (width < OpenNETCF.Windows.Forms.SystemInformation2.PrimaryMonitorSize.Height)
    {
      return OrientationType.Portrait;
    }
    else
    {
      // Equal width and height give Square, e.g. 240x240.
      return OrientationType.Square;
    }
  }

  #region Properties

  /// <summary>
  /// Get the onboard hardware platform
  /// </summary>
  public static HandheldPlatform Platform
  {
    get { return platform_; }
  }

  #endregion

  private static HandheldPlatform GetHandheldPlatform()
  {
    const uint SPI_GETPLATFORMTYPE = 257;

    HandheldPlatform platform = HandheldPlatform.PocketPc;

    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(200);

    // The return value is ignored; a failed call or any string other than these two exact,
    // case-sensitive names leaves the PocketPc default.
    SystemParametersInfo(SPI_GETPLATFORMTYPE, 200, stringBuilder, 0);

    string str = stringBuilder.ToString();

    switch (str)
    {
      case "PocketPC":
        platform = HandheldPlatform.PocketPc;
        break;
      case "SmartPhone":
        platform = HandheldPlatform.Smartphone;
        break;
    }

    return platform;
  }
}
