/*
 * Sends a byte array to a device with the YModem block protocol, using only the device's Write and
 * ReadByte calls. SendFile waits for the device's C, sends a 128-byte block 0 holding the name and
 * length, waits for C again, then streams the content in 1024-byte STX blocks numbered from 1, and
 * finally sends EOT and waits for C once more. SendEndOfSession then closes the batch with an
 * all-zero block 0, so callers run SendFile and then SendEndOfSession. SendGracefulAbort cancels
 * the transfer. Each block and the EOT are resent on NAK up to ten times, and every wait gives up
 * after ten seconds.
 */
using BrisaZo.FTDI;
using System;
using System.Collections.Generic;
using System.Data.HashFunction.CRC;
using System.Data.HashFunction.Interfaces;
using System.Diagnostics;
using System.Linq;
using System.Text;
using BrisaZo.Properties;

namespace BrisaZo.Firmware
{
	public static class YModem
	{
		/// <summary>
		/// Whole window WaitForCmd keeps reading before it throws TimeoutException; single read
		/// timeouts inside this window do not end the wait.
		/// </summary>
		private static readonly TimeSpan ReadTimeout = TimeSpan.FromSeconds(10);

		/// <summary>
		/// CRC-16 with the XMODEM parameters, computed in SendBlock over the full zero-padded data
		/// area.
		/// </summary>
		private static readonly ICRC Crc16 = CRCFactory.Instance.Create(CRCConfig.XMODEM);

		private enum BlockSize
		{
			BlockSize128 = 128,
			BlockSize1024 = 1024,
		}

		public static void SendFile(IDevice device, string filename, byte[] content, string progressContentDescription, IFWUpdateProgress progress)
		{
			if (content == null)
			{
				throw new ArgumentNullException(nameof(content));
			}

			if (progress is not null)
			{ progress.ReportProgress(new FWUpdateProgressInfo() { Message = Resources.YModem_WaitForDevice, CurrentStep = 0, TotalSteps = 1 }); }

			// Wait for the Cmd.C ("C") to start the transfer
			WaitForC(device);

			// Send the filename and its length in a block 0
			if (progress is not null)
			{ progress.ReportProgress(new FWUpdateProgressInfo() { Message = string.Format(Resources.YModem_SendFileInfo, progressContentDescription), CurrentStep = 0, TotalSteps = 1 }); }

			SendHeaderBlock(device, filename, content.Length);

			// Wait for "C" before sending data
			WaitForC(device);

			// Send the file inside the 1KB blocks

			int totalNoOfBlocks = (int)Math.Ceiling((float)content.Length / (int)BlockSize.BlockSize1024);
			// Data blocks start at 1 because block 0 carries the header; SendBlock keeps only the
			// low byte, so numbers wrap after 255.
			int blockNo = 1;

			// For 3000 bytes the loop runs at offsets 0, 1024 and 2048, sending blocks 1 to 3, and
			// the last block carries 952 bytes that SendBlock pads with zeros.
			for (int offset = 0; offset < content.Length; offset += (int)BlockSize.BlockSize1024)
			{
				// TotalSteps is the block count plus one, so with 3 blocks the last data block
				// reports step 3 of 4.
				if (progress is not null)
				{ progress.ReportProgress(new FWUpdateProgressInfo() { Message = string.Format(Resources.YModem_SendFileBlock, progressContentDescription, blockNo, totalNoOfBlocks), CurrentStep = blockNo, TotalSteps = totalNoOfBlocks + 1 }); }

				byte[] block = content.Skip(offset).Take((int)BlockSize.BlockSize1024).ToArray();
				
				SendBlock(device, blockNo, block, BlockSize.BlockSize1024);
				
				blockNo++;
			}

			if (progress is not null)
			{ progress.ReportProgress(new FWUpdateProgressInfo() { Message = string.Format(Resources.YModem_CompletingFile, progressContentDescription), CurrentStep = 1, TotalSteps = 1 }); }

			// Send the graceful stop command to end the transfer
			SendEOT(device);

			// After accepting EOT the receiver asks for the next header with C, and
			// SendEndOfSession answers that request.
			WaitForC(device);
		}

		public static void SendEndOfSession(IDevice device, IFWUpdateProgress progress)
		{
			if (progress is not null)
			{ progress.ReportProgress(new FWUpdateProgressInfo() { Message = Resources.YModem_CompletingTransmission, CurrentStep = 1, TotalSteps = 1 }); }

			SendFooterBlock(device);
		}

		public static void SendGracefulAbort(IDevice device)
		{
			// Two CAN bytes are written without waiting for any reply.
			device.Write(new byte[] { (byte)YModemCommand.CAN, (byte)YModemCommand.CAN });
		}

		private static void SendHeaderBlock(IDevice device, string filename, int contentLength)
		{
			List<byte> data = new List<byte>();
			data.AddRange(Encoding.ASCII.GetBytes(filename));
			// NUL bytes end the file name and the decimal length string. If the two together
			// exceed 128 bytes, SendBlock throws ArgumentException.
			data.Add(00);
			data.AddRange(Encoding.ASCII.GetBytes(contentLength.ToString()));
			data.Add(00);

			SendBlock(device, blockNumber: 0, data: data.ToArray(), blockSize: BlockSize.BlockSize128);
		}

		private static void SendFooterBlock(IDevice device)
		{
			// An all-zero block 0 carries an empty file name, which marks the end of the batch.
			SendBlock(device, blockNumber: 0, data: new byte[128], blockSize: BlockSize.BlockSize128);
		}

		private static void SendEOT(IDevice device)
		{
			SendDataWithNakRetry(device, buffer: new byte[] { (byte)YModemCommand.EOT });
		}

		private static void SendBlock(IDevice device, int blockNumber, byte[] data, YModem.BlockSize blockSize)
		{
			var cmd = blockSize switch
			{
				YModem.BlockSize.BlockSize128 => YModemCommand.SOH,
				YModem.BlockSize.BlockSize1024 => YModemCommand.STX,
				_ => throw new ArgumentException(_T.NT("Invalid enum value"), nameof(blockSize)),
			};

			// Layout: command byte, block number, its complement, the data area, then two CRC
			// bytes. That gives 133 bytes for SOH blocks and 1029 bytes for STX blocks.
			byte[] buffer = new byte[(int)blockSize + 5];

			if (data.Length > (int)blockSize)
			{
				throw new ArgumentException(String.Format(_T.NT("Allowed data length is max. {0} bytes"), (int)blockSize), nameof(data));
			}

			buffer[0] = (byte)cmd;
			buffer[1] = (byte)blockNumber;
			// For block 1 this byte is 254, and the pair lets the receiver check the number.
			buffer[2] = (byte)(255 - blockNumber);
			data.CopyTo(buffer, 3);
			// Shorter data is padded with zeros here, so the CRC covers the same bytes that buffer
			// sends.
			byte[] dataCopied = new byte[(int)blockSize];
			data.CopyTo(dataCopied, 0);
			var crc16 = Crc16.ComputeHash(dataCopied);
			// The CRC bytes are written in the reverse order of the Hash array.
			buffer[buffer.Length - 2] = crc16.Hash[1];
			buffer[buffer.Length - 1] = crc16.Hash[0];

			SendDataWithNakRetry(device, buffer);
		}

		private static void SendDataWithNakRetry(IDevice device, byte[] buffer)
		{
			// A NAK makes the loop resend the same buffer. A timeout from WaitForAck is not
			// retried and ends the transfer with TimeoutException.
			for (int retry = 10; retry > 0; retry--)
			{
				device.Write(buffer);

				var ack = WaitForAck(device);
				if (ack == YModemCommand.ACK) { return; }
				if (ack != YModemCommand.NAK) { throw new Exception(_T.NT("Expected Y-Modem ACK or NAK")); }
			}

			throw new Exception(_T.NT("EOT was not acknowledged"));
		}

		private static YModemCommand WaitForAck(IDevice device)
		{
			return WaitForCmd(device, new[] { YModemCommand.ACK, YModemCommand.NAK });
		}

		private static void WaitForC(IDevice device)
		{
			WaitForCmd(device, new[] { YModemCommand.C });
		}

		private static YModemCommand WaitForCmd(IDevice device, YModemCommand[] expectedCommands)
		{
			var timer = Stopwatch.StartNew();

			// Bytes that are not among the expected commands are dropped and reading goes on, so
			// stray bytes before the answer are skipped.
			while (timer.Elapsed < ReadTimeout)
			{
				try
				{
					Byte rx = device.ReadByte();
					if (expectedCommands.Contains((YModemCommand)rx))
					{
						return (YModemCommand)rx;
					}
				}
				catch (TimeoutException)
				{
					// Continue waiting any other code would count to the timeout
				}
			}

			throw new TimeoutException();
		}
	}
}
