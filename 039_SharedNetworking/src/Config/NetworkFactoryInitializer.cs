/*
 * Registers singletons in IoCContainer. Initialize wraps an HttpConfiguration in a NetworkFactory
 * registered for INetworkFactory, which ProjectNotesDeserializer resolves to find its error
 * builder. InitializeS3 separately registers an S3Client over the given file system.
 */
using System.IO.Abstractions;
using Shared.Networking.Bridge;
using Shared.Networking.S3;
using Shared.IoC;

namespace Shared.Networking.Config
{
    public static class NetworkFactoryInitializer
    {
        public static void Initialize(HttpConfiguration configuration)
        {
            var factory = new NetworkFactory
            {
                Configuration = configuration
            };
            IoCContainer.Instance.RegisterAsSingleton<INetworkFactory, NetworkFactory>(factory);
        }

        public static void InitializeS3(IFileSystem fileSystem)
        {
            var client = new S3Client(fileSystem);
            IoCContainer.Instance.RegisterAsSingleton<IS3Client, S3Client>(client);
        }
    }
}
