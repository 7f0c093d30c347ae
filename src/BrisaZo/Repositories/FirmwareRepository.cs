/*
 * Reads firmware metadata and files from embedded resources by factory device type. The JSON
 * document lists a revision for each type, and a switch maps each type to its binary, parameter
 * and signature resources.
 */
using BrisaZo.Exceptions;
using BrisaZo.Hardware;
using BrisaZo.Models;
using System.Text.Json;

namespace BrisaZo.Repositories;

public static class FirmwareRepository
{
	public static FirmwareUpdateDocument GetFirmwareUpdateDocument()
	{
		// The resource is parsed again on every call, with JSON comments skipped.
		return JsonSerializer.Deserialize<FirmwareUpdateDocument>(Properties.Resources.firmware_info,
			new JsonSerializerOptions
			{
				ReadCommentHandling = JsonCommentHandling.Skip,
			})!;
	}

	public static int GetAvailableFirmwareRevision(FactoryDeviceType factoryDeviceType)
	{
		// SingleOrDefault throws if the document lists a type twice, and a type that is not listed
		// throws the not-found exception below.
		var deviceUpdate =
			GetFirmwareUpdateDocument().Devices.SingleOrDefault(x => x.FactoryDeviceType == factoryDeviceType);

		if (deviceUpdate == null)
		{
			throw new Exception(
				string.Format(_T.NT("Firmware file for factory device type '{0}' not found"), factoryDeviceType));
		}

		return deviceUpdate.Revision;
	}

	public static FirmwareFilesCollection GetFirmwareFile(FactoryDeviceType factoryDeviceType)
	{
		// Both box versions map to the same firmware resources; any other type throws.
		return factoryDeviceType switch
		{
			FactoryDeviceType.WeAssistDashButton2T => new FirmwareFilesCollection(
				Properties.Resources.WirelessAndonBoxFirmwareBinary, Properties.Resources.WirelessAndonBoxFirmwareParams,
				Properties.Resources.WirelessAndonBoxFirmwareSignature),
			FactoryDeviceType.WeAssistDashButton5T => new FirmwareFilesCollection(Properties
				.Resources.WirelessAndonBoxFirmwareBinary, Properties.Resources.WirelessAndonBoxFirmwareParams,
				Properties.Resources.WirelessAndonBoxFirmwareSignature),
			FactoryDeviceType.WeAssistTransceiver => new FirmwareFilesCollection(
				Properties.Resources.TransceiverFirmwareBinary, Properties.Resources.TransceiverFirmwareParams,
				Properties.Resources.TransceiverFirmwareSignature),
			_ => throw new Exception(string.Format(_T.NT("Firmware file for factory device type '{0}' not found"),
				factoryDeviceType)),
		};
	}
}
