/*
 * Converts AntivirusScanningParameters into native scan settings: integer masks of scan formats
 * and detect actions, and option blocks filled through raw pointers. Each block method writes a
 * 32-bit value at offset 0 and a byte at offset 4 of a block the caller supplies, then returns
 * that same pointer.
 */
using System;
using Enterprise.AmPDK.Interfaces;

namespace Enterprise.AmPDK.Interop
{
	internal static class ScanningParametersConverter
	{
		internal static uint GetScanFormats(AntivirusScanningParameters scanningParameters)
		{
			// Without archive scanning, only these four formats are requested.
			const uint scanFormatsExclArc = (uint)(ScanFormat.LZ | ScanFormat.HTML | ScanFormat.CAB | ScanFormat.EMAIL);

			return scanningParameters.ScanArchives
				? (uint)ScanFormat.ALL
				: scanFormatsExclArc;
		}

		internal static uint GetDetectActions(AntivirusScanningParameters scanningParameters)
		{
			switch (scanningParameters.CleaningMode)
			{
				// Both cleaning modes map to clean plus rename, and any value not listed here
				// throws.
				case CleaningMode.CleanAndRename:
				case CleaningMode.CleanAndDelete:
					return (uint)(DetectAction.DA_CLEAN | DetectAction.DA_RENAME);

				case CleaningMode.RenameIncurableObjects:
					return (uint)DetectAction.DA_RENAME;

				case CleaningMode.DetectionOnly:
					return (uint)DetectAction.DA_LOG;

				default:
					throw new ArgumentOutOfRangeException("Unexpected CleaningMode value.");
			}
		}

		internal static unsafe eka.ScanOptionBlock* GetMaxArchiveDepth(eka.ScanOptionBlock* a, AntivirusScanningParameters scanningParameters)
		{
			// The byte at offset 4 is 1 only when a depth limit is in use.
			if (scanningParameters.UseMaxDepth)
			{
				*((int*)(a)) = scanningParameters.MaxDepth;
				*((sbyte*)((long)a + 4)) = 1;
			}
			else
			{
				*((int*)(a)) = 0;
				*((sbyte*)((long)a + 4)) = 0;
			}

			return (a);
		}

		internal static unsafe eka.ScanOptionBlock* GetMaxArchiveSize(eka.ScanOptionBlock* a)
		{
			*((int*)(a)) = 0;
			*((sbyte*)((long)a + 4)) = 0;

			return (a);
		}

		internal static unsafe eka.ScanOptionBlock* GetTimeoutMs(eka.ScanOptionBlock* a, AntivirusScanningParameters scanningParameters)
		{
			// The cast drops fractional milliseconds, so 1.5 seconds becomes 1500.
			TimeSpan timeSpan = scanningParameters.TimeOut;
			*((uint*)(a)) = (uint)timeSpan.TotalMilliseconds;
			*((sbyte*)((long)a + 4)) = 1;

			return (a);
		}

		internal static unsafe eka.ScanOptionBlock* GetEmulationSettings(eka.ScanOptionBlock* a, uint emulationLevel)
		{
			// The byte is 0 only for EL_NONE.
			var isEmulation = (byte)(emulationLevel == (uint)EmulationLevel.EL_NONE ? 0 : 1);

			*((int*)(a)) = (int)emulationLevel;
			*((byte*)((long)a + 4)) = isEmulation;

			return (a);
		}

	}
}
