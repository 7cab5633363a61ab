/*
 * Registers singleton network services in the IoC container. Three methods build a factory around
 * the given configuration, and one builds an S3 client over a file system. NetworkFactory and
 * ClaimXNetworkFactory hold the configuration by reference, so property changes made after
 * registration affect later Resolve calls.
 */
using System.IO.Abstractions;
using Shared.IoC;
using Shared.Networking.Bridge;
using Shared.Networking.S3;

namespace Shared.Networking.Config
{
	public static class NetworkFactoryInitializer
	{
		public static void Initialize(HttpConfiguration configuration)
		{
			var factory = new NetworkFactory();
			factory.Configuration = configuration;
			IoCContainer.Instance.RegisterAsSingleton<INetworkFactory, NetworkFactory>(factory);
		}

		public static void InitializeClaimX(HttpConfiguration configuration)
		{
			var factory = new ClaimXNetworkFactory();
			factory.Configuration = configuration;
			IoCContainer.Instance.RegisterAsSingleton<IClaimXNetworkFactory, ClaimXNetworkFactory>(factory);
		}

		public static void InitializeS3(IFileSystem fileSystem)
		{
			var s3Client = new S3Client(fileSystem);
			IoCContainer.Instance.RegisterAsSingleton<IS3Client, S3Client>(s3Client);
		}

		public static void InitializeSmartServices(HttpConfiguration configuration, string apiKey)
		{
			var factory = new SmartServicesNetworkFactory(configuration, apiKey);
			IoCContainer.Instance.RegisterAsSingleton<ISmartServicesNetworkFactory, SmartServicesNetworkFactory>(factory);
		}
	}
}
