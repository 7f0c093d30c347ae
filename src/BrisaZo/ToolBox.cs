/*
 * Shared helpers for the forms: opening a browser, confirming that exactly one compatible device
 * is attached, fetching and judging an online update description, and reading the embedded build
 * information. On the update path, DownloadUpdateInfo or its async twin passes the capped byte
 * buffer to ParseUpdateInfo. Its version-format check lets CheckOnlineUpdate build a Version
 * without further checks. ReadReleaseVersionInfo feeds the startup release check in Program.
 */
using System.Diagnostics;
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;
using BrisaZo.Exceptions;
using BrisaZo.FTDI;
using BrisaZo.Hardware;
using BrisaZo.Models;

namespace BrisaZo;

public static class ToolBox
{
	/// <summary>
	/// Upper bound on the bytes read from an update description; anything past it is cut off rather
	/// than rejected.
	/// </summary>
	private const int _maxOnlineUpdateSize = 102400; // 100 KiB

	/// <summary>
	/// Tries to open URI with web browser.
	/// Reports failure with message box.
	/// </summary>
	/// <param name="owner"></param>
	public static void OpenBrowser(string uri, IWin32Window? owner)
	{
		var browserProc = new ProcessStartInfo(uri)
		{
			UseShellExecute = true,
		};
		// Any exception from starting the process becomes a warning box naming the URI, so callers
		// never see it thrown.
		try
		{
			Process.Start(browserProc);
		}
		catch /* any exception */
		{
			MessageBox.Show(owner, string.Format(Properties.Resources.ToolBox_BrowserFailed, uri),
				Properties.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}

	/// <summary>
	/// Checks that only one device is connected and that it has acceptable factory device type.
	/// If serial number is different, warns user about too.
	/// </summary>
	/// <param name="validFactoryDeviceTypes"></param>
	/// <param name="owner"></param>
	/// <exception cref="UsbException"></exception>
	public static BrisaZoDeviceInfo? CheckConnectedDeviceAction(string? expectedSerialNumber, string? expectedRadioMacId, string actionQuestion,
		bool askIfSameDevice,
		FactoryDeviceType[] validFactoryDeviceTypes, IWin32Window? owner)
	{
		var infos = BrisaZoDevice.GetDeviceInfoList(withRetry: true);
		// The count check runs before filtering, so a second device of any type blocks the action
		// even if only one of them is compatible.
		if (infos.Count > 1)
		{
			MessageBox.Show(owner, Properties.Resources.ToolBox_CheckConnectedDeviceAction_MoreThanOneDevice,
				Properties.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return null;
		}

		// At most one entry can remain after this, which is why Single below never sees more than
		// one.
		infos = infos.Where(x => validFactoryDeviceTypes.Contains(x.FactoryDeviceType)).ToList();

		if (infos.Count == 0)
		{
			MessageBox.Show(owner, string.Format(Properties.Resources.ToolBox_CheckConnectedDeviceAction_NoCompatibleDevice, GetValidDeviceTypesString(validFactoryDeviceTypes)),
				Properties.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return null;
		}

		var info = infos.Single();

		// A differing serial number, including a null expected one, always asks for confirmation.
		// The prompt shows the expected and actual radio MAC IDs before the action question, No is
		// the default, and askIfSameDevice plays no part on this path.
		if (info.SerialNumber != expectedSerialNumber)
		{
			// Connected device serial number is not same as stored in config
			if (MessageBox.Show(owner,
				    string.Format(Properties.Resources.ToolBox_RadioMacIdDifferent, expectedRadioMacId, info.RadioMacId) +
				    Environment.NewLine + Environment.NewLine +
				    actionQuestion,
				    Properties.Resources.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
				    MessageBoxDefaultButton.Button2) != DialogResult.Yes)
			{
				return null;
			}

			return info;
		}

		if (askIfSameDevice)
		{
			if (MessageBox.Show(owner, actionQuestion,
				    Properties.Resources.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
				    MessageBoxDefaultButton.Button2) != DialogResult.Yes)
			{
				return null;
			}
		}

		return info;
	}

	/// <summary>
	/// Picks the wording for the allowed types: either box version plus the transceiver gives the
	/// combined text. An array holding none of the three types, such as an empty one, throws.
	/// </summary>
	private static string GetValidDeviceTypesString(FactoryDeviceType[] validDeviceTypes)
	{
		bool andonBox = validDeviceTypes.Contains(FactoryDeviceType.WeAssistDashButton2T) ||
		                validDeviceTypes.Contains(FactoryDeviceType.WeAssistDashButton5T);
		bool transceiver = validDeviceTypes.Contains(FactoryDeviceType.WeAssistTransceiver);

		if (transceiver && andonBox)
		{
			return Properties.Resources.BrisaZoBoxOrTransceiver;
		}

		if (transceiver)
		{
			return Properties.Resources.Transceiver;
		}

		if (andonBox)
		{
			return Properties.Resources.BrisaZoBox;
		}

		throw new ArgumentException(_T.NT("No valid device types combination"));
	}

	/// <summary>
	/// Downloads firmware info file.
	/// </summary>
	/// <param name="url"></param>
	/// <returns></returns>
	/// <exception cref="HttpRequestException">Timeout exceeded/Host name not resolved/...</exception>
	public static async Task<UpdateInfo> DownloadUpdateInfoAsync(string url)
	{
		using var client = new HttpClient();
		using var stream = await client.GetStreamAsync(url);

		// The loop fills the buffer until the stream ends or all 100 KiB are used. Take then trims
		// the unused tail, so a 300-byte reply becomes a 300-byte array.
		var buffer = new byte[_maxOnlineUpdateSize];

		int read = 0, chunk;
		while (read < buffer.Length && (chunk = await stream.ReadAsync(buffer, read, buffer.Length - read)) > 0)
		{
			read += chunk;
		}
		buffer = buffer.Take(read).ToArray();

		return ParseUpdateInfo(buffer);
	}

	/// <summary>
	/// Blocking variant with a 5-second timeout; because of .Result, failures from GetStreamAsync
	/// surface wrapped in an AggregateException.
	/// </summary>
	public static UpdateInfo DownloadUpdateInfo(string url)
	{
		using var client = new HttpClient();
		client.Timeout = TimeSpan.FromMilliseconds(5000);
		using var stream = client.GetStreamAsync(url).Result;

		var buffer = new byte[_maxOnlineUpdateSize];

		int read = 0, chunk;
		while (read < buffer.Length && (chunk = stream.Read(buffer, read, buffer.Length - read)) > 0)
		{
			read += chunk;
		}
		buffer = buffer.Take(read).ToArray();

		return ParseUpdateInfo(buffer);
	}

	private static UpdateInfo ParseUpdateInfo(byte[] buffer)
	{
		var updateInfo = JsonSerializer.Deserialize<UpdateInfo>(buffer, new JsonSerializerOptions
		{
			ReadCommentHandling = JsonCommentHandling.Skip,
		})!;

		if (!Regex.IsMatch(updateInfo.CurrentVersion, _T.C(@"^([0-9]+\.){3}[0-9]+$")))
		{
			throw new FormatException(_T.NT("Invalid format of version"));
		}

		return updateInfo;
	}

	/// <summary>
	/// Evaluates up-to-date-ness. Warns/offers action.
	/// </summary>
	public static void CheckOnlineUpdate(UpdateInfo updateInfo, string productWebsiteUri, bool showNoUpdateMessage,
		bool skipIfDebug, IWin32Window owner)
	{
#if DEBUG
		if (skipIfDebug)
			return;
#endif
		var ourVersion = Assembly.GetExecutingAssembly().GetName().Version!;
		var newVersion = new Version(updateInfo.CurrentVersion);

		if (ourVersion < newVersion)
		{
			// New version available
			if (MessageBox.Show(owner, string.Format(Properties.Resources.ToolBox_CheckOnlineUpdate_NewVersionAvailable, productWebsiteUri, ourVersion, newVersion),
				    Properties.Resources.MessageBoxTitle,
				    MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) ==
			    DialogResult.Yes)
			{
				OpenBrowser(productWebsiteUri, owner);
			}

			return;
		}

		// If no new version, inform user.
		if (!showNoUpdateMessage)
		{
			return;
		}

		MessageBox.Show(owner, Properties.Resources.ToolBox_CheckOnlineUpdate_NoUpdateAvailable,
			Properties.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
	}

	public static void ShowUsbCommunicationException(this FtdiException ex, IWin32Window? owner)
	{
		MessageBox.Show(owner, string.Format(Properties.Resources.ToolBox_ShowUsbCommunicationException_Failed, Application.ProductName, ex.Message),
			Properties.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
	}

	/// <summary>
	/// Returns null if no information about release is available.
	/// </summary>
	/// <returns></returns>
	public static ReleaseVersionInfo? ReadReleaseVersionInfo()
	{
		// The embedded release_info text is scanned line by line. A Build time line is mandatory,
		// and a Branch line such as refs/heads/release/1.4.0-rtm sets branch version 1.4.0 and
		// type RTM. Later matching lines overwrite earlier ones.
		using var reader = new StringReader(Properties.Resources.release_info);

		DateTime? time = null;
		string? line;

		// To prevent RTM/beta/other builds detection without release information.
		ReleaseType type = ReleaseType.DevSnapshot;
		string branchVersion = string.Empty;

		while ((line = reader.ReadLine()) != null)
		{
			const string timePrefix = "Build time: ";
			const string branchPrefix = "Branch: ";

			if (line.StartsWith(timePrefix))
			{
				// An unparsable time is ignored, which leaves time null and makes the whole result
				// null unless another Build time line parses.
				if (DateTimeOffset.TryParse(line[timePrefix.Length..].Trim(), out var timestamp))
				{
					time = timestamp.ToLocalTime().DateTime;
				}
			}
			else if (line.StartsWith(branchPrefix))
			{
				var branchMatch =
					Regex.Match(line[branchPrefix.Length..].Trim(),
						_T.C(@"^refs\/heads\/release\/([0-9]+\.[0-9]+\.[0-9]+)-(rtm|beta)$"));
				if (branchMatch.Success)
				{
					branchVersion = branchMatch.Groups[1].Value;
					string suffix = branchMatch.Groups[2].Value;

					if (suffix == _T.C("rtm"))
					{
						type = ReleaseType.RTM;
					}
					else if (suffix == _T.C("beta"))
					{
						type = ReleaseType.Beta;
					}
				}
			}
		}

		// Without a build time no info object is returned, and Program treats that null as a dev
		// snapshot.
		if (!time.HasValue)
		{
			return null;
		}

		// Detect if version matches released branch version.
		var version = Assembly.GetExecutingAssembly().GetName().Version!.ToString();
		if (branchVersion == string.Empty || !version.StartsWith(branchVersion + _T.C(".")))
		{
			type = ReleaseType.DevSnapshot;
		}

		return new ReleaseVersionInfo
		{
			Version = version,
			BuildTime = time.Value,
			ReleaseType = type,
			ReleaseBranchVersion = branchVersion
		};
	}
}
