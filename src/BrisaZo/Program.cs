/*
 * Starts the application: it sets the culture from the user's language settings, then asks the
 * user to confirm a dev, beta or mislabelled build and an unsupported system. After that it either
 * sends a firmware-update abort to the single connected device, when started with /cancelfwupdate,
 * or opens the main form. Every prompt defaults to Cancel, and declining any of them ends the
 * process before the form is created.
 */
using System.Globalization;
using System.Runtime.InteropServices;
using BrisaZo.FTDI;

namespace BrisaZo;

static class Program
{
	/// <summary>
	///  The main entry point for the application.
	/// </summary>
	[STAThread]
	public static void Main(string[] args)
	{
		// .NET Framework processes are DPI-unaware unless their manifest says otherwise, which is the
		// mode this program asks for.
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);

		// The culture is applied before any message box is shown, so the resource strings below
		// appear in the user's language. The default-thread properties cover threads started
		// later, and the current ones cover this thread.
		var cultureInfo = CultureInfo.CreateSpecificCulture(Localization.GetUserLanguageInfo().Locale);
		CultureInfo.DefaultThreadCurrentCulture = cultureInfo;
		CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
		CultureInfo.CurrentCulture = cultureInfo;
		CultureInfo.CurrentUICulture = cultureInfo;

		if (!ValidateReleaseInfo())
		{
			return;
		}

		// Any Windows system that reports version 10.0 passes. Anything else gets an OK/Cancel
		// error prompt, where only OK continues.
		if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ||
			Environment.OSVersion.Version.Major != 10 ||
			Environment.OSVersion.Version.Minor != 0)
		{
			if (MessageBox.Show(owner: null, text: Properties.Resources.Program_Main_OsNotSupported,
				caption: Properties.Resources.MessageBoxTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Error,
				MessageBoxDefaultButton.Button2) != DialogResult.OK)
			{
				return;
			}
		}

		// The switch is handled only after both checks pass, and with it the main form is never
		// shown.
		if (args.Contains(_T.C("/cancelfwupdate")))
		{
			CancelFwUpdate();
			return;
		}

		Application.Run(new MainForm());
	}

	private static bool ValidateReleaseInfo()
	{
		var releaseVersionInfo = ToolBox.ReadReleaseVersionInfo();

		if (!string.IsNullOrEmpty(releaseVersionInfo?.ReleaseBranchVersion) && !releaseVersionInfo.Version.StartsWith(releaseVersionInfo.ReleaseBranchVersion + _T.C(".")))
		{
			return MessageBox.Show(owner: null, text: string.Format(Properties.Resources.Program_VersionWarning_InvalidVersionInfo, Application.ProductName, releaseVersionInfo.ReleaseBranchVersion, releaseVersionInfo.Version),
				caption: Properties.Resources.MessageBoxTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning,
				MessageBoxDefaultButton.Button2) == DialogResult.OK;
		}

		if (releaseVersionInfo == null || releaseVersionInfo.ReleaseType == Models.ReleaseType.DevSnapshot)
		{
			return MessageBox.Show(owner: null, text: string.Format(Properties.Resources.Program_VersionWarning_DevSnapshot, Application.ProductName),
				caption: Properties.Resources.MessageBoxTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning,
				MessageBoxDefaultButton.Button2) == DialogResult.OK;
		}

		if (releaseVersionInfo.ReleaseType == Models.ReleaseType.RTM)
		{
			// OK
			return true;
		}

		if (releaseVersionInfo.ReleaseType == Models.ReleaseType.Beta)
		{
			return MessageBox.Show(owner: null, text: string.Format(Properties.Resources.Program_VersionWarning_Beta, Application.ProductName),
				caption: Properties.Resources.MessageBoxTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning,
				MessageBoxDefaultButton.Button2) == DialogResult.OK;
		}

		// Unknown release type
		return false;
	}

	private static void CancelFwUpdate()
	{
		var deviceInfos = Device.GetDeviceInfoList(withRetry: true);
		// Both zero devices and several devices end here, because the abort is only sent to one
		// unambiguous unit.
		if (deviceInfos.Count != 1)
		{
			MessageBox.Show(owner: null, text: string.Format(Properties.Resources.Program_CancelFwUpdate_TooManyDevices, deviceInfos.Count),
				caption: Properties.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return;
		}

		var messageDevice = Device.Open(deviceInfos.Single().SerialNumber, new DeviceOptions());

		Firmware.YModem.SendGracefulAbort(messageDevice);

		messageDevice.Close();
	}
}
