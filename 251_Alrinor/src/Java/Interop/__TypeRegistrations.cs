/*
 * Tells the Java.Interop TypeManager how to map Java class names under four ch/alrinor/sdk
 * packages to managed type names. RegisterPackages passes the package prefixes together with one
 * lookup delegate per prefix. The first time a delegate is asked, it fills its package's table of
 * javaName:ManagedName entries. It then resolves the requested class through Lookup, which finds
 * the managed name and loads the type. Nested Java classes appear with $ on the Java side and / on
 * the managed side.
 */
using System;

namespace Java.Interop {

	internal class __TypeRegistrations {

		/// <summary>
		/// The two arrays are paired by index: the prefix at position i is resolved by the
		/// converter at position i, so a new package needs its prefix and its delegate added at the
		/// same position.
		/// </summary>
		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
					new string[]{ "ch/alrinor/sdk", "ch/alrinor/sdk/commands", "ch/alrinor/sdk/Devices", "ch/alrinor/sdk/ErrorHandling" },
					new Converter<string, Type>[]{
						new Converter<string, Type> (lookup_ch_alrinor_sdk_package),
						new Converter<string, Type> (lookup_ch_alrinor_sdk_commands_package),
						new Converter<string, Type> (lookup_ch_alrinor_sdk_Devices_package),
						new Converter<string, Type> (lookup_ch_alrinor_sdk_ErrorHandling_package),
					});
		}

		/// <summary>
		/// Returns null in two cases: the Java name has no entry in mappings, or Type.GetType
		/// cannot load the managed name found. For example, with the entry
		/// ch/alrinor/sdk/Defines:Alrinor.Disto.Defines, a request for ch/alrinor/sdk/Defines
		/// yields the name Alrinor.Disto.Defines, which Type.GetType then resolves.
		/// </summary>
		static Type Lookup (string[] mappings, string javaType)
		{
			string managedType = TypeManager.LookupTypeMapping (mappings, javaType);
			if (managedType == null)
				return null;
			return Type.GetType (managedType);
		}

		/// <summary>
		/// Filled on the first lookup in this package and reused afterwards; each entry is the Java
		/// class path, a colon, then the managed type name.
		/// </summary>
		static string[] package_ch_alrinor_sdk_mappings;
		static Type lookup_ch_alrinor_sdk_package (string klass)
		{
			// Built lazily, so no table is allocated until the runtime asks about a class in this
			// package.
			if (package_ch_alrinor_sdk_mappings == null) {
				package_ch_alrinor_sdk_mappings = new string[]{
					"ch/alrinor/sdk/BuildConfig:Alrinor.Disto.BuildConfig",
					"ch/alrinor/sdk/Defines:Alrinor.Disto.Defines",
					"ch/alrinor/sdk/AlrinorSdk:Alrinor.Disto.AlrinorSdk",
					"ch/alrinor/sdk/AlrinorSdk$InitObject:Alrinor.Disto.AlrinorSdk/InitObject",
					"ch/alrinor/sdk/Types:Alrinor.Disto.Types",
					"ch/alrinor/sdk/Types$Commands:Alrinor.Disto.Types/Commands",
					"ch/alrinor/sdk/Types$ConnectionType:Alrinor.Disto.Types/ConnectionType",
					"ch/alrinor/sdk/Types$DeviceType:Alrinor.Disto.Types/DeviceType",
				};
			}

			// The Java package ch/alrinor/sdk maps to the managed namespace Alrinor.Disto, so both
			// sides of every entry are spelled out rather than derived from each other.
			return Lookup (package_ch_alrinor_sdk_mappings, klass);
		}

		static string[] package_ch_alrinor_sdk_commands_mappings;
		static Type lookup_ch_alrinor_sdk_commands_package (string klass)
		{
			if (package_ch_alrinor_sdk_commands_mappings == null) {
				// The Java package here is lowercase "commands" while the managed namespace is
				// Alrinor.Disto.Commands. The left side must match the Java name exactly.
				package_ch_alrinor_sdk_commands_mappings = new string[]{
					"ch/alrinor/sdk/commands/BLECommand:Alrinor.Disto.Commands.BLECommand",
					"ch/alrinor/sdk/commands/Command:Alrinor.Disto.Commands.Command",
					"ch/alrinor/sdk/commands/CommandsParser:Alrinor.Disto.Commands.CommandsParser",
					"ch/alrinor/sdk/commands/DistocomCommand:Alrinor.Disto.Commands.DistocomCommand",
					"ch/alrinor/sdk/commands/Image:Alrinor.Disto.Commands.Image",
					"ch/alrinor/sdk/commands/LiveImage:Alrinor.Disto.Commands.LiveImage",
					"ch/alrinor/sdk/commands/MeasuredValue:Alrinor.Disto.Commands.MeasuredValue",
					"ch/alrinor/sdk/commands/MeasuredValueYeti:Alrinor.Disto.Commands.MeasuredValueYeti",
					"ch/alrinor/sdk/commands/MeasurementConverter:Alrinor.Disto.Commands.MeasurementConverter",
					"ch/alrinor/sdk/commands/MeasurementConverterYeti:Alrinor.Disto.Commands.MeasurementConverterYeti",
					"ch/alrinor/sdk/commands/ReceivedBleDataPacket:Alrinor.Disto.Commands.ReceivedBleDataPacket",
					"ch/alrinor/sdk/commands/ReceivedData:Alrinor.Disto.Commands.ReceivedData",
					"ch/alrinor/sdk/commands/ReceivedDataPacket:Alrinor.Disto.Commands.ReceivedDataPacket",
					"ch/alrinor/sdk/commands/ReceivedWifiDataPacket:Alrinor.Disto.Commands.ReceivedWifiDataPacket",
					"ch/alrinor/sdk/commands/ReceivedYetiDataPacket:Alrinor.Disto.Commands.ReceivedYetiDataPacket",
					"ch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiAccelerationAndRotation:Alrinor.Disto.Commands.ReceivedYetiDataPacket/YetiAccelerationAndRotation",
					"ch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiBasicMeasurements:Alrinor.Disto.Commands.ReceivedYetiDataPacket/YetiBasicMeasurements",
					"ch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiDistocomData:Alrinor.Disto.Commands.ReceivedYetiDataPacket/YetiDistocomData",
					"ch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiMagnetometer:Alrinor.Disto.Commands.ReceivedYetiDataPacket/YetiMagnetometer",
					"ch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiP2P:Alrinor.Disto.Commands.ReceivedYetiDataPacket/YetiP2P",
					"ch/alrinor/sdk/commands/ReceivedYetiDataPacket$YetiQuaternion:Alrinor.Disto.Commands.ReceivedYetiDataPacket/YetiQuaternion",
					"ch/alrinor/sdk/commands/WifiCommand:Alrinor.Disto.Commands.WifiCommand",
				};
			}

			return Lookup (package_ch_alrinor_sdk_commands_mappings, klass);
		}

		static string[] package_ch_alrinor_sdk_Devices_mappings;
		static Type lookup_ch_alrinor_sdk_Devices_package (string klass)
		{
			// Device's nested types use Device$Name on the Java side and Device/Name on the
			// managed side.
			if (package_ch_alrinor_sdk_Devices_mappings == null) {
				package_ch_alrinor_sdk_Devices_mappings = new string[]{
					"ch/alrinor/sdk/Devices/AvailableDeviceFilter:Alrinor.Disto.Devices.AvailableDeviceFilter",
					"ch/alrinor/sdk/Devices/BleDevice:Alrinor.Disto.Devices.BleDevice",
					"ch/alrinor/sdk/Devices/Device:Alrinor.Disto.Devices.Device",
					"ch/alrinor/sdk/Devices/Device$ConnectionState:Alrinor.Disto.Devices.Device/ConnectionState",
					"ch/alrinor/sdk/Devices/Device$DeviceState:Alrinor.Disto.Devices.Device/DeviceState",
					"ch/alrinor/sdk/Devices/Device$LiveImageSpeed:Alrinor.Disto.Devices.Device/LiveImageSpeed",
					"ch/alrinor/sdk/Devices/DeviceManager:Alrinor.Disto.Devices.DeviceManager",
					"ch/alrinor/sdk/Devices/Disto3DDevice:Alrinor.Disto.Devices.Disto3DDevice",
					"ch/alrinor/sdk/Devices/DistoDevice:Alrinor.Disto.Devices.DistoDevice",
					"ch/alrinor/sdk/Devices/ResponseHelper:Alrinor.Disto.Devices.ResponseHelper",
					"ch/alrinor/sdk/Devices/ScanConfig:Alrinor.Disto.Devices.ScanConfig",
					"ch/alrinor/sdk/Devices/YetiDevice:Alrinor.Disto.Devices.YetiDevice",
				};
			}

			// A class under ch/alrinor/sdk/Devices that is not listed above yields null from
			// Lookup.
			return Lookup (package_ch_alrinor_sdk_Devices_mappings, klass);
		}

		static string[] package_ch_alrinor_sdk_ErrorHandling_mappings;
		static Type lookup_ch_alrinor_sdk_ErrorHandling_package (string klass)
		{
			// Same lazy pattern: the ErrorHandling exception and error types are mapped only when
			// a class from this package is first looked up.
			if (package_ch_alrinor_sdk_ErrorHandling_mappings == null) {
				package_ch_alrinor_sdk_ErrorHandling_mappings = new string[]{
					"ch/alrinor/sdk/ErrorHandling/ChainedException:Alrinor.Disto.ErrorHandling.ChainedException",
					"ch/alrinor/sdk/ErrorHandling/DeviceException:Alrinor.Disto.ErrorHandling.DeviceException",
					"ch/alrinor/sdk/ErrorHandling/EmptyResponseException:Alrinor.Disto.ErrorHandling.EmptyResponseException",
					"ch/alrinor/sdk/ErrorHandling/ErrorDefinitions:Alrinor.Disto.ErrorHandling.ErrorDefinitions",
					"ch/alrinor/sdk/ErrorHandling/ErrorObject:Alrinor.Disto.ErrorHandling.ErrorObject",
					"ch/alrinor/sdk/ErrorHandling/IllegalArgumentCheckedException:Alrinor.Disto.ErrorHandling.IllegalArgumentCheckedException",
					"ch/alrinor/sdk/ErrorHandling/NullAssignmentException:Alrinor.Disto.ErrorHandling.NullAssignmentException",
					"ch/alrinor/sdk/ErrorHandling/PermissionException:Alrinor.Disto.ErrorHandling.PermissionException",
					"ch/alrinor/sdk/ErrorHandling/UpdateException:Alrinor.Disto.ErrorHandling.UpdateException",
					"ch/alrinor/sdk/ErrorHandling/WrongDataException:Alrinor.Disto.ErrorHandling.WrongDataException",
				};
			}

			// Each of the four package delegates ends in the same shared Lookup, so a change to
			// how names are resolved there affects every package.
			return Lookup (package_ch_alrinor_sdk_ErrorHandling_mappings, klass);
		}
	}
}
